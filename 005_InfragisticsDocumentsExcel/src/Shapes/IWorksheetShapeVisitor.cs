/*
 * Lets code act on a shape by its concrete class without type checks: a shape's Accept calls the
 * one method for its own class, here as WorksheetCellComment calls VisitWorksheetCellComment. The
 * argument is passed through unchanged and the visitor's result is returned.
 */
using Infragistics.Documents.Excel.PredefinedShapes;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A visitor that has one method for each kind of shape.
	/// </summary>
	internal interface IWorksheetShapeVisitor<TArg, TResult>
	{
		/// <summary>
		/// There is one method per shape class, so every visitor must implement all of them; adding
		/// a shape class means adding a method here and in each visitor.
		/// </summary>
		TResult VisitDiamondShape(DiamondShape value, TArg argument);
		TResult VisitEllipseShape(EllipseShape value, TArg argument);
		TResult VisitHeartShape(HeartShape value, TArg argument);
		TResult VisitIrregularSeal1Shape(IrregularSeal1Shape value, TArg argument);
		TResult VisitIrregularSeal2Shape(IrregularSeal2Shape value, TArg argument);
		TResult VisitLightningBoltShape(LightningBoltShape value, TArg argument);
		TResult VisitLineShape(LineShape value, TArg argument);
		TResult VisitPentagonShape(PentagonShape value, TArg argument);
		TResult VisitRectangleShape(RectangleShape value, TArg argument);
		TResult VisitRightTriangleShape(RightTriangleShape value, TArg argument);
		TResult VisitStraightConnector1Shape(StraightConnector1Shape value, TArg argument);
		TResult VisitUnknownShape(UnknownShape value, TArg argument);
		TResult VisitWorksheetCellComment(WorksheetCellComment value, TArg argument);
		TResult VisitWorksheetChart(WorksheetChart value, TArg argument);
		TResult VisitWorksheetImage(WorksheetImage value, TArg argument);
		/// <summary>
		/// A group is visited through its base class, WorksheetShapeGroupBase, so one method covers
		/// every class derived from it that dispatches here.
		/// </summary>
		TResult VisitWorksheetShapeGroup(WorksheetShapeGroupBase value, TArg argument);
		TResult VisitWorksheetShape(WorksheetShape value, TArg argument);
		TResult VisitWorksheetShapeWithText(WorksheetShapeWithText value, TArg argument);
	}
}
