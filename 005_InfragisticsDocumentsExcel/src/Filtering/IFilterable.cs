
namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Filterable worksheet column: gives its column index and Filter, reports data area top and bottom
/// rows, and hears filter changes.
/// </summary>
internal interface IFilterable : IWorkbookProvider, IWorksheetProvider
{
    short ColumnIndex { get; }
    Filter Filter { get; }
    void GetDataAreaRowIndexes(out int dataAreaTopRowIndex, out int dataAreaBottomRowIndex);
    void OnFilterModified();
}
