using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents a pentagon shape in a worksheet.
    /// </summary>
    public class PentagonShape : WorksheetShapeWithText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PentagonShape" /> class.
        /// </summary>
        public PentagonShape() : base()
        {
        }

        internal PentagonShape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Picks the visitor's pentagon handler for this concrete type.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitPentagonShape(this, argument);
        }

        /// <summary>
        /// One code per format; both must name the pentagon.
        /// </summary>
        internal override Nullable<ShapeType> Type2003 => ShapeType.Pentagon;
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.pentagon;
    }
}
