/*
 * Visitor with one method per color condition kind, fill or font color, each returning TResult.
 */
namespace Infragistics.Documents.Excel.Sorting
{
    internal interface IColorSortConditionVisitor<TArg, TResult>
    {
        TResult VisitFillSortCondition(FillSortCondition value, TArg argument);
        TResult VisitFontColorSortCondition(FontColorSortCondition value, TArg argument);
    }
}
