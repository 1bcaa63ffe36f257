using System;

using System.Drawing;
using System.ComponentModel;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

using Infragistics.Documents.Excel.Serialization.BIFF8;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Base abstract class for the several types of outlines.
	/// </summary>
	public abstract class ShapeOutline
	{
		#region Methods

        #region FromColor

        /// <summary>
		///  Gets an object that represents a solid outline colored by the specified color.
		/// </summary>
		/// <param name="solidColor">Outline color.</param>
		/// <returns>A <see cref="ShapeOutline"/> object that represents the specified solid color.</returns>
		public static ShapeOutline FromColor(Color solidColor)
		{
			return new ShapeOutlineSolid(solidColor);
		}

		#endregion  // FromColor

        #region FromColorInfo

        /// <summary>
        /// Gets an object that represents a solid outline colored according to the provided color information.
        /// </summary>
        /// <param name="solidColorInfo">Fill color information.</param>
        /// <returns>A <see cref="ShapeOutline"/> object that represents the specified solid color.</returns>
        public static ShapeOutline FromColorInfo(WorkbookColorInfo solidColorInfo)
        {
            return new ShapeOutlineSolid(solidColorInfo);
        }

        #endregion  // FromColorInfo

        #region Accept

        /// <summary>
        /// Visitor dispatch: each concrete outline calls the one Visit method that matches its
        /// type.
        /// </summary>
        internal abstract TResult Accept<TArg, TResult>(IShapeOutlineVisitor<TArg, TResult> visitor, TArg argument);

        #endregion  // Accept

        #region PopulateDrawingProperties2003

        /// <summary>
        /// Each outline adds its own line entries to the shape's DrawingProperties1 list.
        /// </summary>
        internal abstract void PopulateDrawingProperties2003(WorksheetShape shape);

        #endregion  // PopulateDrawingProperties2003

        #region GetDefaultLineStyleNoLineDrawDash
        /// <summary>
        /// Base line flags shared by every outline. A plain shape gets 0x80000. A connector gets
        /// 0x80000 | 0x100000 | 0x10 = 0x190010.
        /// </summary>
        internal static uint GetDefaultLineStyleNoLineDrawDash(WorksheetShape shape)
        {
            uint lineStyleNoLineDrawDash = 0x80000;; //Bit 19: True if draw dashed lines if no line.
            if (shape.IsConnector)
            {
                lineStyleNoLineDrawDash |= 0x100000;    //Bit 20: True if this shape should be drawn as part of a connector rule.
                lineStyleNoLineDrawDash |= 0x0010;      //Bit 4: True if arrowheads should be drawn on the ends of the line.
            }
            return lineStyleNoLineDrawDash;
        }
        #endregion //#GetDefaultLineStyleNoLineDrawDash

		#endregion  // Methods

        #region Properties

        #region WidthInternal

        /// <summary>
        /// Stored as is; nothing here converts or validates the width.
        /// </summary>
        internal int WidthInternal { get; set; }
        #endregion // WidthInternal

        #region Internal Properties

        #region TailEndProperties

        /// <summary>
        /// Typed as object, so any value can be stored here. Nothing in this class reads it.
        /// </summary>
        internal object TailEndProperties { get; set; }

        #endregion //TailEndProperties

        #region HeadEndProperties

        internal object HeadEndProperties { get; set; }

        #endregion HeadEndProperties

        #endregion //Internal Properties

        #endregion //Properties
    }

    #region ShapeOutlineNoOutline

    /// <summary>
    /// This class is shape outline without outline line.
    /// </summary>
    internal sealed class ShapeOutlineNoOutline : ShapeOutline
    {
        /// <summary>
        /// The private constructor on a sealed class makes this the only instance of the no-outline
        /// type.
        /// </summary>
        internal static readonly ShapeOutlineNoOutline Instance = new ShapeOutlineNoOutline();

        #region CONSTRUCTOR

        private ShapeOutlineNoOutline()
        {
        }

        #endregion  // CONSTRUCTOR

        #region Methods

        #region Accept

        internal override TResult Accept<TArg, TResult>(IShapeOutlineVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitNoOutline(this, argument);
        }
        #endregion  // Accept

        #region PopulateDrawingProperties2003

        internal override void PopulateDrawingProperties2003(WorksheetShape shape)
        {
            // Writes just the default line flags, with no color or opacity entries.
            uint lineStyleNoLineDrawDash = GetDefaultLineStyleNoLineDrawDash(shape);
            shape.DrawingProperties1.Add(new PropertyTableBase_PropertyValue(PropertyType.LineStyleBooleanProperties,
                                                                                lineStyleNoLineDrawDash));
        }

        #endregion  // PopulateDrawingProperties2003
        #endregion  // Methods
    }

    #endregion //ShapeOutlineNoOutline

    /// <summary>
    /// Represents a shape outline with a solid color.
    /// </summary>
    public class ShapeOutlineSolid : ShapeOutline
    {
        #region Fields

        /// <summary>
        /// Readonly and never reassigned after construction, so a ShapeOutlineSolid cannot change
        /// its color.
        /// </summary>
        private readonly WorkbookColorInfo _colorInfo;

        #endregion  // Fields

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeOutlineSolid"/> class with default color.
        /// </summary>
        public ShapeOutlineSolid()
        {
            // Without an explicit color the outline uses WorkbookColorInfo.Automatic.
            _colorInfo = WorkbookColorInfo.Automatic;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeOutlineSolid"/> class with the specified color.
        /// </summary>
        /// <param name="color">The <see cref="Color"/> of the outline.</param>
        public ShapeOutlineSolid(Color color)
        {
            _colorInfo = new WorkbookColorInfo(color, null, null, false, true);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeOutlineSolid"/> class with the specified color information.
        /// </summary>
        /// <param name="colorInfo">The <see cref="WorkbookColorInfo"/> of the outline.</param>
        public ShapeOutlineSolid(WorkbookColorInfo colorInfo)
        {
            // Stored as given, so passing null leaves ColorInfo null.
            _colorInfo = colorInfo;
        }

        #endregion  // CONSTRUCTOR

        #region Properties

        #region Color

        /// <summary>
        /// Gets the color of this outline.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Color has been deprecated. Use ColorInfo instead. Additionally, ShapeOutlineSolid is now immutable, so setting the Color will cause an InvalidOperationException.", false)]
        public Color Color
        {
            // Note: This must return an actual Color
            // instance because we need the ToArgb method
            get { return Utilities.ToNative(_colorInfo.GetResolvedColorInternal(null, false, true)); }
            // Always throws because the outline is immutable. A different color needs a new
            // ShapeOutlineSolid.
            set
            {
                throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ShapeOutlineSolidIsImmutable"));
            }
        }


        #endregion  // Color

        #region ColorInfo

        /// <summary>
        /// Gets the <see cref="WorkbookColorInfo"/> of this outline. Can be <c>null</c>.
        /// </summary>
        public WorkbookColorInfo ColorInfo { get { return _colorInfo; } }

        #endregion  // ColorInfo
        #endregion  // Properties

        #region Methods

        #region Accept

        internal override TResult Accept<TArg, TResult>(IShapeOutlineVisitor<TArg, TResult> visitor, TArg argument)
        {
            return visitor.VisitSolid(this, argument);
        }

        #endregion  // Accept

        #region PopulateDrawingProperties2003

        internal override void PopulateDrawingProperties2003(WorksheetShape shape)
        {
            // Adds 0x08 to the default flags. This gives 0x80008 for a plain shape and 0x190018
            // for a connector.
            uint lineDataLine = GetDefaultLineStyleNoLineDrawDash(shape) | 0x08;
            // The color and opacity entries are added before the boolean entry below.
            shape.PopulateColorProperties(_colorInfo, 
							Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords.PropertyType.LineStyleColor
							, Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords.PropertyType.LineStyleOpacity
							);

            shape.DrawingProperties1.Add(new PropertyTableBase_PropertyValue(PropertyType.LineStyleBooleanProperties,
                                                                                lineDataLine));
        }
        #endregion  // PopulateDrawingProperties2003
        #endregion  // Methods
    }

}
