/*
 * Anything whose sheet background image can be read and replaced.
 */
namespace Infragistics.Documents.Excel
{
    internal interface ISheetBackground
    {
        ExcelImage SheetBackground { get; set; }  
    }
}
