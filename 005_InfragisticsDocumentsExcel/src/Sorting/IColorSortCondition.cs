/*
 * Color conditions accept visitors; an omitted argument becomes default(TArg).
 */
namespace Infragistics.Documents.Excel.Sorting
{
    internal interface IColorSortCondition
    {
        TResult Accept<TArg, TResult>(IColorSortConditionVisitor<TArg, TResult> visitor, TArg argument = default);
    }
}
