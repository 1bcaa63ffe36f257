using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.PredefinedShapes
{
    /// <summary>
    /// Represents a lightning bolt shape in a worksheet.
    /// </summary>
    public class LightningBoltShape : WorksheetShapeWithText
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LightningBoltShape" /> class.
        /// </summary>
        public LightningBoltShape() : base()
        {
        }

        /// <summary>
        /// Forwards the flag to the base unchanged; no bolt-specific defaults are set.
        /// </summary>
        internal LightningBoltShape(bool initializeDefaults)
            : base(initializeDefaults)
        {
        }

        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitLightningBoltShape(this, argument);
        }

        /// <summary>
        /// The modern code uses the schema's camel-case name lightningBolt, while the legacy enum
        /// uses Pascal case.
        /// </summary>
        internal override Nullable<ShapeType> Type2003 => ShapeType.LightningBolt;
        internal override Nullable<ST_ShapeType> Type2007 => ST_ShapeType.lightningBolt;
    }
}
