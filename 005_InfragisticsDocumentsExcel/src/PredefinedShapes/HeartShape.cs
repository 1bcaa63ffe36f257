using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents a heart shape in a worksheet.
    /// </summary>
    public class HeartShape : WorksheetShapeWithText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeartShape" /> class.
        /// </summary>
        public HeartShape() : base()
        {
        }

        internal HeartShape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Double dispatch picks the visitor's heart handler for this concrete type.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitHeartShape(this, argument);
        }

        /// <summary>
        /// Both codes must describe the same heart outline, one for the legacy format and one for
        /// the modern format.
        /// </summary>
        internal override Nullable<ShapeType> Type2003 => ShapeType.Heart;
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.heart;
    }
}
