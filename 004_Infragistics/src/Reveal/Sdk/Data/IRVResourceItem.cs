namespace Reveal.Sdk.Data
{
    /// <summary>
    /// Marks a data source item that stands for a resource (a file or URL) that other data
    /// source items (spreadsheet, CSV, JSON) read their data from.
    /// </summary>
    public interface IRVResourceItem
    {
    }
}
