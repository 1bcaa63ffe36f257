/*
 * Provides a base visitor whose methods route every shape kind up a fallback chain, so a subclass
 * can override only the levels it cares about. Each shape-specific method forwards to
 * VisitWorksheetShapeWithText for shapes with text, or to VisitWorksheetShape otherwise.
 * VisitWorksheetShape then forwards to DefaultVisit, which ends the chain. The argument passes
 * unchanged along the chain.
 */
using Infragistics.Documents.Excel.PredefinedShapes;

namespace Infragistics.Documents.Excel
{
    internal class WorksheetShapeVisitor<TArg, TResult> : IWorksheetShapeVisitor<TArg, TResult>
    {
        public virtual TResult VisitDiamondShape(DiamondShape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitEllipseShape(EllipseShape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitHeartShape(HeartShape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitIrregularSeal1Shape(IrregularSeal1Shape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitIrregularSeal2Shape(IrregularSeal2Shape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitLightningBoltShape(LightningBoltShape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        /// <summary>
        /// Lines skip the text layer and go directly to VisitWorksheetShape, so overriding
        /// VisitWorksheetShapeWithText never affects them.
        /// </summary>
        public virtual TResult VisitLineShape(LineShape value, TArg argument)
        {
            return VisitWorksheetShape(value, argument);
        }

        public virtual TResult VisitPentagonShape(PentagonShape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitRectangleShape(RectangleShape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        public virtual TResult VisitRightTriangleShape(RightTriangleShape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        /// <summary>
        /// Like lines, connectors bypass the text handler.
        /// </summary>
        public virtual TResult VisitStraightConnector1Shape(StraightConnector1Shape value, TArg argument)
        {
            return VisitWorksheetShape(value, argument);
        }

        /// <summary>
        /// Unrecognized shapes are still routed through the text handler.
        /// </summary>
        public virtual TResult VisitUnknownShape(UnknownShape value, TArg argument)
        {
            return VisitWorksheetShapeWithText(value, argument);
        }

        /// <summary>
        /// Comments, charts and images all fall back to VisitWorksheetShape, not the text handler.
        /// </summary>
        public virtual TResult VisitWorksheetCellComment(WorksheetCellComment value, TArg argument)
        {
            return VisitWorksheetShape(value, argument);
        }

        public virtual TResult VisitWorksheetChart(WorksheetChart value, TArg argument)
        {
            return VisitWorksheetShape(value, argument);
        }

        public virtual TResult VisitWorksheetImage(WorksheetImage value, TArg argument)
        {
            return VisitWorksheetShape(value, argument);
        }

        /// <summary>
        /// Takes the base group type, so any group subclass lands here; WorksheetShapeGroup.Accept
        /// passes itself and the argument to this method.
        /// </summary>
        public virtual TResult VisitWorksheetShapeGroup(WorksheetShapeGroupBase value, TArg argument)
        {
            return VisitWorksheetShape(value, argument);
        }

        /// <summary>
        /// End of every chain; returns default(TResult), for example null for a reference type, 0
        /// for int or false for bool.
        /// </summary>
        public virtual TResult DefaultVisit(WorksheetShape value, TArg argument)
        {
            return default(TResult);
        }

        public virtual TResult VisitWorksheetShape(WorksheetShape value, TArg argument)
        {
            return this.DefaultVisit(value, argument);
        }

        /// <summary>
        /// Trace with no overrides: VisitRectangleShape calls this, which calls
        /// VisitWorksheetShape, which calls DefaultVisit and yields default(TResult).
        /// </summary>
        public virtual TResult VisitWorksheetShapeWithText(WorksheetShapeWithText value, TArg argument)
        {
            return VisitWorksheetShape(value, argument);
        }
    }
}
