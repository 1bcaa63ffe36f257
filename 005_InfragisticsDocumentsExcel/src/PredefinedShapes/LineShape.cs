using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents a line shape in a worksheet.
    /// </summary>
    public class LineShape : WorksheetShape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LineShape" /> class.
        /// </summary>
        public LineShape() : base()
        {
        }

        internal LineShape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Dispatches to the visitor's line handler for this concrete type.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitLineShape(this, argument);
        }

        /// <summary>
        /// A line is treated as a connector. Unlike most predefined shapes, it derives from
        /// WorksheetShape, not WorksheetShapeWithText.
        /// </summary>
        internal override bool IsConnector => true;
        internal override Nullable<ShapeType> Type2003 => ShapeType.Line;
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.line;
    }
}
