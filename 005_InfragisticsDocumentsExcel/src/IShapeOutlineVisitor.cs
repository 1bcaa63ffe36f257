/*
 * A visitor over shape outlines, either none or solid, with one argument type and one result type.
 */
namespace Infragistics.Documents.Excel
{
    internal interface IShapeOutlineVisitor<TArg, TResult>
    {
        TResult VisitNoOutline(ShapeOutlineNoOutline outline, TArg argument);
        TResult VisitSolid(ShapeOutlineSolid outline, TArg argument);
    }
}
