using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents a right triangle shape in a worksheet.
    /// </summary>
    public class RightTriangleShape : WorksheetShapeWithText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RightTriangleShape" /> class.
        /// </summary>
        public RightTriangleShape() : base()
        {
        }

        /// <summary>
        /// Forwards the flag unchanged to the base.
        /// </summary>
        internal RightTriangleShape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Picks the visitor's right-triangle handler for this concrete type.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitRightTriangleShape(this, argument);
        }

        internal override Nullable<ShapeType> Type2003 => ShapeType.RightTriangle;
        /// <summary>
        /// The modern schema names this shape rtTriangle; both codes must refer to the right
        /// triangle.
        /// </summary>
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.rtTriangle;
    }
}
