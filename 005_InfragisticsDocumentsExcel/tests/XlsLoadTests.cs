using System;
using System.IO;
using Infragistics.Documents.Excel;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	/// <summary>
	/// Loading an .xls (BIFF8) workbook: data/values.xls was written by another BIFF8 writer
	/// (Perl Spreadsheet::WriteExcel) with shared strings, numbers, a bold "0.00" format, a
	/// formula with its cached result, two sheets, a defined name, an autofilter, a tab color,
	/// column widths and hyperlinks.
	/// </summary>
	public class XlsLoadTests
	{
		[Fact]
		public void XlsWorkbookLoadsValuesFormatsAndFormulas()
		{
			string path = Path.Combine(AppContext.BaseDirectory, "data", "values.xls");
			Workbook workbook;
			using (FileStream stream = File.OpenRead(path))
				workbook = Workbook.Load(stream);

			Assert.Equal(WorkbookFormat.Excel97To2003, workbook.CurrentFormat);
			Assert.Equal(2, workbook.Worksheets.Count);
			Worksheet sheet = workbook.Worksheets["Data"];

			Assert.Equal("Name", sheet.Rows[0].Cells[0].Value);
			Assert.Equal(42.5, sheet.Rows[0].Cells[1].Value);
			Assert.Equal("Other", sheet.Rows[1].Cells[0].Value);

			WorksheetCell formatted = sheet.Rows[1].Cells[1];
			Assert.Equal(7.0, formatted.Value);
			Assert.Equal("0.00", formatted.CellFormat.FormatString);
			Assert.Equal(ExcelDefaultableBoolean.True, formatted.CellFormat.Font.Bold);
			Assert.Equal("7.00", formatted.GetText(TextFormatMode.IgnoreCellWidth));

			WorksheetCell formulaCell = sheet.Rows[2].Cells[1];
			Assert.Equal("=B1*2", formulaCell.Formula.ToString());
			Assert.Equal(85.0, formulaCell.Value);

			Assert.Equal("A1:B3", sheet.FilterSettings.Region.ToString(CellReferenceMode.A1, false, true, true));
			sheet.FilterSettings.ReapplyFilters();
			Assert.True(sheet.Rows[1].Hidden); // B2 = 7 fails the loaded "greater than 10" filter
			Assert.False(sheet.Rows[2].Hidden);
			Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0), sheet.DisplayOptions.TabColorInfo.GetResolvedColor(workbook));

			Assert.Equal(5302, sheet.Columns[0].Width); // coldx of the file: 20 characters and padding, in 1/256 of a character
			Assert.True(sheet.Columns[2].Hidden);

			Assert.Equal("http://example.com/", sheet.Hyperlinks[0].Target);
			Assert.Equal("Second!A1", ((WorksheetCell)sheet.Hyperlinks[1].Target).ToString(CellReferenceMode.A1, true, true, true));

			Assert.Equal("Name", workbook.Worksheets["Second"].Rows[0].Cells[0].Value);
			Assert.Equal("MyRange", workbook.NamedReferences[0].Name);
		}

		[Fact]
		public void XlsFormulasWithIfAndChooseLoad()
		{
			// data/if-choose.xls was written by LibreOffice from A1 = 3, A2 = 5 and the formulas
			// below: their IF and CHOOSE carry the jump tokens (tAttrIf, tAttrChoose, tAttrSkip).
			Workbook workbook;
			using (FileStream stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "data", "if-choose.xls")))
				workbook = Workbook.Load(stream);

			Worksheet sheet = workbook.Worksheets[0];
			Assert.Equal("=IF(A1>2,\"big\",\"small\")", sheet.Rows[0].Cells[1].Formula.ToString());
			Assert.Equal("big", sheet.Rows[0].GetCellValue(1));
			Assert.Equal("=CHOOSE(2,A1,A2,10)", sheet.Rows[1].Cells[1].Formula.ToString());
			Assert.Equal(5.0, sheet.Rows[1].GetCellValue(1));
			Assert.Equal(10.0, sheet.Rows[2].GetCellValue(1));
			sheet.Rows[0].Cells[0].Value = 1.0;
			Assert.Equal("small", sheet.Rows[0].GetCellValue(1));
			Assert.Equal(8.0, sheet.Rows[2].GetCellValue(1));
		}
	}
}
