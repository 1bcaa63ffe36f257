namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Marks a request or response that is built from its JSON form (through a constructor
    /// taking the JSON dictionary).
    /// </summary>
    public interface IJSONDeserializable
    {
    }
}
