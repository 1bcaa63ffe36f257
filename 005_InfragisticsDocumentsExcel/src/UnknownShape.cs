using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Imaging;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// An unknown shape, whose type is not supported by the library.
    /// </summary>
    public class UnknownShape : WorksheetShapeWithText, IWorksheetImage
    {
        #region Private Vars

        /// <summary>
        /// The parameterless and copying constructors leave both types null until SetType is
        /// called.
        /// </summary>
        private ShapeType? type2003;
        private ST_ShapeType? type2007;
        /// <summary>
        /// Taken as given at construction and only read back through ShapeRecordOptionFlags.
        /// </summary>
        private uint shapeRecordOptionFlags;

        private ExcelImage image;
        private bool isOleShape;
        private ImageFormat preferredFormat;

        #endregion Private Vars

        #region Internal Constructor

        /// <summary>
        /// Creates a new instance of UnknownShape
        /// </summary>
        /// <param name="type"></param>
        /// <param name="shapeRecordOptionFlags"></param>
        internal UnknownShape(ShapeType type, uint shapeRecordOptionFlags)
        {
            this.type2003 = type;
            // Derives the 2007 type from the 2003 type, so both type properties are set from a
            // single value.
            this.type2007 = WorksheetShape.ConvertShapeType(type);
            this.shapeRecordOptionFlags = shapeRecordOptionFlags;
        }

        /// <summary>
        /// Creates a new instance of UnknownShape
        /// </summary>
        internal UnknownShape()
        {
        }

        /// <summary>
        /// Creates a new instance of UnknownShape.
        /// </summary>
        /// <param name="shape">Another shape with which to initialize.</param>
        internal UnknownShape(WorksheetShape shape)
            : base(shape)
        {
        }

        #endregion Internal Constructor

        #region Interface Implementations

        #region IWorksheetImage

        /// <summary>
        /// Explicit implementation. The image and preferred format are reachable only through
        /// IWorksheetImage.
        /// </summary>
        ExcelImage IWorksheetImage.Image
        {
            get { return this.image; }
            set { this.image = value; }
        }

        ImageFormat IWorksheetImage.PreferredFormat 
        {
            get { return this.preferredFormat; } 
            set { this.preferredFormat = value; } 
        }

        #endregion  // IWorksheetImage
        #endregion  // Interface Implementations

        #region Internal Methods

        /// <summary>
        /// Sends visitors to VisitUnknownShape, so they can handle shapes whose type the library
        /// does not support.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(
            IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default)
        {
            return visitor.VisitUnknownShape(this, argument);
        }

        /// <summary>
        /// Gets a value indication whether this shape supports adding it the the worksheet shapes collection.
        /// </summary>
        internal override bool CanBeAddedToShapesCollection
        {
            // Always true, so unsupported shapes can still sit in a worksheet's shapes collection.
            get { return true; }
        }

        /// <inheritdoc />
        public override void ClearUnknownData()
        {
            // This shape is already equal to unknown data
            throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ClearUnknownShapeData"));
        }

        /// <summary>
        /// Initializes all properties with their default values.
        /// </summary>
        internal override void InitializeDefaults()
        {
        }

        internal override ShapeType? Type2003
        {
            get { return this.type2003; }
        }

        internal override ST_ShapeType? Type2007
        {
            get { return this.type2007; }
        }

        /// <summary>
        /// The 2003 type may be null but the 2007 type may not, so after this call Type2007 always
        /// has a value.
        /// </summary>
        internal void SetType(ShapeType? type2003, ST_ShapeType type2007)
        {
            this.type2003 = type2003;
            this.type2007 = type2007;
        }

        #region ControlData2007

        internal RoundTripControlData ControlData2007 { get; set; }

        #endregion  // ControlData2007

        #region CustomGeometry2D
        internal object CustomGeometry2D { get; set; }
        #endregion CustomGeometry2D
        #region IsOleShape
        internal bool IsOleShape
        {
            get { return this.isOleShape; }
            set { this.isOleShape = value; }
        }
        #endregion IsOleShape

        #region ShapeData2007

        internal ILegacyShapeData ShapeData2007 { get; set; }

        #endregion ShapeData2007

        internal uint ShapeRecordOptionFlags { get { return this.shapeRecordOptionFlags; } }

        #endregion Internal Methods
    }
}
