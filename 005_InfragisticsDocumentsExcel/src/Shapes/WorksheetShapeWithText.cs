using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Base for shapes that can show text.
	/// </summary>
	public abstract class WorksheetShapeWithText : WorksheetShape, IWorkbookFontDefaultsResolver
	{
		// The text's unset font values are those of the workbook's Normal style.
		void IWorkbookFontDefaultsResolver.ResolveDefaults(WorkbookFontData font)
		{
			Workbook workbook = this.Sheet == null ? null : this.Sheet.Workbook;
			if (workbook != null)
				((IWorkbookFontDefaultsResolver)workbook.Styles.NormalStyle.StyleFormatInternal).ResolveDefaults(font);
			UltimateFontDefaultsResolver.Instance.ResolveDefaults(font);
		}

		internal WorksheetShapeWithText()
			: base()
		{
		}

		internal WorksheetShapeWithText(bool initializeDefaults)
			: base(initializeDefaults)
		{
		}

		internal WorksheetShapeWithText(WorksheetShape shape)
			: base(shape)
		{
			WorksheetShapeWithText shapeWithText = shape as WorksheetShapeWithText;
			if (shapeWithText != null)
				this.Text = shapeWithText.Text;
		}

		/// <summary>
		/// The text shown in the shape, or null.
		/// </summary>
		public FormattedText Text { get; set; }
	}
}
