namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// The user a data layer request runs for, and the host's own data about that user.
    /// </summary>
    public interface IDataLayerUserContext
    {
        string UserId { get; }
        object UserData { get; }
    }
}
