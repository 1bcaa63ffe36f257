
namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Visitor with one method per color filter kind, fill or font color, each returning TResult from
/// the argument passed through Accept.
/// </summary>
internal interface IColorFilterVisitor<TArg, TResult>
{
    TResult VisitFillFilter(FillFilter value, TArg argument);
    TResult VisitFontColorFilter(FontColorFilter value, TArg argument);
}
