using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents a diamond shape in a worksheet.
    /// </summary>
    public class DiamondShape : WorksheetShapeWithText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiamondShape" /> class.
        /// </summary>
        public DiamondShape() : base()
        {
        }

        internal DiamondShape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Routes to the visitor's diamond handler, so each shape class needs its own Visit method
        /// on the visitor interface.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitDiamondShape(this, argument);
        }

        /// <summary>
        /// The legacy and modern type codes must name the same geometry.
        /// </summary>
        internal override Nullable<ShapeType> Type2003 => ShapeType.Diamond;
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.diamond;
    }
}
