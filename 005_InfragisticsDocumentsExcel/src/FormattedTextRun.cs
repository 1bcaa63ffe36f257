using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A run of one font in a paragraph of a <see cref="FormattedText"/>.
	/// </summary>
	internal class FormattedTextRun : FormattingRunBase
	{
		private WorkbookFontProxy _font;

		public FormattedTextRun(FormattedTextParagraph paragraph, int firstFormattedChar)
			: base(paragraph, firstFormattedChar)
		{
		}

		// The run properties of a loaded drawing, written back when the shape is saved.
		internal object RoundTrip2007Properties { get; set; }

		public override bool HasFont
		{
			get { return _font != null; }
		}

		public override WorkbookFontProxy GetFontInternal(Workbook workbook)
		{
			return this.GetFontInternal(workbook, ref _font);
		}

		public override IWorkbookFont GetFont(Workbook workbook)
		{
			return this.GetFontInternal(workbook);
		}
	}
}
