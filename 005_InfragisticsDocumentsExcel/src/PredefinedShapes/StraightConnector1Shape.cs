using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents a straight connector line shape in a worksheet.
    /// </summary>
    public class StraightConnector1Shape : WorksheetShape
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StraightConnector1Shape" /> class.
        /// </summary>
        public StraightConnector1Shape() : base()
        {
        }

        internal StraightConnector1Shape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        /// <summary>
        /// Picks the visitor's connector handler.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitStraightConnector1Shape(this, argument);
        }

        /// <summary>
        /// Like LineShape, this reports itself as a connector and derives from WorksheetShape
        /// rather than WorksheetShapeWithText.
        /// </summary>
        internal override bool IsConnector => true;
        /// <summary>
        /// Both codes carry the trailing 1, matching the class name.
        /// </summary>
        internal override Nullable<ShapeType> Type2003 => ShapeType.StraightConnector1;
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.straightConnector1;
    }
}
