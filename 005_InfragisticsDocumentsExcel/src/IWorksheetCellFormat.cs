namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The format of a cell, row, column, region or style. Default values take the setting from
	/// the style, and from the workbook defaults after that.
	/// </summary>
	public interface IWorksheetCellFormat
	{
		HorizontalCellAlignment Alignment { get; set; }
		WorkbookColorInfo BottomBorderColorInfo { get; set; }
		CellBorderLineStyle BottomBorderStyle { get; set; }
		WorkbookColorInfo DiagonalBorderColorInfo { get; set; }
		DiagonalBorders DiagonalBorders { get; set; }
		CellBorderLineStyle DiagonalBorderStyle { get; set; }
		CellFill Fill { get; set; }
		IWorkbookFont Font { get; }
		WorksheetCellFormatOptions FormatOptions { get; set; }
		string FormatString { get; set; }
		ExcelDefaultableBoolean Hidden { get; set; }
		int Indent { get; set; }
		WorkbookColorInfo LeftBorderColorInfo { get; set; }
		CellBorderLineStyle LeftBorderStyle { get; set; }
		ExcelDefaultableBoolean Locked { get; set; }
		WorkbookColorInfo RightBorderColorInfo { get; set; }
		CellBorderLineStyle RightBorderStyle { get; set; }
		int Rotation { get; set; }
		ExcelDefaultableBoolean ShrinkToFit { get; set; }
		WorkbookStyle Style { get; set; }
		WorkbookColorInfo TopBorderColorInfo { get; set; }
		CellBorderLineStyle TopBorderStyle { get; set; }
		VerticalCellAlignment VerticalAlignment { get; set; }
		ExcelDefaultableBoolean WrapText { get; set; }

		/// <summary>Copies every setting of the other format.</summary>
		void SetFormatting(IWorksheetCellFormat source);
	}
}
