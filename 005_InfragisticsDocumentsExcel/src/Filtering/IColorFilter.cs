
/*
 * Color filter on cells or fonts; Accept dispatches to the matching visitor method, with argument
 * defaulting to default(TArg).
 */
namespace Infragistics.Documents.Excel.Filtering;

internal interface IColorFilter
{
    bool IsCellColorFilter { get; }

    TResult Accept<TArg, TResult>(IColorFilterVisitor<TArg, TResult> visitor, TArg argument = default);
}
