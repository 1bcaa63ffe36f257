using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents an irregular seal 2 shape in a worksheet.
    /// </summary>
    public class IrregularSeal2Shape : WorksheetShapeWithText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IrregularSeal2Shape" /> class.
        /// </summary>
        public IrregularSeal2Shape() : base()
        {
        }

        internal IrregularSeal2Shape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Dispatches to the seal-2 handler, which is kept separate from the seal-1 handler.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitIrregularSeal2Shape(this, argument);
        }

        /// <summary>
        /// Both codes name seal 2; mixing either one with seal 1 would make the two formats
        /// disagree.
        /// </summary>
        internal override Nullable<ShapeType> Type2003 => ShapeType.IrregularSeal2;
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.irregularSeal2;
    }
}
