/*
 * Holds the values of one cell, style or differential format and works out what each value finally
 * shows. Each value has an "unset" marker (a Default enum member, -1 or null) given by
 * GetUnsetValue, and IsValueSet compares the stored value with it. Every write goes through
 * SetValue, whose switch stores the field or the font proxy. The public overload then ORs in the
 * value's FormatOptions group, except on differential formats, and calls ValueChangeCallback.
 * Reading a resolved value walks from this format's own value (if set and applied) to its style's
 * format and then to GetDefaultValue. Cloning and comparing go value by value over AllValues.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The values of a cell, style or differential format, shared through the workbook's format
	/// collections. A value left at its default is taken from the style and then from the
	/// workbook's defaults (the *Resolved members).
	/// </summary>
	internal class WorksheetCellFormatData : GenericCacheElement, IWorksheetCellFormat, IWorkbookFontDefaultsResolver
	{
		#region Constants

		/// <summary>
		/// Returned by GetDefaultValue for FontHeight when the workbook's current format is not a
		/// 2003 format; the next constant is used when it is.
		/// </summary>
		internal const int DefaultFontHeight2007 = 220;
		internal const int DefaultFontHeight2003 = 200;
		/// <summary>
		/// Used as the default FontName only when the workbook has no MinorFontName; the next
		/// constant is the 2003 counterpart.
		/// </summary>
		internal const string DefaultFontName2007 = "Calibri";
		internal const string DefaultFontName2003 = "Arial";
		/// <summary>
		/// SetValue rejects any Indent above this other than the -1 unset marker.
		/// </summary>
		internal const int MaxIndent = 250;

		// Every value a format holds, one bit each.
		internal static readonly CellFormatValue[] AllValues = new CellFormatValue[]
		{
			CellFormatValue.Alignment, CellFormatValue.BottomBorderColorInfo, CellFormatValue.BottomBorderStyle,
			CellFormatValue.DiagonalBorderColorInfo, CellFormatValue.DiagonalBorders, CellFormatValue.DiagonalBorderStyle,
			CellFormatValue.Fill, CellFormatValue.FontBold, CellFormatValue.FontColorInfo, CellFormatValue.FontHeight,
			CellFormatValue.FontItalic, CellFormatValue.FontName, CellFormatValue.FontStrikeout,
			CellFormatValue.FontSuperscriptSubscriptStyle, CellFormatValue.FontUnderlineStyle, CellFormatValue.FormatOptions,
			CellFormatValue.FormatString, CellFormatValue.Indent, CellFormatValue.LeftBorderColorInfo,
			CellFormatValue.LeftBorderStyle, CellFormatValue.Locked, CellFormatValue.RightBorderColorInfo,
			CellFormatValue.RightBorderStyle, CellFormatValue.Rotation, CellFormatValue.ShrinkToFit, CellFormatValue.Style,
			CellFormatValue.TopBorderColorInfo, CellFormatValue.TopBorderStyle, CellFormatValue.VerticalAlignment,
			CellFormatValue.WrapText, CellFormatValue.Hidden,
		};

		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// Decides three things: which style StyleFormatData falls back to, whether Style can be
		/// changed (not on style formats), and whether SetValue adds option bits (not on
		/// differential formats).
		/// </summary>
		private WorksheetCellFormatType type;
		/// <summary>
		/// Groups of values this cell format applies over its style; IsValueApplied reads it only
		/// for a cell format that has a style.
		/// </summary>
		private WorksheetCellFormatOptions formatOptions;
		/// <summary>
		/// Cell formats start on the workbook's Normal style (see the constructor); style and
		/// differential formats start with null.
		/// </summary>
		private WorkbookStyle style;

		/// <summary>
		/// These initial values must equal what GetUnsetValue returns, or IsValueSet would count a
		/// fresh format as set and IsEmpty would be false.
		/// </summary>
		private HorizontalCellAlignment alignment = HorizontalCellAlignment.Default;
		private VerticalCellAlignment verticalAlignment = VerticalCellAlignment.Default;
		private CellBorderLineStyle bottomBorderStyle = CellBorderLineStyle.Default;
		private CellBorderLineStyle diagonalBorderStyle = CellBorderLineStyle.Default;
		private CellBorderLineStyle leftBorderStyle = CellBorderLineStyle.Default;
		private CellBorderLineStyle rightBorderStyle = CellBorderLineStyle.Default;
		private CellBorderLineStyle topBorderStyle = CellBorderLineStyle.Default;
		/// <summary>
		/// Null means unset for every color, as GetUnsetValue returns null for them.
		/// </summary>
		private WorkbookColorInfo bottomBorderColorInfo;
		private WorkbookColorInfo diagonalBorderColorInfo;
		private WorkbookColorInfo leftBorderColorInfo;
		private WorkbookColorInfo rightBorderColorInfo;
		private WorkbookColorInfo topBorderColorInfo;
		private DiagonalBorders diagonalBorders = DiagonalBorders.Default;
		private CellFill fill;
		/// <summary>
		/// Every Font* value is stored in this proxy rather than in a field of its own; SetValue,
		/// GetValue and CloneInternal all go through it.
		/// </summary>
		private WorkbookFontProxy font;
		/// <summary>
		/// The number format is kept either as text here or as an index into Workbook.Formats in
		/// the next field. Setting one clears the other, and the getters derive whichever is
		/// missing.
		/// </summary>
		private string formatString;
		private int formatStringIndex = -1;
		/// <summary>
		/// -1 marks both indent and rotation as unset; GetDefaultValue turns them into 0 when
		/// resolving.
		/// </summary>
		private int indent = -1;
		private int rotation = -1;
		private ExcelDefaultableBoolean hidden;
		private ExcelDefaultableBoolean locked;
		private ExcelDefaultableBoolean shrinkToFit;
		private ExcelDefaultableBoolean wrapText;

		private uint collectionVersion;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Each format gets its own font data, so font edits on one format never reach another
		/// through this constructor.
		/// </summary>
		public WorksheetCellFormatData(Workbook workbook, WorksheetCellFormatType type)
			: base(workbook)
		{
			this.type = type;
			this.font = new WorkbookFontProxy(new WorkbookFontData(workbook), null);

			// With no workbook or no styles the cell format keeps a null style, and
			// StyleFormatData then falls back to the Normal style whenever a workbook is present.
			if (type == WorksheetCellFormatType.CellFormat && workbook != null && workbook.Styles != null)
				this.style = workbook.Styles.NormalStyle;
		}

		#endregion // Constructor

		#region Properties

		public WorksheetCellFormatType Type
		{
			get { return this.type; }
			// Writes the kind directly, with no check on values already stored.
			set { this.type = value; }
		}

		// Told which group of values changed on a style's format.
		public Action<WorksheetCellFormatOptions> ValueChangeCallback { get; set; }

		// Set on formats made for fill and sort conditions, which are written as differential formats.
		public bool IsForFillOrSortCondition { get; set; }

		// Orders formats by when they were added to the collection, so they are written in a stable order.
		public uint CollectionVersion
		{
			get { return this.collectionVersion; }
			set { this.collectionVersion = value; }
		}

		public WorkbookFontProxy FontInternal
		{
			get { return this.font; }
		}

		/// <summary>
		/// Style and FormatOptions are skipped, so a fresh cell format that holds only its Normal
		/// style and no option bits still counts as empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Returns false at the first other value that differs from its unset marker.
				foreach (CellFormatValue value in AllValues)
				{
					if (value == CellFormatValue.Style || value == CellFormatValue.FormatOptions)
						continue;
					if (this.IsValueSet(value))
						return false;
				}
				return true;
			}
		}

		#endregion // Properties

		#region IWorksheetCellFormat

		/// <summary>
		/// Each getter below returns the raw field, which may still be its unset marker. Each
		/// setter goes through SetValue so that option bits and the callback follow the change.
		/// </summary>
		public HorizontalCellAlignment Alignment
		{
			get { return this.alignment; }
			set { this.SetValue(CellFormatValue.Alignment, value); }
		}

		public WorkbookColorInfo BottomBorderColorInfo
		{
			get { return this.bottomBorderColorInfo; }
			set { this.SetValue(CellFormatValue.BottomBorderColorInfo, value); }
		}

		public CellBorderLineStyle BottomBorderStyle
		{
			get { return this.bottomBorderStyle; }
			set { this.SetValue(CellFormatValue.BottomBorderStyle, value); }
		}

		public WorkbookColorInfo DiagonalBorderColorInfo
		{
			get { return this.diagonalBorderColorInfo; }
			set { this.SetValue(CellFormatValue.DiagonalBorderColorInfo, value); }
		}

		public DiagonalBorders DiagonalBorders
		{
			get { return this.diagonalBorders; }
			set { this.SetValue(CellFormatValue.DiagonalBorders, value); }
		}

		public CellBorderLineStyle DiagonalBorderStyle
		{
			get { return this.diagonalBorderStyle; }
			set { this.SetValue(CellFormatValue.DiagonalBorderStyle, value); }
		}

		public CellFill Fill
		{
			get { return this.fill; }
			set { this.SetValue(CellFormatValue.Fill, value); }
		}

		/// <summary>
		/// Has no setter; the Font* cases of SetValue write through this proxy.
		/// </summary>
		public IWorkbookFont Font
		{
			get { return this.font; }
		}

		public WorksheetCellFormatOptions FormatOptions
		{
			get { return this.formatOptions; }
			set { this.SetValue(CellFormatValue.FormatOptions, value); }
		}

		public string FormatString
		{
			get
			{
				// When only an index is known, the text is read from Workbook.Formats without
				// caching it, so the index stays the stored form.
				if (this.formatString == null && this.formatStringIndex >= 0 && this.Workbook != null)
					return this.Workbook.Formats[this.formatStringIndex];
				return this.formatString;
			}
			set { this.SetValue(CellFormatValue.FormatString, value); }
		}

		// The index of the format string in the workbook's number formats, or -1.
		public int FormatStringIndex
		{
			get
			{
				// Has a side effect: the first read after text was set adds that text to
				// Workbook.Formats and caches the index it returns.
				if (this.formatStringIndex < 0 && this.formatString != null && this.Workbook != null)
					this.formatStringIndex = this.Workbook.Formats.Add(this.formatString);
				return this.formatStringIndex;
			}
			// Bypasses SetValue, so no callback fires, and ApplyNumberFormatting is added for any
			// index of 0 or more whatever the format's kind. Setting -1 clears both forms and
			// leaves the format string unset.
			set
			{
				this.formatStringIndex = value;
				this.formatString = null;
				if (value >= 0)
					this.formatOptions |= WorksheetCellFormatOptions.ApplyNumberFormatting;
			}
		}

		public ExcelDefaultableBoolean Hidden
		{
			get { return this.hidden; }
			set { this.SetValue(CellFormatValue.Hidden, value); }
		}

		/// <summary>
		/// -1 is unset; SetValue accepts only -1 or 0 through MaxIndent.
		/// </summary>
		public int Indent
		{
			get { return this.indent; }
			set { this.SetValue(CellFormatValue.Indent, value); }
		}

		public WorkbookColorInfo LeftBorderColorInfo
		{
			get { return this.leftBorderColorInfo; }
			set { this.SetValue(CellFormatValue.LeftBorderColorInfo, value); }
		}

		public CellBorderLineStyle LeftBorderStyle
		{
			get { return this.leftBorderStyle; }
			set { this.SetValue(CellFormatValue.LeftBorderStyle, value); }
		}

		public ExcelDefaultableBoolean Locked
		{
			get { return this.locked; }
			set { this.SetValue(CellFormatValue.Locked, value); }
		}

		public WorkbookColorInfo RightBorderColorInfo
		{
			get { return this.rightBorderColorInfo; }
			set { this.SetValue(CellFormatValue.RightBorderColorInfo, value); }
		}

		public CellBorderLineStyle RightBorderStyle
		{
			get { return this.rightBorderStyle; }
			set { this.SetValue(CellFormatValue.RightBorderStyle, value); }
		}

		/// <summary>
		/// -1 is unset; SetValue accepts -1, 0 through 180, or 255.
		/// </summary>
		public int Rotation
		{
			get { return this.rotation; }
			set { this.SetValue(CellFormatValue.Rotation, value); }
		}

		public ExcelDefaultableBoolean ShrinkToFit
		{
			get { return this.shrinkToFit; }
			set { this.SetValue(CellFormatValue.ShrinkToFit, value); }
		}

		public WorkbookStyle Style
		{
			get { return this.style; }
			// On a style format the assignment is ignored by SetStyleInternal.
			set { this.SetValue(CellFormatValue.Style, value); }
		}

		public WorkbookColorInfo TopBorderColorInfo
		{
			get { return this.topBorderColorInfo; }
			set { this.SetValue(CellFormatValue.TopBorderColorInfo, value); }
		}

		public CellBorderLineStyle TopBorderStyle
		{
			get { return this.topBorderStyle; }
			set { this.SetValue(CellFormatValue.TopBorderStyle, value); }
		}

		public VerticalCellAlignment VerticalAlignment
		{
			get { return this.verticalAlignment; }
			set { this.SetValue(CellFormatValue.VerticalAlignment, value); }
		}

		public ExcelDefaultableBoolean WrapText
		{
			get { return this.wrapText; }
			set { this.SetValue(CellFormatValue.WrapText, value); }
		}

		/// <summary>
		/// Copies every value from the source, unset ones included, so a value set here but unset
		/// in the source becomes unset. Because options are not updated per value, FormatOptions
		/// ends up equal to the source's bits. ValueChangeCallback still fires for each value
		/// except FormatOptions and Style.
		/// </summary>
		public void SetFormatting(IWorksheetCellFormat source)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			foreach (CellFormatValue value in AllValues)
			{
				// A style format keeps its own style; SetStyleInternal would ignore the value
				// anyway.
				if (value == CellFormatValue.Style && this.type == WorksheetCellFormatType.StyleFormat)
					continue;
				// An out-of-range Indent or Rotation in the source throws here and leaves the
				// values earlier in AllValues already copied.
				this.SetValue(value, GetValue(source, value), false);
			}
		}

		#endregion // IWorksheetCellFormat

		#region Resolved values

		// The style whose format supplies the values this format leaves at their defaults (for a
		// style's own format, the Normal style's).
		private WorksheetCellFormatData StyleFormatData
		{
			get
			{
				// A style format never uses its own style field, so it resolves through the Normal
				// style. A differential format uses only its own style, with no Normal fallback,
				// so it usually resolves straight to the defaults. A cell format uses its style or
				// else the Normal style.
				WorkbookStyle resolvedStyle = this.type == WorksheetCellFormatType.StyleFormat ? null : this.style;
				if (resolvedStyle == null && this.type != WorksheetCellFormatType.DifferentialFormat && this.Workbook != null)
					resolvedStyle = this.Workbook.Styles.NormalStyle;

				// For the Normal style's own format this returns the format itself, which
				// GetResolvedValue guards against.
				return resolvedStyle == null ? null : resolvedStyle.StyleFormatInternal;
			}
		}

		// The value this format shows: its own, else the style's, else the workbook default.
		public object GetResolvedValue(CellFormatValue value)
		{
			// Example: a cell format with style S stores Alignment Center but lacks
			// ApplyAlignmentFormatting in its loaded options. The value is then not applied, and
			// the alignment comes from S's format instead.
			if (this.IsValueSet(value) && this.IsValueApplied(value))
				return this.GetValue(value);

			WorksheetCellFormatData styleFormat = this.StyleFormatData;
			// Comparing with this ends the chain when StyleFormatData hands back this same format,
			// which would otherwise recurse forever.
			if (styleFormat != null && styleFormat != this)
				return styleFormat.GetResolvedValue(value);

			return this.GetDefaultValue(value);
		}

		private bool IsValueApplied(CellFormatValue value)
		{
			// Style formats, differential formats and cell formats without a style always apply
			// their set values.
			if (this.type != WorksheetCellFormatType.CellFormat || this.style == null)
				return true;

			WorksheetCellFormatOptions option = GetFormatOption(value);
			// Values that belong to no group apply whenever they are set.
			return option == WorksheetCellFormatOptions.None || (this.formatOptions & option) != 0;
		}

		private object GetDefaultValue(CellFormatValue value)
		{
			// The format only matters for the default font height and font name.
			bool is2003 = this.Workbook != null && Utilities.Is2003Format(this.Workbook.CurrentFormat);
			switch (value)
			{
				case CellFormatValue.Alignment: return HorizontalCellAlignment.General;
				case CellFormatValue.VerticalAlignment: return VerticalCellAlignment.Bottom;
				case CellFormatValue.BottomBorderStyle:
				case CellFormatValue.DiagonalBorderStyle:
				case CellFormatValue.LeftBorderStyle:
				case CellFormatValue.RightBorderStyle:
				case CellFormatValue.TopBorderStyle: return CellBorderLineStyle.None;
				case CellFormatValue.BottomBorderColorInfo:
				case CellFormatValue.DiagonalBorderColorInfo:
				case CellFormatValue.LeftBorderColorInfo:
				case CellFormatValue.RightBorderColorInfo:
				case CellFormatValue.TopBorderColorInfo:
				case CellFormatValue.FontColorInfo: return WorkbookColorInfo.Automatic;
				case CellFormatValue.DiagonalBorders: return DiagonalBorders.None;
				case CellFormatValue.Fill: return CellFill.NoColor;
				case CellFormatValue.FontBold:
				case CellFormatValue.FontItalic:
				case CellFormatValue.FontStrikeout:
				case CellFormatValue.Hidden:
				case CellFormatValue.ShrinkToFit:
				case CellFormatValue.WrapText: return ExcelDefaultableBoolean.False;
				case CellFormatValue.Locked: return ExcelDefaultableBoolean.True;
				case CellFormatValue.FontHeight: return is2003 ? DefaultFontHeight2003 : DefaultFontHeight2007;
				case CellFormatValue.FontName:
					// The workbook's minor font name wins over both built-in names.
					if (this.Workbook != null && !string.IsNullOrEmpty(this.Workbook.MinorFontName))
						return this.Workbook.MinorFontName;
					return is2003 ? DefaultFontName2003 : DefaultFontName2007;
				case CellFormatValue.FontSuperscriptSubscriptStyle: return FontSuperscriptSubscriptStyle.None;
				case CellFormatValue.FontUnderlineStyle: return FontUnderlineStyle.None;
				// FormatOptions and Style resolve to the current field, so resolving them never
				// throws.
				case CellFormatValue.FormatOptions: return this.formatOptions;
				case CellFormatValue.FormatString: return "General";
				case CellFormatValue.Indent:
				case CellFormatValue.Rotation: return 0;
				case CellFormatValue.Style: return this.style;
				// Every member of AllValues has a case above, so only a value outside that list
				// reaches this.
				default:
					throw new ArgumentException("value");
			}
		}

		/// <summary>
		/// Each cast relies on the stored and default values for that member having the property's
		/// type; FontHeight, Indent and Rotation are always boxed ints here.
		/// </summary>
		public HorizontalCellAlignment AlignmentResolved { get { return (HorizontalCellAlignment)this.GetResolvedValue(CellFormatValue.Alignment); } }
		public VerticalCellAlignment VerticalAlignmentResolved { get { return (VerticalCellAlignment)this.GetResolvedValue(CellFormatValue.VerticalAlignment); } }
		public CellFill FillResolved { get { return (CellFill)this.GetResolvedValue(CellFormatValue.Fill); } }
		public ExcelDefaultableBoolean FontBoldResolved { get { return (ExcelDefaultableBoolean)this.GetResolvedValue(CellFormatValue.FontBold); } }
		public WorkbookColorInfo FontColorInfoResolved { get { return (WorkbookColorInfo)this.GetResolvedValue(CellFormatValue.FontColorInfo); } }
		public int FontHeightResolved { get { return (int)this.GetResolvedValue(CellFormatValue.FontHeight); } }
		public ExcelDefaultableBoolean FontItalicResolved { get { return (ExcelDefaultableBoolean)this.GetResolvedValue(CellFormatValue.FontItalic); } }
		public string FontNameResolved { get { return (string)this.GetResolvedValue(CellFormatValue.FontName); } }
		public ExcelDefaultableBoolean FontStrikeoutResolved { get { return (ExcelDefaultableBoolean)this.GetResolvedValue(CellFormatValue.FontStrikeout); } }
		public FontSuperscriptSubscriptStyle FontSuperscriptSubscriptStyleResolved { get { return (FontSuperscriptSubscriptStyle)this.GetResolvedValue(CellFormatValue.FontSuperscriptSubscriptStyle); } }
		public FontUnderlineStyle FontUnderlineStyleResolved { get { return (FontUnderlineStyle)this.GetResolvedValue(CellFormatValue.FontUnderlineStyle); } }
		public ExcelDefaultableBoolean HiddenResolved { get { return (ExcelDefaultableBoolean)this.GetResolvedValue(CellFormatValue.Hidden); } }
		public int IndentResolved { get { return (int)this.GetResolvedValue(CellFormatValue.Indent); } }
		public ExcelDefaultableBoolean LockedResolved { get { return (ExcelDefaultableBoolean)this.GetResolvedValue(CellFormatValue.Locked); } }
		public int RotationResolved { get { return (int)this.GetResolvedValue(CellFormatValue.Rotation); } }
		public ExcelDefaultableBoolean ShrinkToFitResolved { get { return (ExcelDefaultableBoolean)this.GetResolvedValue(CellFormatValue.ShrinkToFit); } }
		public ExcelDefaultableBoolean WrapTextResolved { get { return (ExcelDefaultableBoolean)this.GetResolvedValue(CellFormatValue.WrapText); } }

		// The index of the resolved number format in the workbook's formats.
		public int FormatStringIndexResolved
		{
			get
			{
				// Follows the same path as GetResolvedValue but yields an index, using
				// FormatStringIndex, which may add the text to Workbook.Formats.
				if (this.IsValueSet(CellFormatValue.FormatString) && this.IsValueApplied(CellFormatValue.FormatString))
					return this.FormatStringIndex;

				WorksheetCellFormatData styleFormat = this.StyleFormatData;
				if (styleFormat != null && styleFormat != this)
					return styleFormat.FormatStringIndexResolved;

				// 0 is returned in the same case where GetResolvedValue would reach the "General"
				// default.
				return 0;
			}
		}

		// Text wraps when asked to, and for justified and distributed alignments.
		public bool ComputedWrapText
		{
			// Example: with WrapText unset everywhere and a resolved Alignment of Justify, this
			// gives true.
			get
			{
				if (this.WrapTextResolved == ExcelDefaultableBoolean.True)
					return true;

				HorizontalCellAlignment horizontal = this.AlignmentResolved;
				if (horizontal == HorizontalCellAlignment.Justify || horizontal == HorizontalCellAlignment.Distributed)
					return true;

				VerticalCellAlignment vertical = this.VerticalAlignmentResolved;
				return vertical == VerticalCellAlignment.Justify || vertical == VerticalCellAlignment.Distributed;
			}
		}

		void IWorkbookFontDefaultsResolver.ResolveDefaults(WorkbookFontData fontData)
		{
			// Only font fields still unset are filled, so values the caller already holds are
			// kept. For example, a Height of -1 becomes the height resolved through the style
			// chain.
			if (fontData.Bold == ExcelDefaultableBoolean.Default)
				fontData.Bold = this.FontBoldResolved;
			if (fontData.ColorInfo == null)
				fontData.ColorInfo = this.FontColorInfoResolved;
			if (fontData.Height < 0)
				fontData.Height = this.FontHeightResolved;
			if (fontData.Italic == ExcelDefaultableBoolean.Default)
				fontData.Italic = this.FontItalicResolved;
			// An empty name counts as unset here, as well as null.
			if (string.IsNullOrEmpty(fontData.Name))
				fontData.Name = this.FontNameResolved;
			if (fontData.Strikeout == ExcelDefaultableBoolean.Default)
				fontData.Strikeout = this.FontStrikeoutResolved;
			if (fontData.SuperscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Default)
				fontData.SuperscriptSubscriptStyle = this.FontSuperscriptSubscriptStyleResolved;
			if (fontData.UnderlineStyle == FontUnderlineStyle.Default)
				fontData.UnderlineStyle = this.FontUnderlineStyleResolved;
		}

		#endregion // Resolved values

		#region Values by CellFormatValue

		// The group of FormatOptions a value belongs to.
		internal static WorksheetCellFormatOptions GetFormatOption(CellFormatValue value)
		{
			// The two mask tests come first, so a value inside either mask goes to that group
			// before the single-value checks are tried.
			if ((value & CellFormatValue.AlignmentFormattingProperties) != 0)
				return WorksheetCellFormatOptions.ApplyAlignmentFormatting;
			if ((value & CellFormatValue.BorderFormattingProperties) != 0)
				return WorksheetCellFormatOptions.ApplyBorderFormatting;
			if (value == CellFormatValue.Fill)
				return WorksheetCellFormatOptions.ApplyFillFormatting;
			if (value == CellFormatValue.FormatString)
				return WorksheetCellFormatOptions.ApplyNumberFormatting;
			if (value == CellFormatValue.Locked || value == CellFormatValue.Hidden)
				return WorksheetCellFormatOptions.ApplyProtectionFormatting;
			switch (value)
			{
				case CellFormatValue.FontBold:
				case CellFormatValue.FontColorInfo:
				case CellFormatValue.FontHeight:
				case CellFormatValue.FontItalic:
				case CellFormatValue.FontName:
				case CellFormatValue.FontStrikeout:
				case CellFormatValue.FontSuperscriptSubscriptStyle:
				case CellFormatValue.FontUnderlineStyle:
					return WorksheetCellFormatOptions.ApplyFontFormatting;
			}
			// Values outside every group, such as Style and FormatOptions, fall through to None;
			// SetValue then adds no bit and IsValueApplied treats them as always applied.
			return WorksheetCellFormatOptions.None;
		}

		/// <summary>
		/// Reads through the interface, so it works on any IWorksheetCellFormat. For this class it
		/// yields raw values, unset markers included; FormatString may come from Workbook.Formats
		/// by index.
		/// </summary>
		internal static object GetValue(IWorksheetCellFormat format, CellFormatValue value)
		{
			switch (value)
			{
				case CellFormatValue.Alignment: return format.Alignment;
				case CellFormatValue.BottomBorderColorInfo: return format.BottomBorderColorInfo;
				case CellFormatValue.BottomBorderStyle: return format.BottomBorderStyle;
				case CellFormatValue.DiagonalBorderColorInfo: return format.DiagonalBorderColorInfo;
				case CellFormatValue.DiagonalBorders: return format.DiagonalBorders;
				case CellFormatValue.DiagonalBorderStyle: return format.DiagonalBorderStyle;
				case CellFormatValue.Fill: return format.Fill;
				case CellFormatValue.FontBold: return format.Font.Bold;
				case CellFormatValue.FontColorInfo: return format.Font.ColorInfo;
				case CellFormatValue.FontHeight: return format.Font.Height;
				case CellFormatValue.FontItalic: return format.Font.Italic;
				case CellFormatValue.FontName: return format.Font.Name;
				case CellFormatValue.FontStrikeout: return format.Font.Strikeout;
				case CellFormatValue.FontSuperscriptSubscriptStyle: return format.Font.SuperscriptSubscriptStyle;
				case CellFormatValue.FontUnderlineStyle: return format.Font.UnderlineStyle;
				case CellFormatValue.FormatOptions: return format.FormatOptions;
				case CellFormatValue.FormatString: return format.FormatString;
				case CellFormatValue.Indent: return format.Indent;
				case CellFormatValue.LeftBorderColorInfo: return format.LeftBorderColorInfo;
				case CellFormatValue.LeftBorderStyle: return format.LeftBorderStyle;
				case CellFormatValue.Locked: return format.Locked;
				case CellFormatValue.RightBorderColorInfo: return format.RightBorderColorInfo;
				case CellFormatValue.RightBorderStyle: return format.RightBorderStyle;
				case CellFormatValue.Rotation: return format.Rotation;
				case CellFormatValue.ShrinkToFit: return format.ShrinkToFit;
				case CellFormatValue.Style: return format.Style;
				case CellFormatValue.TopBorderColorInfo: return format.TopBorderColorInfo;
				case CellFormatValue.TopBorderStyle: return format.TopBorderStyle;
				case CellFormatValue.VerticalAlignment: return format.VerticalAlignment;
				case CellFormatValue.WrapText: return format.WrapText;
				case CellFormatValue.Hidden: return format.Hidden;
				default:
					throw new ArgumentException("value");
			}
		}

		public object GetValue(CellFormatValue value)
		{
			return GetValue(this, value);
		}

		// The value a format has when nothing is set.
		internal static object GetUnsetValue(CellFormatValue value)
		{
			switch (value)
			{
				case CellFormatValue.Alignment: return HorizontalCellAlignment.Default;
				case CellFormatValue.VerticalAlignment: return VerticalCellAlignment.Default;
				case CellFormatValue.BottomBorderStyle:
				case CellFormatValue.DiagonalBorderStyle:
				case CellFormatValue.LeftBorderStyle:
				case CellFormatValue.RightBorderStyle:
				case CellFormatValue.TopBorderStyle: return CellBorderLineStyle.Default;
				case CellFormatValue.DiagonalBorders: return DiagonalBorders.Default;
				case CellFormatValue.FontBold:
				case CellFormatValue.FontItalic:
				case CellFormatValue.FontStrikeout:
				case CellFormatValue.Hidden:
				case CellFormatValue.Locked:
				case CellFormatValue.ShrinkToFit:
				case CellFormatValue.WrapText: return ExcelDefaultableBoolean.Default;
				case CellFormatValue.FontHeight:
				case CellFormatValue.Indent:
				case CellFormatValue.Rotation: return -1;
				case CellFormatValue.FontSuperscriptSubscriptStyle: return FontSuperscriptSubscriptStyle.Default;
				case CellFormatValue.FontUnderlineStyle: return FontUnderlineStyle.Default;
				case CellFormatValue.FormatOptions: return WorksheetCellFormatOptions.None;
				default: return null;
			}
		}

		/// <summary>
		/// Compares boxed values with object.Equals; a format string known only by index counts as
		/// set because the FormatString getter reads it from Workbook.Formats.
		/// </summary>
		public bool IsValueSet(CellFormatValue value)
		{
			object current = this.GetValue(value);
			return !object.Equals(current, GetUnsetValue(value));
		}

		/// <summary>
		/// Passes false, so option bits added when the value was set stay in place.
		/// </summary>
		public void ResetValue(CellFormatValue value)
		{
			this.SetValue(value, GetUnsetValue(value), false);
		}

		/// <summary>
		/// True as soon as any value inside the border mask is set; colors count as well as styles.
		/// </summary>
		public bool IsAnyBorderPropertySet()
		{
			foreach (CellFormatValue value in AllValues)
			{
				if ((value & CellFormatValue.BorderFormattingProperties) != 0 && this.IsValueSet(value))
					return true;
			}
			return false;
		}

		public void SetValue(CellFormatValue value, object newValue)
		{
			// The public path, which also updates option bits.
			this.SetValue(value, newValue, true);
		}

		private void SetValue(CellFormatValue value, object newValue, bool updateFormatOptions)
		{
			switch (value)
			{
				case CellFormatValue.Alignment: this.alignment = (HorizontalCellAlignment)newValue; break;
				case CellFormatValue.BottomBorderColorInfo: this.bottomBorderColorInfo = (WorkbookColorInfo)newValue; break;
				case CellFormatValue.BottomBorderStyle: this.bottomBorderStyle = (CellBorderLineStyle)newValue; break;
				case CellFormatValue.DiagonalBorderColorInfo: this.diagonalBorderColorInfo = (WorkbookColorInfo)newValue; break;
				case CellFormatValue.DiagonalBorders: this.diagonalBorders = (DiagonalBorders)newValue; break;
				case CellFormatValue.DiagonalBorderStyle: this.diagonalBorderStyle = (CellBorderLineStyle)newValue; break;
				case CellFormatValue.Fill: this.fill = (CellFill)newValue; break;
				case CellFormatValue.FontBold: this.font.Bold = (ExcelDefaultableBoolean)newValue; break;
				case CellFormatValue.FontColorInfo: this.font.ColorInfo = (WorkbookColorInfo)newValue; break;
				case CellFormatValue.FontHeight: this.font.Height = (int)newValue; break;
				case CellFormatValue.FontItalic: this.font.Italic = (ExcelDefaultableBoolean)newValue; break;
				case CellFormatValue.FontName: this.font.Name = (string)newValue; break;
				case CellFormatValue.FontStrikeout: this.font.Strikeout = (ExcelDefaultableBoolean)newValue; break;
				case CellFormatValue.FontSuperscriptSubscriptStyle: this.font.SuperscriptSubscriptStyle = (FontSuperscriptSubscriptStyle)newValue; break;
				case CellFormatValue.FontUnderlineStyle: this.font.UnderlineStyle = (FontUnderlineStyle)newValue; break;
				// Returns early: writing FormatOptions neither adds bits nor fires the callback.
				case CellFormatValue.FormatOptions: this.formatOptions = (WorksheetCellFormatOptions)newValue; return;
				case CellFormatValue.FormatString:
					this.formatString = (string)newValue;
					// Clearing the index makes FormatStringIndex look the new text up again on its
					// next read.
					this.formatStringIndex = -1;
					break;
				case CellFormatValue.Indent:
					{
						int indentValue = (int)newValue;
						// Example: 250 and -1 are stored, while 251 or -2 throw before anything
						// changes.
						if (indentValue != -1 && (indentValue < 0 || MaxIndent < indentValue))
							throw new ArgumentOutOfRangeException("value", indentValue, Utilities.GetString("LE_ArgumentOutOfRangeException_Indent", MaxIndent));
						this.indent = indentValue;
						break;
					}
				case CellFormatValue.LeftBorderColorInfo: this.leftBorderColorInfo = (WorkbookColorInfo)newValue; break;
				case CellFormatValue.LeftBorderStyle: this.leftBorderStyle = (CellBorderLineStyle)newValue; break;
				case CellFormatValue.Locked: this.locked = (ExcelDefaultableBoolean)newValue; break;
				case CellFormatValue.RightBorderColorInfo: this.rightBorderColorInfo = (WorkbookColorInfo)newValue; break;
				case CellFormatValue.RightBorderStyle: this.rightBorderStyle = (CellBorderLineStyle)newValue; break;
				case CellFormatValue.Rotation:
					{
						int rotationValue = (int)newValue;
						// Example: 90, 180 and 255 are stored, while 200 throws before the field
						// changes.
						if (rotationValue != -1 && rotationValue != 255 && (rotationValue < 0 || 180 < rotationValue))
							throw new ArgumentOutOfRangeException("value", rotationValue, Utilities.GetString("LE_ArgumentOutOfRangeException_Rotation"));
						this.rotation = rotationValue;
						break;
					}
				case CellFormatValue.ShrinkToFit: this.shrinkToFit = (ExcelDefaultableBoolean)newValue; break;
				case CellFormatValue.Style:
					// Returns early: a style change adds no option bits and fires no callback, and
					// it is dropped on style formats.
					this.SetStyleInternal((WorkbookStyle)newValue);
					return;
				case CellFormatValue.TopBorderColorInfo: this.topBorderColorInfo = (WorkbookColorInfo)newValue; break;
				case CellFormatValue.TopBorderStyle: this.topBorderStyle = (CellBorderLineStyle)newValue; break;
				case CellFormatValue.VerticalAlignment: this.verticalAlignment = (VerticalCellAlignment)newValue; break;
				case CellFormatValue.WrapText: this.wrapText = (ExcelDefaultableBoolean)newValue; break;
				case CellFormatValue.Hidden: this.hidden = (ExcelDefaultableBoolean)newValue; break;
				default:
					throw new ArgumentException("value");
			}

			// Example: setting Fill on a cell format adds ApplyFillFormatting. Bits are only ever
			// added here, never removed, so resetting a value to its unset marker leaves its bit
			// set.
			WorksheetCellFormatOptions option = GetFormatOption(value);
			if (updateFormatOptions && option != WorksheetCellFormatOptions.None && this.type != WorksheetCellFormatType.DifferentialFormat && this.IsValueSet(value))
				this.formatOptions |= option;

			// The callback receives the value's group, which is None for values outside every
			// group.
			if (this.ValueChangeCallback != null)
				this.ValueChangeCallback(option);
		}

		internal void SetStyleInternal(WorkbookStyle newStyle)
		{
			// A style format's style field keeps whatever it already holds.
			if (this.type == WorksheetCellFormatType.StyleFormat)
				return;

			this.style = newStyle;
		}

		internal void SetFormatOptionsInternal(WorksheetCellFormatOptions options)
		{
			// Writes the bits as given, with no callback; RemoveOptions or merging is up to the
			// caller.
			this.formatOptions = options;
		}

		#endregion // Values by CellFormatValue

		#region Clone and compare

		public WorksheetCellFormatData CloneInternal()
		{
			// Same workbook, so the clone keeps this format's style reference and format index.
			return this.CloneInternal(this.Workbook, false);
		}

		// keepSourceFormatting resolves the colors so the copy shows the same in another workbook.
		public WorksheetCellFormatData CloneInternal(Workbook workbook, bool keepSourceFormatting)
		{
			// The constructor's font proxy and Normal style are both replaced below.
			WorksheetCellFormatData clone = new WorksheetCellFormatData(workbook, this.type);
			clone.formatOptions = this.formatOptions;
			// Within one workbook the style is shared. A clone for another workbook gets that
			// workbook's Normal style whenever this format had any style, and null stays null.
			clone.style = workbook == this.Workbook ? this.style : (this.style == null ? null : workbook.Styles.NormalStyle);
			clone.alignment = this.alignment;
			clone.verticalAlignment = this.verticalAlignment;
			clone.bottomBorderStyle = this.bottomBorderStyle;
			clone.diagonalBorderStyle = this.diagonalBorderStyle;
			clone.leftBorderStyle = this.leftBorderStyle;
			clone.rightBorderStyle = this.rightBorderStyle;
			clone.topBorderStyle = this.topBorderStyle;
			clone.bottomBorderColorInfo = Resolve(this.bottomBorderColorInfo, keepSourceFormatting);
			clone.diagonalBorderColorInfo = Resolve(this.diagonalBorderColorInfo, keepSourceFormatting);
			clone.leftBorderColorInfo = Resolve(this.leftBorderColorInfo, keepSourceFormatting);
			clone.rightBorderColorInfo = Resolve(this.rightBorderColorInfo, keepSourceFormatting);
			clone.topBorderColorInfo = Resolve(this.topBorderColorInfo, keepSourceFormatting);
			clone.diagonalBorders = this.diagonalBorders;
			// Colors are resolved against this format's workbook, before the clone lives in the
			// target one.
			clone.fill = keepSourceFormatting && this.fill != null ? this.fill.ToResolvedColorFill(this.Workbook) : this.fill;
			// The font data is cloned, so font edits on the clone do not reach this format.
			clone.font = new WorkbookFontProxy(this.font.Element.CloneInternal(), null);
			if (keepSourceFormatting && clone.font.ColorInfo != null)
				clone.font.ColorInfo = clone.font.ColorInfo.ToResolved(this.Workbook);
			// The text is captured from the index so it survives a move to another workbook's
			// format table.
			clone.formatString = this.formatString ?? (this.formatStringIndex >= 0 ? this.FormatString : null);
			// An index only has meaning in its own workbook; elsewhere it is reset to -1 and
			// worked out again from the text.
			clone.formatStringIndex = workbook == this.Workbook ? this.formatStringIndex : -1;
			clone.indent = this.indent;
			clone.rotation = this.rotation;
			clone.hidden = this.hidden;
			clone.locked = this.locked;
			clone.shrinkToFit = this.shrinkToFit;
			clone.wrapText = this.wrapText;
			// ValueChangeCallback and CollectionVersion are not copied, so the clone starts with
			// no callback and version 0.
			clone.IsForFillOrSortCondition = this.IsForFillOrSortCondition;
			return clone;
		}

		private WorkbookColorInfo Resolve(WorkbookColorInfo color, bool keepSourceFormatting)
		{
			// Null colors stay null in both modes.
			return keepSourceFormatting && color != null ? color.ToResolved(this.Workbook) : color;
		}

		public override object Clone(Workbook workbook)
		{
			// Colors are not resolved, so they keep any reference to this workbook's theme or
			// palette.
			return this.CloneInternal(workbook, false);
		}

		// Same values, style and kind.
		public bool EqualsInternal(WorksheetCellFormatData other)
		{
			return this.HasSameData(other);
		}

		public override bool HasSameData(GenericCacheElement otherElement)
		{
			if (object.ReferenceEquals(this, otherElement))
				return true;

			WorksheetCellFormatData other = otherElement as WorksheetCellFormatData;
			// Styles are compared by reference, and the option bits must match exactly.
			if (other == null || other.type != this.type || other.style != this.style || other.formatOptions != this.formatOptions)
				return false;

			if (other.IsForFillOrSortCondition != this.IsForFillOrSortCondition)
				return false;

			// Raw values are compared, so a value left unset differs from one set explicitly to
			// what the default would resolve to.
			foreach (CellFormatValue value in AllValues)
			{
				if (value == CellFormatValue.Style || value == CellFormatValue.FormatOptions)
					continue;
				if (!object.Equals(this.GetValue(value), other.GetValue(value)))
					return false;
			}
			return true;
		}

		public override bool Equals(object obj)
		{
			// Anything that is not a GenericCacheElement becomes null and compares unequal.
			return this.HasSameData(obj as GenericCacheElement);
		}

		public override int GetHashCode()
		{
			// Combines only some of the stored values; formats that HasSameData calls equal agree
			// on the kind, options, alignment, fill, format text and the two border styles used
			// here. The FormatString read may consult Workbook.Formats.
			return HashCode.Combine(this.type, this.formatOptions, this.alignment, this.fill, this.font.Element, this.FormatString, this.topBorderStyle, this.bottomBorderStyle);
		}

		#endregion // Clone and compare
	}
}
