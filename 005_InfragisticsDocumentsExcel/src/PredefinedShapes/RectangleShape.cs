using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents a rectangle shape in a worksheet.
    /// </summary>
    public class RectangleShape : WorksheetShapeWithText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RectangleShape" /> class.
        /// </summary>
        public RectangleShape() : base()
        {
        }

        internal RectangleShape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Picks the visitor's rectangle handler for this concrete type.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitRectangleShape(this, argument);
        }

        internal override Nullable<ShapeType> Type2003 => ShapeType.Rectangle;
        /// <summary>
        /// The modern code is named rect, not rectangle; the legacy enum spells the name out.
        /// </summary>
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.rect;
    }
}
