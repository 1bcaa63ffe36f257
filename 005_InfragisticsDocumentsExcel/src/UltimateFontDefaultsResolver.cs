namespace Infragistics.Documents.Excel
{
	// The last font defaults: whatever is still unset after every other resolver gets the values of
	// a plain Excel 2007 cell (Calibri 11, automatic color, no bold, italic, strikeout, underline or
	// superscript/subscript).
	internal sealed class UltimateFontDefaultsResolver : IWorkbookFontDefaultsResolver
	{
		public static readonly UltimateFontDefaultsResolver Instance = new UltimateFontDefaultsResolver();

		private UltimateFontDefaultsResolver()
		{
		}

		public void ResolveDefaults(WorkbookFontData font)
		{
			if (font == null)
				return;

			if (font.Bold == ExcelDefaultableBoolean.Default)
				font.Bold = ExcelDefaultableBoolean.False;
			if (font.ColorInfo == null)
				font.ColorInfo = WorkbookColorInfo.Automatic;
			if (font.Height < 0)
				font.Height = WorksheetCellFormatData.DefaultFontHeight2007;
			if (font.Italic == ExcelDefaultableBoolean.Default)
				font.Italic = ExcelDefaultableBoolean.False;
			if (string.IsNullOrEmpty(font.Name))
				font.Name = WorksheetCellFormatData.DefaultFontName2007;
			if (font.Strikeout == ExcelDefaultableBoolean.Default)
				font.Strikeout = ExcelDefaultableBoolean.False;
			if (font.SuperscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Default)
				font.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.None;
			if (font.UnderlineStyle == FontUnderlineStyle.Default)
				font.UnderlineStyle = FontUnderlineStyle.None;
		}
	}
}
