using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents an ellipse shape in a worksheet.
    /// </summary>
    public class EllipseShape : WorksheetShapeWithText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EllipseShape" /> class.
        /// </summary>
        public EllipseShape() : base()
        {
        }

        /// <summary>
        /// Passes the flag unchanged to the base; this class adds no defaults of its own.
        /// </summary>
        internal EllipseShape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitEllipseShape(this, argument);
        }

        /// <summary>
        /// Legacy and modern codes for the ellipse; the two must stay in step.
        /// </summary>
        internal override Nullable<ShapeType> Type2003 => ShapeType.Ellipse;
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.ellipse;
    }
}
