/*
 * Anything that exposes a Workbook; several interfaces here extend it.
 */
namespace Infragistics.Documents.Excel
{
    internal interface IWorkbookProvider
    {
        Workbook Workbook { get; } 
    }
}
