namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The font settings of a cell, a run of text or a chart element. Default values (Default,
	/// null, -1) take the setting from the owner's defaults.
	/// </summary>
	public interface IWorkbookFont
	{
		/// <summary>Whether the text is bold.</summary>
		ExcelDefaultableBoolean Bold { get; set; }

		/// <summary>The color of the text.</summary>
		WorkbookColorInfo ColorInfo { get; set; }

		/// <summary>The height of the text in twips (1/20 point); -1 for the default.</summary>
		int Height { get; set; }

		/// <summary>Whether the text is italic.</summary>
		ExcelDefaultableBoolean Italic { get; set; }

		/// <summary>The name of the font family.</summary>
		string Name { get; set; }

		/// <summary>Whether the text is struck out.</summary>
		ExcelDefaultableBoolean Strikeout { get; set; }

		/// <summary>Superscript or subscript.</summary>
		FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle { get; set; }

		/// <summary>The underline of the text.</summary>
		FontUnderlineStyle UnderlineStyle { get; set; }

		/// <summary>Copies every setting of the other font.</summary>
		void SetFontFormatting(IWorkbookFont source);
	}
}
