/*
 * Represents individual cell format properties, each carrying its XFPropType and able to copy its
 * value into a WorksheetCellFormatData through ApplyTo. It covers flag settings, border sides,
 * colors, the fill pattern, boldness and gradient stops. Borders, colors and gradient stops come
 * in an explicit form holding a WorkbookColorInfo and a Loaded form holding a raw XFPropColorInfo.
 * The raw form is resolved through Utilities.ResolveXFPropColor only when its color is asked for.
 * Read-only properties such as ValueByte, FontWeight, BorderStyle, NumPosition and FillPattern
 * give the stored data back in the shape a record writer uses.
 */
using System;
using System.Drawing;
namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	#region XFProp class

    /// <summary>
    /// Base for one format property: Type identifies it, and ApplyTo copies its value into a
    /// format, with the workbook passed along for resolving colors.
    /// </summary>
    internal abstract class XFProp
    {
        #region Methods

	      public abstract void ApplyTo(Workbook workbook, WorksheetCellFormatData format);

			#endregion // Methods
            
			#region Properties

		    public abstract XFPropType Type { get; }

			#endregion // Properties
    }

			#endregion // XFProp class

			#region XFPropBool

    internal class XFPropBool : XFProp
    {
	    #region Member Variables

	    private bool _value;
	    private XFPropType _type;

	    #endregion // Member Variables

	    #region Constructors

	    public XFPropBool(XFPropType type, bool value)
	    {
		    _type = type;
		    _value = value;
	    }

        /// <summary>
        /// Only ExcelDefaultableBoolean.True gives true; both False and Default give false, so a
        /// Default value cannot be told apart from False afterwards.
        /// </summary>
        public XFPropBool(XFPropType type, ExcelDefaultableBoolean value)
            : this(type, value == ExcelDefaultableBoolean.True)
	    {
	    }

	    /// <summary>
	    /// Any nonzero byte counts as true, so a stored 2 becomes true and ValueByte later returns
	    /// 1, which normalises the value on a round trip.
	    /// </summary>
	    public XFPropBool(XFPropType type, byte value)
	    {
		    _type = type;
		    _value = value != 0;
	    }

	    #endregion // Constructors

	    #region Methods

	    /// <summary>
	    /// For the diagonal types the value switches one flag of DiagonalBorders on or off and
	    /// leaves the other direction alone; for the other listed types it is converted once to
	    /// ExcelDefaultableBoolean and assigned; any type not listed changes nothing.
	    /// </summary>
	    public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
	    {
		    ExcelDefaultableBoolean value = Utilities.ToDefaultableBoolean(_value);

		    switch (_type)
		    {
			    case XFPropType.DiagonalDownBorder:
				    // Setting ORs in the DiagonalDown bit; clearing ANDs with the complement of
				    // None together with DiagonalDown, so a format that has both diagonals keeps
				    // DiagonalUp.
				    if (_value)
					    format.DiagonalBorders |= DiagonalBorders.DiagonalDown;
				    else
					    format.DiagonalBorders &= ~(DiagonalBorders.None | DiagonalBorders.DiagonalDown);
				    break;

			    case XFPropType.DiagonalUpBorder:
				    if (_value)
					    format.DiagonalBorders |= DiagonalBorders.DiagonalUp;
				    else
					    format.DiagonalBorders &= ~(DiagonalBorders.None | DiagonalBorders.DiagonalUp);
				    break;

			    case XFPropType.FontItalic:
				    format.Font.Italic = value;
				    break;

			    case XFPropType.FontStrikethrough:
				    format.Font.Strikeout = value;
				    break;

			    case XFPropType.Hidden:
				    format.Hidden = value;
				    break;

			    case XFPropType.Locked:
				    format.Locked = value;
				    break;

			    case XFPropType.ShrinkToFit:
				    format.ShrinkToFit = value;
				    break;

			    case XFPropType.WrappedText:
				    format.WrapText = value;
				    break;
		    }
	    }

	    #endregion // Methods

	    #region Properties

        public override XFPropType Type
	    {
		    get { return _type; }
	    }

	    public bool Value
	    {
		    get { return _value; }
	    }

	    /// <summary>
	    /// Gives the 0 or 1 byte form of the value, for writing it back to a record.
	    /// </summary>
	    public byte ValueByte
	    {
		    get { return (byte)(_value ? 1 : 0); }
	    }

	    #endregion // Properties
    }

			#endregion // XFPropBool
						
			#region XFPropBorderBase

    /// <summary>
    /// One border side, with a line style and a color; the side is taken from the XFPropType passed
    /// in, and the color is supplied by the subclass.
    /// </summary>
    internal abstract class XFPropBorderBase : XFProp
    {
        private CellBorderLineStyle _borderStyle;
        private XFPropType _type;

        protected XFPropBorderBase(XFPropType type, CellBorderLineStyle borderStyle)
        {
            _borderStyle = borderStyle;
            _type = type;
        }

        public abstract WorkbookColorInfo GetBorderColor(Workbook workbook);

        /// <summary>
        /// The color and the line style are always set together for the side that Type names; a
        /// type that is not a border side leaves the format unchanged, even though the color has
        /// already been resolved.
        /// </summary>
        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
            WorkbookColorInfo borderColor = this.GetBorderColor(workbook);

            switch (this.Type)
            {
                case XFPropType.BottomBorder:
                    format.BottomBorderColorInfo = borderColor;
                    format.BottomBorderStyle = _borderStyle;
                    break;
                case XFPropType.DiagonalBorder:
                    format.DiagonalBorderColorInfo = borderColor;
                    format.DiagonalBorderStyle = _borderStyle;
                    break;
                case XFPropType.LeftBorder:
                    format.LeftBorderColorInfo = borderColor;
                    format.LeftBorderStyle = _borderStyle;
                    break;
                case XFPropType.RightBorder:
                    format.RightBorderColorInfo = borderColor;
                    format.RightBorderStyle = _borderStyle;
                    break;
                case XFPropType.TopBorder:
                    format.TopBorderColorInfo = borderColor;
                    format.TopBorderStyle = _borderStyle;
                    break;
            }
        }

        public override XFPropType Type
        {
            get { return _type; }
        }

        public CellBorderLineStyle BorderStyle
        {
            get { return _borderStyle; }
        }
    }
			
			#endregion // XFPropBorderBase

			#region XFPropBorder class

    internal class XFPropBorder : XFPropBorderBase
    {
        private WorkbookColorInfo _borderColor;

        public XFPropBorder( XFPropType type, WorkbookColorInfo borderColor, CellBorderLineStyle borderStyle )
            : base( type, borderStyle )
        {
            _borderColor = borderColor;
        }

        public override WorkbookColorInfo GetBorderColor( Workbook workbook )
        {
            return _borderColor;
        }
    }

			#endregion // XFPropBorder class
			
			#region XFPropBorderLoaded class

    internal class XFPropBorderLoaded : XFPropBorderBase
    {
        private XFPropColorInfo _borderColorInfo;

        public XFPropBorderLoaded( XFPropType type, XFPropColorInfo borderColorInfo, CellBorderLineStyle borderStyle )
            : base( type, borderStyle )
        {
            _borderColorInfo = borderColorInfo;
        }

        /// <summary>
        /// The raw color is resolved against the workbook on each call, so the same loaded property
        /// can give different results for different workbooks.
        /// </summary>
        public override WorkbookColorInfo GetBorderColor( Workbook workbook )
        {
            return Utilities.ResolveXFPropColor( workbook, _borderColorInfo );
        }
    }

			#endregion // XFPropBorderLoaded class
						
			#region XFPropColorBase

    internal abstract class XFPropColorBase : XFProp
    {
        public abstract WorkbookColorInfo GetColor(Workbook workbook);

        /// <summary>
        /// Only FontColor changes the format, by setting the font's ColorInfo; for the background
        /// and foreground types GetColor is not called.
        /// </summary>
        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
            switch (this.Type)
            {
                case XFPropType.BackgroundColor:
                case XFPropType.ForegroundColor:
                    break;

                case XFPropType.FontColor:
                    format.Font.ColorInfo = this.GetColor(workbook);
                    break;
            }
        }	       
    }

			#endregion // XFPropColorBase

			#region XFPropColorLoaded class

    internal class XFPropColorLoaded : XFPropColorBase
    {
        private XFPropColorInfo _colorInfo;
        private XFPropType _type;

        public XFPropColorLoaded(XFPropType type, XFPropColorInfo colorInfo)
        {
            _type = type;
            _colorInfo = colorInfo;
        }	    

        public override WorkbookColorInfo GetColor(Workbook workbook)
        {
            return Utilities.ResolveXFPropColor(workbook, _colorInfo);
        }

        public override XFPropType Type
        {
            get { return _type; }
        }
    }

			#endregion // XFPropColorLoaded class
						
			#region XFPropFillPattern class

    internal class XFPropFillPattern : XFProp
    {

        public XFPropFillPattern(FillPatternStyle fillPattern)
        {
            _fillPattern = fillPattern;
        }

        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
        }

        public override XFPropType Type
        {
            get { return XFPropType.PatternFill; }    
        }

        public FillPatternStyle FillPattern
        {
            get { return _fillPattern; }
        }

        private FillPatternStyle _fillPattern;
    }

			#endregion // XFPropFillPattern class
						
			#region XFPropFontBold class

    internal class XFPropFontBold : XFProp
    {
        private bool _bold;

        /// <summary>
        /// The weight is reduced to a flag. 0x190 and anything below it give not bold, while 0x2bc
        /// and anything above 0x190 give bold. Example: 0x258 gives bold, and 0x12C gives not bold.
        /// </summary>
        public XFPropFontBold(ushort fontWeight)
        {
            switch (fontWeight) 
            {
                case 0x190:
                    _bold = false;
                    break;
                case 0x2bc:
                    _bold = true;
                    break;
                default:
                    if (fontWeight < 0x190) 
                        _bold = false;
                    else
                        _bold = true;
                    break;
            }
        }

        /// <summary>
        /// Only True gives bold; False and Default both give not bold.
        /// </summary>
        public XFPropFontBold(ExcelDefaultableBoolean bold)
        {
            _bold = bold == ExcelDefaultableBoolean.True;
        }	    

        public override void ApplyTo(Workbook workbook, WorksheetCellFormatData format)
        {
            format.Font.Bold = Utilities.ToDefaultableBoolean(_bold);
        }

        public override XFPropType Type
        {
            get { return XFPropType.FontBold; }
        }

        public bool Bold
        {
            get { return _bold; }
        }

        /// <summary>
        /// Only two weights can come back out, so a weight read as 0x258 is written again as 0x2bc.
        /// </summary>
        public ushort FontWeight
        {
            get
            {
                if (!_bold)
                    return 0x190;
                else
                    return 0x2bc;
            }
        }
    }

			#endregion // XFPropFontBold class
										
			#region XFPropGradientStopBase class

    /// <summary>
    /// One stop of a gradient: the position is stored here and the color comes from the subclass,
    /// either given directly or resolved from raw loaded data.
    /// </summary>
    internal abstract class XFPropGradientStopBase : XFProp
    {
        private double _numPosition;

        protected XFPropGradientStopBase( double numPosition )
        {
            _numPosition = numPosition;
        }	    

        public abstract WorkbookColorInfo GetColor( Workbook workbook );

        public override void ApplyTo( Workbook workbook, WorksheetCellFormatData format )
        {
        }

        public override XFPropType Type
        {
            get { return XFPropType.GradientStop; }
        }

        public double NumPosition
        {
		        get { return _numPosition; }	
        }
    }

		#endregion // XFPropGradientStopBase class

		#region XFPropGradientStop class

    internal class XFPropGradientStop : XFPropGradientStopBase
    {
        private WorkbookColorInfo _colorInfo;

        public XFPropGradientStop( WorkbookColorInfo colorInfo, double numPosition )
            : base( numPosition )
        {
            _colorInfo = colorInfo;
        }

        public override WorkbookColorInfo GetColor( Workbook workbook )
        {
            return _colorInfo;
        }
    }

		#endregion // XFPropGradientStop class
				
		#region XFPropGradientStopLoaded class

    internal class XFPropGradientStopLoaded : XFPropGradientStopBase
    {
        private XFPropColorInfo _colorInfo;

        public XFPropGradientStopLoaded( XFPropColorInfo colorInfo, double numPosition )
            : base( numPosition )
        {
            _colorInfo = colorInfo;
        }	    

        /// <summary>
        /// Resolved against the given workbook on each call; nothing is cached.
        /// </summary>
        public override WorkbookColorInfo GetColor( Workbook workbook )
        {
            return Utilities.ResolveXFPropColor( workbook, _colorInfo );
        }
    }

		#endregion // XFPropGradientStopLoaded class
} // namespace Infragistics.Documents.Excel.Serialization.BIFF8
