using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Specifies the individual properties for a cell's Format.
	/// </summary>
	[Flags]
	internal enum CellFormatValue
	{
		/// <summary>
		/// Corresponds to the <see cref="CellFormat.Alignment"/> property
		/// </summary>
		Alignment = 0x1,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.BottomBorderColor"/> and <see cref="CellFormat.BottomBorderColorInfo"/> properties
		/// </summary>
		BottomBorderColorInfo = 0x2,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.BottomBorderStyle"/> property
		/// </summary>
		BottomBorderStyle = 0x4,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.DiagonalBorderColor"/> and <see cref="CellFormat.DiagonalBorderColorInfo"/> properties
		/// </summary>
		DiagonalBorderColorInfo = 0x8,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.DiagonalBorders"/> property
		/// </summary>
		DiagonalBorders = 0x10,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.DiagonalBorderStyle"/> property
		/// </summary>
		DiagonalBorderStyle = 0x20,

		/// <summary>
		/// Corresponds to the background properties of the <see cref="CellFormat"/> object
		/// </summary>
		Fill = 0x40,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.FontBold"/> property
		/// </summary>
		FontBold = 0x80,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.FontColor"/> and <see cref="CellFormat.FontColorInfo"/> properties
		/// </summary>
		FontColorInfo = 0x100,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.FontHeight"/> property
		/// </summary>
		FontHeight = 0x200,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.FontItalic"/> property
		/// </summary>
		FontItalic = 0x400,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.FontName"/> property
		/// </summary>
		FontName = 0x800,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.FontStrikeout"/> property
		/// </summary>
		FontStrikeout = 0x1000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.FontSuperscriptSubscriptStyle"/> property
		/// </summary>
		FontSuperscriptSubscriptStyle = 0x2000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.FontUnderlineStyle"/> property
		/// </summary>
		FontUnderlineStyle = 0x4000,

		/// <summary>
		/// Corresponds to the formatting options properties of the <see cref="CellFormat"/> object
		/// </summary>
		FormatOptions = 0x8000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.FormatString"/> property
		/// </summary>
		FormatString = 0x10000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.Indent"/> property
		/// </summary>
		Indent = 0x20000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.LeftBorderColor"/> and <see cref="CellFormat.LeftBorderColorInfo"/> properties
		/// </summary>
		LeftBorderColorInfo = 0x40000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.LeftBorderStyle"/> property
		/// </summary>
		LeftBorderStyle = 0x80000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.Locked"/> property
		/// </summary>
		Locked = 0x100000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.RightBorderColor"/> and <see cref="CellFormat.RightBorderColorInfo"/> properties
		/// </summary>
		RightBorderColorInfo = 0x200000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.RightBorderStyle"/> property
		/// </summary>
		RightBorderStyle = 0x400000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.Rotation"/> property
		/// </summary>
		Rotation = 0x800000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.ShrinkToFit"/> property
		/// </summary>
		ShrinkToFit = 0x1000000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.Style"/> property
		/// </summary>
		Style = 0x2000000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.TopBorderColor"/> and <see cref="CellFormat.TopBorderColorInfo"/> properties
		/// </summary>
		TopBorderColorInfo = 0x4000000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.TopBorderStyle"/> property
		/// </summary>
		TopBorderStyle = 0x8000000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.VerticalAlignment"/> property
		/// </summary>
		VerticalAlignment = 0x10000000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.WrapText"/> property
		/// </summary>
		WrapText = 0x20000000,

		/// <summary>
		/// Corresponds to the <see cref="CellFormat.Hidden"/> property
		/// </summary>
		Hidden = 0x40000000,

		/// <summary>
		/// Marks the end of the values.
		/// </summary>
		_EndValue = unchecked((int)0x80000000),

		/// <summary>
		/// This covers style and color for the four outer sides only. Diagonal borders are
		/// excluded.
		/// </summary>
		_OuterBorders = CellFormatValue.LeftBorderStyle | CellFormatValue.RightBorderStyle | CellFormatValue.TopBorderStyle | CellFormatValue.BottomBorderStyle | CellFormatValue.LeftBorderColorInfo | CellFormatValue.RightBorderColorInfo | CellFormatValue.TopBorderColorInfo | CellFormatValue.BottomBorderColorInfo,
		/// <summary>
		/// This is the subset of _OuterBorders for top and bottom only, with no left or right.
		/// </summary>
		_TopAndBottomBorders = CellFormatValue.TopBorderStyle | CellFormatValue.TopBorderColorInfo | CellFormatValue.BottomBorderStyle | CellFormatValue.BottomBorderColorInfo,

		/// <summary>
		/// These are the properties grouped as undo element data: format options and style.
		/// </summary>
		_UndoElementData = CellFormatValue.FormatOptions | CellFormatValue.Style,

		/// <summary>
		/// The same as ThemeColorProperties plus FontName. FontName is the only non-color member
		/// that can come from a theme.
		/// </summary>
		ThemeProperties = BottomBorderColorInfo | DiagonalBorderColorInfo | Fill | FontColorInfo | FontName | LeftBorderColorInfo | RightBorderColorInfo | TopBorderColorInfo,
		/// <summary>
		/// Color properties only. Fill is included because background color is part of it.
		/// </summary>
		ThemeColorProperties = BottomBorderColorInfo | DiagonalBorderColorInfo | Fill | FontColorInfo | LeftBorderColorInfo | RightBorderColorInfo | TopBorderColorInfo,
		AlignmentFormattingProperties = Alignment | Indent | Rotation | ShrinkToFit | VerticalAlignment | WrapText,
		BorderFormattingProperties = _OuterBorders | DiagonalBorders | DiagonalBorderStyle | DiagonalBorderColorInfo,
		/// <summary>
		/// _EndValue is included here, so a mask test with this value also matches the high bit.
		/// </summary>
		FillFormattingProperties = Fill | _EndValue,
		FontFormattingProperties = FontBold | FontColorInfo | FontHeight | FontItalic | FontName | FontStrikeout | FontSuperscriptSubscriptStyle | FontUnderlineStyle,
		/// <summary>
		/// Like the fill group, this includes _EndValue in addition to FormatString.
		/// </summary>
		NumberFormattingProperties = FormatString | _EndValue,
		/// <summary>
		/// Locked and Hidden are the two protection flags.
		/// </summary>
		ProtectionFormattingProperties = Locked | Hidden,

		/// <summary>
		/// Represents all formats that can be applied to the cell.
		/// </summary>
		AllFormattingProperties = AlignmentFormattingProperties | BorderFormattingProperties | FillFormattingProperties | FontFormattingProperties | NumberFormattingProperties | ProtectionFormattingProperties | ThemeProperties | FormatOptions | Style | _EndValue,
	}
}
