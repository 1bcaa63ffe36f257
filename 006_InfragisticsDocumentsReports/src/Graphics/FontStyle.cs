using System;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Style flags of a font; they combine.
	/// </summary>
	[Flags]
	public enum FontStyle
	{
		Regular = 0,
		Bold = 1,
		Italic = 2,
		Underline = 4,
		Strikeout = 8,
		DoubleUnderline = 16,
		DoubleStrikeout = 32
	}
}
