/*
 * A visitor over the three shape fill kinds, taking one argument and returning one result for each
 * kind.
 */
namespace Infragistics.Documents.Excel
{
    internal interface IShapeFillVisitor<TArg, TResult>
    {
        TResult VisitNoFill(ShapeFillNoFill fill, TArg argument);
        TResult VisitSolid(ShapeFillSolid fill, TArg argument);
        TResult VisitImage(ShapeFillImage fill, TArg argument);
    }
}
