/*
 * Tests the workbook model through its public calls only. Each test builds a workbook in memory,
 * often saves it to a MemoryStream and loads it back through SaveAndLoad or a direct Save/Load. It
 * then checks values, displayed text, formulas and recalculated results. CreateWorkbook builds one
 * shared set of content for the .xlsx round trip and the password test. Other tests insert or
 * remove rows and columns and check that cells, formulas, names and filter sort conditions move
 * with them. Still others check how shared formats behave and which invalid arguments throw.
 */
using System;
using System.IO;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Sorting;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	/// <summary>
	/// The workbook model through its public calls: cell values, formats, formulas, rows and
	/// columns, merged regions and names, kept through .xlsx and .xls files and through .xlsx
	/// encryption.
	/// </summary>
	public class WorkbookModelTests
	{
		/// <summary>
		/// Saves in the workbook's own format and rewinds before loading, so a round trip needs no
		/// file on disk.
		/// </summary>
		private static Workbook SaveAndLoad(Workbook workbook)
		{
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			stream.Position = 0;
			return Workbook.Load(stream);
		}

		[Theory]
		[InlineData(1234.5, "#,##0.00", "1,234.50")]
		[InlineData(0.25, "0.00%", "25.00%")]
		[InlineData(-3.0, "0;(0)", "(3)")]
		[InlineData(0.0, "0;(0);\"zero\"", "zero")]
		[InlineData(1.5, "# ?/?", "1 1/2")]
		[InlineData(12345.678, "0.00E+00", "1.23E+04")]
		[InlineData(43101.75, "yyyy-mm-dd hh:mm", "2018-01-01 18:00")]
		[InlineData(1.005, "0.00", "1.01")]
		[InlineData(45356.0, "mmmm d, yyyy", "March 5, 2024")]
		[InlineData(1.5, "[h]:mm", "36:00")]
		public void CellTextFollowsNumberFormat(double value, string format, string expected)
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			WorksheetCell cell = sheet.Rows[0].Cells[0];
			cell.Value = value;
			cell.CellFormat.FormatString = format;

			Assert.Equal(expected, cell.GetText(TextFormatMode.IgnoreCellWidth));
		}

		[Fact]
		public void DatesWithDotsAndNumbersUnderTextFormatShowTheirValue()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			WorksheetCell date = sheet.GetCell("A1");
			// A serial day plus a fraction of 86400 seconds; the .00 part of the format shows the
			// quarter second as hundredths.
			date.Value = 43591 + (13 * 3600 + 14 * 60 + 15.25) / 86400;
			date.CellFormat.FormatString = "dd.mm.yyyy hh:mm:ss.00";
			WorksheetCell number = sheet.GetCell("A2");
			number.Value = 1234.5678;
			// The text format "@" shows the number's plain digits with no rounding or grouping.
			number.CellFormat.FormatString = "@";
			sheet.GetCell("B1").ApplyFormula("=TEXT(A1,\"dd.mm.yyyy hh:mm:ss.00\")");
			sheet.GetCell("B2").ApplyFormula("=TEXT(A2,\"@\")");

			Assert.Equal("06.05.2019 13:14:15.25", date.GetText(TextFormatMode.IgnoreCellWidth));
			Assert.Equal("1234.5678", number.GetText(TextFormatMode.IgnoreCellWidth));
			Assert.Equal("06.05.2019 13:14:15.25", sheet.GetCell("B1").Value);
			Assert.Equal("1234.5678", sheet.GetCell("B2").Value);
		}

		/// <summary>
		/// Builds the shared content: typed values, a formula, an array-constant formula, a bold
		/// formatted number, a row height, a column width, a merged region and a workbook-scoped
		/// name.
		/// </summary>
		private static Workbook CreateWorkbook(WorkbookFormat format)
		{
			Workbook workbook = new Workbook(format);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			sheet.Rows[0].SetCellValue(0, "Name");
			sheet.Rows[1].SetCellValue(0, 42.5);
			sheet.Rows[2].SetCellValue(0, true);
			sheet.Rows[3].Cells[0].ApplyFormula("=A2*2+1");
			sheet.Rows[7].Cells[0].ApplyFormula("=INDEX({1,2;3,4},1,2)");
			WorksheetCell formatted = sheet.Rows[0].Cells[1];
			formatted.Value = 3.14159;
			formatted.CellFormat.FormatString = "0.00";
			formatted.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
			sheet.Rows[1].Height = 600;
			sheet.Columns[0].SetWidth(20, WorksheetColumnWidthUnit.Character);
			// The merged region covers rows 5 to 6 and columns A to C.
			sheet.MergedCellsRegions.Add(4, 0, 5, 2);
			workbook.NamedReferences.Add("Total", "=Data!$A$2");
			return workbook;
		}

		[Fact]
		public void ValuesFormatsAndFormulasSurviveXlsx()
		{
			Worksheet sheet = SaveAndLoad(CreateWorkbook(WorkbookFormat.Excel2007)).Worksheets["Data"];

			Assert.Equal("Name", sheet.Rows[0].GetCellValue(0));
			Assert.Equal(42.5, sheet.Rows[1].GetCellValue(0));
			Assert.Equal(true, sheet.Rows[2].GetCellValue(0));
			Assert.Equal("=A2*2+1", sheet.Rows[3].Cells[0].Formula.ToString());
			// 42.5 * 2 + 1 = 86, recalculated after loading.
			Assert.Equal(86.0, sheet.Rows[3].GetCellValue(0));
			Assert.Equal("=INDEX({1,2;3,4},1,2)", sheet.Rows[7].Cells[0].Formula.ToString());
			// Row 1, column 2 of the constant array is 2.
			Assert.Equal(2.0, sheet.Rows[7].GetCellValue(0));
			WorksheetCell formatted = sheet.Rows[0].Cells[1];
			Assert.Equal("0.00", formatted.CellFormat.FormatString);
			Assert.Equal(ExcelDefaultableBoolean.True, formatted.CellFormat.Font.Bold);
			Assert.Equal("3.14", formatted.GetText(TextFormatMode.IgnoreCellWidth));
			Assert.Equal(600, sheet.Rows[1].Height);
			// A width set in characters is stored in 1/256 of a character, so 20 characters read
			// back as 5120.
			Assert.Equal(20 * 256, sheet.Columns[0].Width);
			Assert.Single(sheet.MergedCellsRegions);
			Assert.Equal("Total", sheet.Workbook.NamedReferences[0].Name);
		}

		[Fact]
		public void FormulasOfABareReferenceOrANameFollowTheirCells()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("S");
			workbook.Worksheets.Add("O");
			workbook.NamedReferences.Add("Cell", "=S!$A$1");
			// Three kinds of reference: a bare cell on the same sheet, a cell on another sheet,
			// and a name.
			sheet.GetCell("C1").ApplyFormula("=A1");
			sheet.GetCell("C2").ApplyFormula("=O!A1");
			sheet.GetCell("C3").ApplyFormula("=Cell*2");

			// In the new workbook and in the one loaded from it, each value is read after each change.
			foreach (Workbook book in new[] { workbook, SaveAndLoad(workbook) })
			{
				// Two different values make sure each result follows its source and is not left
				// from a first calculation.
				foreach (double value in new[] { 3.0, 13.0 })
				{
					book.Worksheets["S"].GetCell("A1").Value = value;
					book.Worksheets["O"].GetCell("A1").Value = value;
					Worksheet s = book.Worksheets["S"];
					Assert.Equal(new object[] { value, value, value * 2 }, new[] { s.GetCell("C1").Value, s.GetCell("C2").Value, s.GetCell("C3").Value });
				}
			}
		}

		[Fact]
		public void ArrayExpressionsAndRangeResultsCalculate()
		{
			// data/array-formula.xlsx (written by openpyxl, no stored results): A1:A4 = 6, 11, 2, 9,
			// B1:B4 = p, q, p, p and the array formula {=A1:A4*2} over C1:C4.
			Workbook workbook = Workbook.Load(new MemoryStream(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "array-formula.xlsx"))));
			Worksheet sheet = workbook.Worksheets[0];
			workbook.NamedReferences.Add("Vals", "=S!$A$1:$A$4");
			// The rows where B is "p" are rows 1, 3 and 4, so 6 + 2 + 9 = 17.
			sheet.GetCell("D1").ApplyFormula("=SUMPRODUCT((B1:B4=\"p\")*A1:A4)");
			// OFFSET(A1,2,0) is A3, which is 2; its text must also read "2".
			sheet.GetCell("D2").ApplyFormula("=OFFSET(A1,2,0)");
			sheet.GetCell("D3").ApplyFormula("=A1:A4*2");
			sheet.GetCell("E3").ApplyFormula("=Vals*2");

			// The array formula over C1:C4 doubles 6, 11, 2 and 9 into 12, 22, 4 and 18.
			Assert.Equal(new object[] { 12.0, 22.0, 4.0, 18.0 }, new[] { sheet.GetCell("C1").Value, sheet.GetCell("C2").Value, sheet.GetCell("C3").Value, sheet.GetCell("C4").Value });
			Assert.Equal(17.0, sheet.GetCell("D1").Value);
			Assert.Equal(2.0, sheet.GetCell("D2").Value);
			Assert.Equal("2", sheet.GetCell("D2").GetText(TextFormatMode.IgnoreCellWidth));
			Assert.Equal(4.0, sheet.GetCell("D3").Value); // the cell of A1:A4 in row 3
			Assert.Equal(4.0, sheet.GetCell("E3").Value);
		}

		[Theory]
		[InlineData(WorkbookFormat.Excel2007)]
		[InlineData(WorkbookFormat.Excel97To2003)]
		public void AddInAndUnknownFunctionsSurviveXlsxAndXls(WorkbookFormat format)
		{
			// IFERROR, SUMIFS and EOMONTH are add-in functions in .xls: their name goes before their
			// arguments, with the future function prefix for those that Excel 2007 added itself.
			Workbook workbook = new Workbook(format);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			sheet.Rows[0].SetCellValue(0, 1.0);
			sheet.Rows[1].SetCellValue(0, 2.0);
			sheet.Rows[0].SetCellValue(1, "a");
			sheet.Rows[1].SetCellValue(1, "b");
			sheet.Rows[0].Cells[2].ApplyFormula("=IFERROR(1/0,-7)");
			sheet.Rows[1].Cells[2].ApplyFormula("=SUMIFS(A1:A2,B1:B2,\"b\")");
			sheet.Rows[2].Cells[2].ApplyFormula("=MYUDF(1,2)");
			sheet.Rows[3].Cells[2].ApplyFormula("=EOMONTH(45306,1)");

			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			if (format == WorkbookFormat.Excel97To2003)
			{
				// Looks for each name's UTF-16LE bytes anywhere in the saved file, without parsing
				// records.
				Func<string, bool> named = name => stream.ToArray().AsSpan().IndexOf(System.Text.Encoding.Unicode.GetBytes(name)) >= 0;
				Assert.True(named("_xlfn.IFERROR") && named("_xlfn.SUMIFS") && named("EOMONTH"));
				// EOMONTH is written without the prefix, which the IFERROR and SUMIFS names have.
				Assert.False(named("_xlfn.EOMONTH"));
			}
			stream.Position = 0;
			Worksheet loaded = Workbook.Load(stream).Worksheets["Data"];

			Assert.Equal("=IFERROR(1/0,-7)", loaded.Rows[0].Cells[2].Formula.ToString());
			Assert.Equal(-7.0, loaded.Rows[0].GetCellValue(2));
			Assert.Equal("=SUMIFS(A1:A2,B1:B2,\"b\")", loaded.Rows[1].Cells[2].Formula.ToString());
			Assert.Equal(2.0, loaded.Rows[1].GetCellValue(2));
			Assert.Equal("=MYUDF(1,2)", loaded.Rows[2].Cells[2].Formula.ToString());
			// An unknown function evaluates to the wrong-name error, but its formula text still
			// survives the round trip.
			Assert.Same(ErrorValue.WrongFunctionName, loaded.Rows[2].GetCellValue(2));
			Assert.Equal("=EOMONTH(45306,1)", loaded.Rows[3].Cells[2].Formula.ToString());
		}

		[Fact]
		public void PasswordProtectedXlsxOpensOnlyWithItsPassword()
		{
			Workbook workbook = CreateWorkbook(WorkbookFormat.Excel2007);
			// Setting an open password makes Save encrypt the .xlsx.
			workbook.SetOpenPassword("secret");
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);

			stream.Position = 0;
			Workbook opened = Workbook.Load(stream, new WorkbookLoadOptions("secret"));
			Assert.Equal(42.5, opened.Worksheets["Data"].Rows[1].GetCellValue(0));

			stream.Position = 0;
			// The stream is rewound before each load; a wrong password ends in
			// InvalidPasswordException, not in garbled content.
			Assert.Throws<InvalidPasswordException>(() => Workbook.Load(stream, new WorkbookLoadOptions("wrong")));
		}

		[Fact]
		public void InsertedAndRemovedRowsMoveTheCellsBelow()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			sheet.Rows[0].SetCellValue(0, "a");
			sheet.Rows[1].SetCellValue(0, "b");

			// Two rows inserted at index 1 move "b" from row 1 to row 3 and leave rows 1 and 2
			// empty.
			sheet.Rows.Insert(1, 2);
			Assert.Equal("b", sheet.Rows[3].GetCellValue(0));
			Assert.Null(sheet.Rows[1].GetCellValue(0));

			// Removing row 0 moves "b" up from row 3 to row 2.
			sheet.Rows.Remove(0);
			Assert.Equal("b", sheet.Rows[2].GetCellValue(0));
		}

		[Fact]
		public void FormulasCalculateAfterColumnsAndRowsAreInserted()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("S");
			double[] values = { 6, 11, 2, 9 };
			for (int i = 0; i < values.Length; i++)
				sheet.Rows[i].Cells[0].Value = values[i];
			sheet.Rows[0].Cells[2].ApplyFormula("=SUM(A1:A4)");
			sheet.Rows[0].Cells[3].ApplyFormula("=C1*2");

			// Inserting column B moves C1 to D1 and D1 to E1, and their references follow. SUM
			// gives 6+11+2+9 = 28 and E1 gives 56; after A1 = 106, the sum is 128 and E1 is 256.
			sheet.Columns.Insert(1, 1);
			Assert.Equal(28.0, sheet.Rows[0].Cells[3].Value);
			Assert.Equal(56.0, sheet.Rows[0].Cells[4].Value);
			sheet.Rows[0].Cells[0].Value = 106.0;
			Assert.Equal(256.0, sheet.Rows[0].Cells[4].Value);

			workbook.NamedReferences.Add("Vals", "=S!$A$1:$A$4");
			sheet.Rows[0].Cells[3].ApplyFormula("=SUM(Vals)");
			// The rows go in inside the name's range, so the range grows around them and the sum
			// stays 128.
			sheet.Rows.Insert(1, 2);
			Assert.Equal(128.0, sheet.Rows[0].Cells[3].Value);
		}

		[Fact]
		public void FormatsAreSharedAndCopiedOnChange()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			WorksheetCell a = sheet.Rows[0].Cells[0];
			WorksheetCell b = sheet.Rows[0].Cells[1];
			// Both cells are given the same bold format, so if one format object were shared,
			// changing b's italic would also reach a.
			a.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
			b.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;

			b.CellFormat.Font.Italic = ExcelDefaultableBoolean.True;

			Assert.Equal(ExcelDefaultableBoolean.Default, a.CellFormat.Font.Italic);
			Assert.Equal(ExcelDefaultableBoolean.True, b.CellFormat.Font.Bold);
		}

		[Fact]
		public void InvalidArgumentsAreRejected()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");

			// Sheet names are compared without regard to case.
			Assert.Throws<ArgumentException>(() => workbook.Worksheets.Add("sheet1"));
			// The row count itself is one past the last valid index.
			Assert.Throws<ArgumentOutOfRangeException>(() => sheet.Rows[Workbook.GetMaxRowCount(WorkbookFormat.Excel2007)]);
			// A region of one cell cannot be merged.
			Assert.Throws<InvalidOperationException>(() => sheet.MergedCellsRegions.Add(0, 0, 0, 0));
			// A value of a type the cell does not support is rejected.
			Assert.Throws<NotSupportedException>(() => sheet.Rows[0].SetCellValue(0, new object()));
		}

		[Fact]
		public void FilterSortConditionsFollowInsertedAndDeletedColumns()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			// Sort condition keys are relative to the region's first column, so 1 and 2 are
			// columns F and G of E1:J5.
			sheet.FilterSettings.SetRegion("E1:J5");
			var conditions = sheet.FilterSettings.SortSettings.SortConditions;
			conditions.Add(new RelativeIndex(1), new OrderedSortCondition(SortDirection.Ascending));
			conditions.Add(new RelativeIndex(2), new OrderedSortCondition(SortDirection.Descending));

			// A column inserted at F moves both conditions right by one.
			sheet.Columns.Insert(5, 1);
			Assert.Equal(new[] { "2 Ascending", "3 Descending" }, conditions.Select(c => c.Key.Index + " " + c.Value.SortDirection));

			// Deleting C:E takes the region's first column, so the region starts at C and the
			// conditions move left by one.
			sheet.Columns.Remove(2, 3);
			Assert.Equal("C1:H5", sheet.FilterSettings.Region.ToString(CellReferenceMode.A1, false, true, true));
			Assert.Equal(new[] { "1 Ascending", "2 Descending" }, conditions.Select(c => c.Key.Index + " " + c.Value.SortDirection));
		}
	}
}
