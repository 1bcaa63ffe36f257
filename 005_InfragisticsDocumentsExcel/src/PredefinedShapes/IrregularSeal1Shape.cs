using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents an irregular seal 1 shape in a worksheet.
    /// </summary>
    public class IrregularSeal1Shape : WorksheetShapeWithText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IrregularSeal1Shape" /> class.
        /// </summary>
        public IrregularSeal1Shape() : base()
        {
        }

        internal IrregularSeal1Shape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Dispatches to the seal-1 handler. Seal 1 and seal 2 have separate handlers and codes, so
        /// they must not be swapped.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitIrregularSeal1Shape(this, argument);
        }

        /// <summary>
        /// Legacy code, paired with the modern code on the next line.
        /// </summary>
        internal override Nullable<ShapeType> Type2003 => ShapeType.IrregularSeal1;
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.irregularSeal1;
    }
}
