/*
 * Anything that exposes a Sheet; other interfaces here build on it.
 */
namespace Infragistics.Documents.Excel
{
    internal interface ISheetProvider
    {
        Sheet Sheet { get; } 
    }
}
