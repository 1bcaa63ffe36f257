namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Exposes the worksheet an item belongs to.
    /// </summary>
    internal interface IWorksheetProvider
    {
        Worksheet Worksheet { get; }
    }
}
