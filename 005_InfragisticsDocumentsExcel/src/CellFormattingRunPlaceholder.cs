using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Stands for the first run of a string that has none: the text starts in the font of its owner.
	/// </summary>
	internal class CellFormattingRunPlaceholder : FormattingRunBase
	{
		private readonly IWorkbookFont _font;
		private WorkbookFontProxy _fontProxy;

		public CellFormattingRunPlaceholder(StringElement element, IWorkbookFont font)
			: base(element as IFormattedRunOwner, 0)
		{
			_font = font;
		}

		public override bool HasFont
		{
			get { return true; }
		}

		public override WorkbookFontProxy GetFontInternal(Workbook workbook)
		{
			if (_fontProxy == null)
			{
				WorkbookFontData data = new WorkbookFontData(workbook);
				data.SetFontFormatting(_font);
				_fontProxy = new WorkbookFontProxy(data, null);
			}
			return _fontProxy;
		}

		public override IWorkbookFont GetFont(Workbook workbook)
		{
			return _font;
		}
	}
}
