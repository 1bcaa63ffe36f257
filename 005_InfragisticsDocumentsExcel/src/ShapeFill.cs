using System;

using System.Drawing;
using System.ComponentModel;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Base class for shape fills.
    /// </summary>
    public abstract class ShapeFill
    {
        #region Methods

        #region FromColor

        /// <summary>
        /// Gets an object that represents a solid shape fill colored by the specified color.
        /// </summary>
        /// <param name="solidColor">Fill color.</param>
        /// <returns>A <see cref="ShapeFill"/> object that represents the specified solid color.</returns>
        public static ShapeFill FromColor(Color solidColor)
        {
            return new ShapeFillSolid(solidColor);
        }

        #endregion  // FromColor

        #region FromColorInfo

        /// <summary>
        /// Gets an object that represents a solid shape fill colored according to the provided color information.
        /// </summary>
        /// <param name="solidColorInfo">Fill color information.</param>
        /// <returns>A <see cref="ShapeFill"/> object that represents the specified solid color.</returns>
        public static ShapeFill FromColorInfo(WorkbookColorInfo solidColorInfo)
        {
            return new ShapeFillSolid(solidColorInfo);
        }

        #endregion  // FromColorInfo

        #region PopulateDrawingProperties2003

        /// <summary>
        /// Each fill writes its own legacy drawing entries into the shape's DrawingProperties1
        /// list.
        /// </summary>
        internal abstract void PopulateDrawingProperties2003(WorksheetShape shape);

        #endregion  // PopulateDrawingProperties2003

        #region Accept

        /// <summary>
        /// Visitor dispatch: each concrete fill calls the one Visit method that matches its type.
        /// </summary>
        internal abstract TResult Accept<TArg, TResult>(IShapeFillVisitor<TArg, TResult> visitor, TArg argument);

        #endregion  // Accept
        #endregion  // Methods
    }

    /// <summary>
    /// Represents a shape with no fill.
    /// </summary>
    internal sealed class ShapeFillNoFill : ShapeFill
    {
        /// <summary>
        /// The private constructor on a sealed class makes this the only instance of the no-fill
        /// type.
        /// </summary>
        internal static readonly ShapeFillNoFill Instance = new ShapeFillNoFill();

        #region CONSTRUCTOR

        private ShapeFillNoFill()
        {
        }

        #endregion  // CONSTRUCTOR

        #region Methods

        #region Accept

        internal override TResult Accept<TArg, TResult>(IShapeFillVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitNoFill(this, argument);
        }

        #endregion  // Accept

        #region PopulateDrawingProperties2003

        internal override void PopulateDrawingProperties2003(WorksheetShape shape)
        {
            uint lineDataFillOk = 0x100000;  // fNoFillHitText - True if we get a hit, no matter if the shape is transparent or not.
            // Only this boolean entry is written. No color or opacity entries are added for an
            // empty fill.
            shape.DrawingProperties1.Add(new PropertyTableBase_PropertyValue(PropertyType.FillStyleBooleanProperties, lineDataFillOk));
        }

        #endregion  // PopulateDrawingProperties2003
        #endregion  // Methods
    }

    /// <summary>
    /// Represents a shape fill with a solid color.
    /// </summary>
    public class ShapeFillSolid : ShapeFill
    {
        #region Fields

        /// <summary>
        /// Readonly and never reassigned after construction, so a ShapeFillSolid cannot change its
        /// color.
        /// </summary>
        private readonly WorkbookColorInfo _colorInfo;

        #endregion  // Fields

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeFillSolid"/> class with default color.
        /// </summary>
        public ShapeFillSolid()
        {
            // Without an explicit color the fill uses WorkbookColorInfo.Automatic.
            _colorInfo = WorkbookColorInfo.Automatic;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeFillSolid"/> class with the specified color.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> of the fill.</param>
        public ShapeFillSolid(Color color)
        {
            _colorInfo = new WorkbookColorInfo(color, null, null, false, true);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeFillSolid"/> class with the specified color information.
        /// </summary>
        /// <param name="colorInfo">The <see cref="WorkbookColorInfo"/> of the fill.</param>
        public ShapeFillSolid(WorkbookColorInfo colorInfo)
        {
            // Stored as given, so passing null leaves ColorInfo null.
            _colorInfo = colorInfo;
        }

        #endregion  // CONSTRUCTOR

        #region Properties

        #region Color

        /// <summary>
        /// Gets the color of this fill.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Color has been deprecated. Use ColorInfo instead. Additionally, ShapeFillSolid is now immutable, so setting the Color will cause an InvalidOperationException.", false)]
        public Color Color
        {
            // Note: This must return an actual Color
            // instance because we need the ToArgb method
            get { return Utilities.ToNative(_colorInfo.GetResolvedColorInternal(null, false, true)); }
            // Always throws because the fill is immutable. A different color needs a new
            // ShapeFillSolid.
            set
            {
                throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ShapeFillSolidIsImmutable"));
            }
        }

        #endregion  // Color

        #region ColorInfo

        /// <summary>
        /// Gets the <see cref="WorkbookColorInfo"/> of this fill. Can be <c>null</c>.
        /// </summary>
        public WorkbookColorInfo ColorInfo { get { return _colorInfo; } }

        #endregion  // ColorInfo
        #endregion  // Properties

        #region Methods

        #region Accept

        internal override TResult Accept<TArg, TResult>(IShapeFillVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitSolid(this, argument);
        }

        #endregion  // Accept

        #region PopulateDrawingProperties2003

        internal override void PopulateDrawingProperties2003(WorksheetShape shape)
        {
            // The color and opacity entries are added before the boolean entry.
            shape.PopulateColorProperties(_colorInfo, PropertyType.FillStyleColor, PropertyType.FillStyleOpacity);
            // This is the no-fill value 0x100000 with 0x10 also set.
            uint lineDataFillOk = 0x100010;
            shape.DrawingProperties1.Add(new PropertyTableBase_PropertyValue(PropertyType.FillStyleBooleanProperties, lineDataFillOk));
        }

        #endregion  // PopulateDrawingProperties2003
        #endregion  // Methods
    }

    #region ShapeFillImage (Not public, because we don't have sufficient interfaces for working with it)

    internal class ShapeFillImage : ShapeFill
    {
        #region Fields

        private Core.ImageData _image;

        #endregion  // Fields

        #region CONSTRUCTOR

        public ShapeFillImage(Core.ImageData image)
        {
            // The image is stored as given, and Image returns this same object.
            _image = image;
        }

        #endregion  // CONSTRUCTOR

        #region Properties
        internal Core.ImageData Image
        {
            get { return _image; }
        }

        #endregion  // Properties

        #region Methods
        #region Accept

        internal override TResult Accept<TArg, TResult>(IShapeFillVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitImage(this, argument);
        }

        #endregion  // Accept

        #region PopulateDrawingProperties2003

        internal override void PopulateDrawingProperties2003(WorksheetShape shape)
        {
            // Writes the same value as ShapeFillNoFill, and only this boolean entry is added.
            uint lineDataFillOk = 0x100000;
            shape.DrawingProperties1.Add(new PropertyTableBase_PropertyValue(PropertyType.FillStyleBooleanProperties, lineDataFillOk));
        }

        #endregion  // PopulateDrawingProperties2003
        #endregion  // Methods
    }

    #endregion  // ShapeFillImage (Not public, because we don't have sufficient interfaces for working with it)
}
