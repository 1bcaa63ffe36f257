/*
 * Tests .xls saving by building workbooks, saving them as .xls and loading them back. They compare
 * values, formats, formulas, sheet settings, styles and workbook calculation settings. Some tests
 * also check the saved bytes themselves: the hyperlink identifiers, the array-constant layout, and
 * the shared string table. For that table a walk follows the record bounds to check that no
 * string's header is split across records. Other tests load files from another writer, open
 * encrypted files only with their password, and check that features .xls lacks are saved in a form
 * it can hold.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	/// <summary>
	/// A workbook saved as .xls (BIFF8 records in an OLE compound file) and loaded back.
	/// </summary>
	public class XlsSaveTests
	{
		/// <summary>
		/// Saves in the workbook's current format, rewinds and loads from the same stream.
		/// </summary>
		private static Workbook SaveAndLoad(Workbook workbook)
		{
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			stream.Position = 0;
			return Workbook.Load(stream);
		}

		[Fact]
		public void ValuesFormatsAndFormulasSurviveXls()
		{
			// A second sheet gives a cross-sheet formula something to reference.
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			Worksheet data = workbook.Worksheets.Add("Data");
			Worksheet other = workbook.Worksheets.Add("Other");

			data.Rows[0].SetCellValue(0, 21.5);
			data.Rows[1].SetCellValue(0, "Name");
			data.Rows[2].SetCellValue(0, true);
			WorksheetCell date = data.Rows[3].Cells[0];
			date.Value = new DateTime(2024, 3, 5);
			date.CellFormat.FormatString = "yyyy-mm-dd";
			WorksheetCell bold = data.Rows[4].Cells[0];
			bold.Value = 7.0;
			bold.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
			// A solid red fill comes back as a pattern fill whose background color resolves to the
			// same red.
			bold.CellFormat.Fill = CellFill.CreateSolidFill(Color.FromArgb(255, 255, 0, 0));

			data.Rows[0].Cells[1].ApplyFormula("=A1*2");
			data.Rows[1].Cells[1].ApplyFormula("=SUM(A1,A5,3)");
			data.Rows[2].Cells[1].ApplyFormula("=A2&\"s\"");
			other.Rows[0].SetCellValue(0, 100.0);
			data.Rows[3].Cells[1].ApplyFormula("=Other!A1+1");

			Workbook loaded = SaveAndLoad(workbook);

			Assert.Equal(WorkbookFormat.Excel97To2003, loaded.CurrentFormat);
			Assert.Equal(2, loaded.Worksheets.Count);
			Worksheet sheet = loaded.Worksheets["Data"];
			Assert.Equal(21.5, sheet.Rows[0].GetCellValue(0));
			Assert.Equal("Name", sheet.Rows[1].GetCellValue(0));
			Assert.Equal(true, sheet.Rows[2].GetCellValue(0));
			// The date's serial number is shown through its own format, so the format string
			// survived too.
			Assert.Equal("2024-03-05", sheet.Rows[3].Cells[0].GetText(TextFormatMode.IgnoreCellWidth));
			Assert.Equal(ExcelDefaultableBoolean.True, sheet.Rows[4].Cells[0].CellFormat.Font.Bold);
			CellFillPattern fill = Assert.IsType<CellFillPattern>(sheet.Rows[4].Cells[0].CellFormat.Fill);
			Assert.Equal(Color.FromArgb(255, 255, 0, 0), fill.BackgroundColorInfo.GetResolvedColor(loaded));

			Assert.Equal("=A1*2", sheet.Rows[0].Cells[1].Formula.ToString());
			// 21.5 * 2 = 43; the SUM on the next rows gives 21.5 + 7 + 3 = 31.5.
			Assert.Equal(43.0, sheet.Rows[0].GetCellValue(1));
			Assert.Equal("=SUM(A1,A5,3)", sheet.Rows[1].Cells[1].Formula.ToString());
			Assert.Equal(31.5, sheet.Rows[1].GetCellValue(1));
			Assert.Equal("=A2&\"s\"", sheet.Rows[2].Cells[1].Formula.ToString());
			// The & operator joins "Name" and "s".
			Assert.Equal("Names", sheet.Rows[2].GetCellValue(1));
			Assert.Equal("=Other!A1+1", sheet.Rows[3].Cells[1].Formula.ToString());
			Assert.Equal(101.0, sheet.Rows[3].GetCellValue(1));
		}

		[Fact]
		public void SheetSettingsSurviveXls()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			sheet.Rows[0].SetCellValue(0, "Name");
			sheet.Rows[1].SetCellValue(0, "a");
			sheet.Hyperlinks.Add(new WorksheetHyperlink("B1", "http://example.com/", "Example", "Tip"));
			// The list rule covers A2:A5, and looking it up from A5, the region's last cell, shows
			// the whole range survived.
			sheet.DataValidationRules.Add(new ListDataValidationRule(), sheet.GetRegion("A2:A5"));
			sheet.DisplayOptions.PanesAreFrozen = true;
			sheet.DisplayOptions.FrozenPaneSettings.FrozenRows = 1;
			sheet.DisplayOptions.TabColorInfo = new WorkbookColorInfo(Color.FromArgb(255, 0, 0, 255));
			sheet.FilterSettings.SetRegion("A1:B5");
			sheet.PrintOptions.Orientation = Orientation.Landscape;
			// The sheet is protected with no password; the test only checks that protection is on
			// after loading.
			sheet.Protect(null);

			Worksheet loaded = SaveAndLoad(workbook).Worksheets["Data"];

			WorksheetHyperlink hyperlink = Assert.Single(loaded.Hyperlinks);
			Assert.Equal("http://example.com/", hyperlink.Target);
			Assert.Equal("Example", hyperlink.DisplayText);
			Assert.Equal("Tip", hyperlink.ToolTip);
			Assert.IsType<ListDataValidationRule>(loaded.DataValidationRules.FindRule(loaded.GetCell("A5")));
			Assert.True(loaded.DisplayOptions.PanesAreFrozen);
			Assert.Equal(1, loaded.DisplayOptions.FrozenPaneSettings.FrozenRows);
			Assert.Equal(Color.FromArgb(255, 0, 0, 255), loaded.DisplayOptions.TabColorInfo.GetResolvedColor(loaded.Workbook));
			Assert.Equal("A1:B5", loaded.FilterSettings.Region.ToString(CellReferenceMode.A1, false, true, true));
			Assert.True(loaded.IsProtected);
			Assert.Equal(Orientation.Landscape, loaded.PrintOptions.Orientation);
		}

		[Fact]
		public void StringsLinksColorsStylesColumnsAndPageSettingsSurviveXls()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			for (int i = 0; i < 500; i++)
				sheet.Rows[i].SetCellValue(0, "Str " + i);
			sheet.Hyperlinks.Add(new WorksheetHyperlink("B1", "other.xlsx", "Other"));
			Color green = Color.FromArgb(255, 10, 200, 30);
			// Palette entry 2 gets a custom green, and the font color must resolve to it after
			// loading.
			workbook.Palette[2] = green;
			WorksheetCell colored = sheet.Rows[0].Cells[2];
			colored.Value = "green";
			colored.CellFormat.Font.ColorInfo = new WorkbookColorInfo(green);
			WorksheetCell diagonal = sheet.Rows[1].Cells[2];
			diagonal.Value = "diagonal";
			diagonal.CellFormat.DiagonalBorders = DiagonalBorders.DiagonalUp;
			diagonal.CellFormat.DiagonalBorderStyle = CellBorderLineStyle.Thin;
			// A named style is made from a cell's format and then made bold; the cell that uses it
			// must keep the style's name.
			WorkbookStyle style = workbook.Styles.AddUserDefinedStyle(sheet.Rows[9].Cells[9].CellFormat, "Fancy");
			style.StyleFormat.Font.Bold = ExcelDefaultableBoolean.True;
			sheet.Rows[2].Cells[2].Value = "styled";
			sheet.Rows[2].Cells[2].CellFormat.Style = style;
			// A reference into another workbook must come back as the same formula text.
			sheet.Rows[3].Cells[2].ApplyFormula("='[Other.xlsx]Sheet1'!A1*2");
			sheet.Columns[4].Hidden = true;
			sheet.Columns[5].OutlineLevel = 1;
			sheet.DefaultRowHeight = 400;
			sheet.PrintOptions.Header = "&CHeader &P";
			sheet.PrintOptions.TopMargin = 1.0;
			WorksheetProtectedRange editable = new WorksheetProtectedRange("Editable");
			editable.Ranges.Add(sheet.GetRegion("G1:G5"));
			sheet.Protection.AllowedEditRanges.Add(editable);
			sheet.Protect(null);
			workbook.CalculationMode = CalculationMode.Manual;
			workbook.MaxRecursionIterations = 7;

			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			byte[] file = stream.ToArray();
			// The HLINK class id, and the file moniker of the relative file target.
			Assert.True(file.AsSpan().IndexOf(new Guid("79EAC9D0-BAF9-11CE-8C82-00AA004BA90B").ToByteArray()) >= 0);
			Assert.True(file.AsSpan().IndexOf(new Guid("00000303-0000-0000-C000-000000000046").ToByteArray()) >= 0);

			// The SST record (500 and a few unique strings) and its CONTINUE records: every string's count and
			// option byte are in one record; characters going on in the next record start it with an
			// option byte.
			int position = 0;
			// Moves byte by byte to a position that holds the record type 0xFC and a unique-string
			// count between 500 and 509, so that a chance match of the two type bytes is not taken
			// for the table. The data starts with a 4-byte total count and then a 4-byte unique
			// count.
			while (BitConverter.ToUInt16(file, position) != 0xFC || BitConverter.ToInt32(file, position + 8) / 10 != 50)
				position++;
			int strings = BitConverter.ToInt32(file, position + 8);
			// The record's end is its 4-byte header plus the length word after the type.
			int end = position + 4 + BitConverter.ToUInt16(file, position + 2);
			// Steps over the record header and the two counts to the first string.
			position += 12;
			for (int i = 0; i < strings; i++)
			{
				// A string that starts exactly at a record's end starts fresh in the next record,
				// with no extra option byte ahead of it.
				if (position == end)
				{
					position = end + 4;
					end = position + BitConverter.ToUInt16(file, end + 2);
				}
				// The 2-byte character count and the option byte must both lie in the same record
				// as the string's start.
				Assert.True(end - position >= 3, "string " + i + " starts " + (end - position) + " bytes before its record ends");
				int characters = BitConverter.ToUInt16(file, position);
				// Bit 0 of the option byte selects 2-byte characters; the walk takes each string
				// as its count, option byte and characters only.
				int characterSize = (file[position + 2] & 1) + 1;
				// The characters of one string may run across several records.
				for (position += 3; characters > 0; )
				{
					if (position == end)
					{
						Assert.Equal(0x3C, BitConverter.ToUInt16(file, end));
						position = end + 4;
						end = position + BitConverter.ToUInt16(file, end + 2);
						// A string that carries on in a new record starts it with a new option
						// byte, which can change the character width.
						characterSize = (file[position++] & 1) + 1;
					}
					// Takes as many whole characters as fit: for example, 10 two-byte characters
					// with 7 bytes left take 3 here and 7 in the next record.
					int count = Math.Min(characters, (end - position) / characterSize);
					position += count * characterSize;
					characters -= count;
				}
			}

			stream.Position = 0;
			Workbook loaded = Workbook.Load(stream);
			Worksheet data = loaded.Worksheets["Data"];
			Assert.Equal("Str 499", data.Rows[499].GetCellValue(0));
			Assert.Equal("other.xlsx", Assert.Single(data.Hyperlinks).Target);
			// The custom palette entry is kept as well as the font color that uses it.
			Assert.Equal(green, loaded.Palette[2]);
			Assert.Equal(green, data.Rows[0].Cells[2].CellFormat.Font.ColorInfo.GetResolvedColor(loaded));
			Assert.Equal(DiagonalBorders.DiagonalUp, data.Rows[1].Cells[2].CellFormat.DiagonalBorders);
			Assert.Equal(CellBorderLineStyle.Thin, data.Rows[1].Cells[2].CellFormat.DiagonalBorderStyle);
			Assert.Equal("Fancy", data.Rows[2].Cells[2].CellFormat.Style.Name);
			Assert.Equal("='[Other.xlsx]Sheet1'!A1*2", data.Rows[3].Cells[2].Formula.ToString());
			Assert.True(data.Columns[4].Hidden);
			Assert.Equal(1, data.Columns[5].OutlineLevel);
			Assert.Equal(400, data.DefaultRowHeight);
			Assert.Equal("&CHeader &P", data.PrintOptions.Header);
			Assert.Equal(1.0, data.PrintOptions.TopMargin);
			// Exactly one allowed-edit range comes back, holding exactly the region G1:G5.
			Assert.Equal("G1:G5", Assert.Single(Assert.Single(data.Protection.AllowedEditRanges).Ranges).ToString(CellReferenceMode.A1, false, true, true));
			Assert.Equal(CalculationMode.Manual, loaded.CalculationMode);
			Assert.Equal(7, loaded.MaxRecursionIterations);
		}

		[Fact]
		public void TableReferencesAndItalicRulesSurviveXls()
		{
			// .xls has no table references: they are saved as the cells they stand for.
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			sheet.Rows[0].SetCellValue(0, "Item");
			sheet.Rows[0].SetCellValue(1, "Amount");
			sheet.Rows[1].SetCellValue(1, 10.0);
			sheet.Rows[2].SetCellValue(1, 20.0);
			sheet.Tables.Add("A1:B3", true);
			// D1 sums the table's Amount column (10 + 20 = 30), and D2 reads that column's header.
			sheet.GetCell("D1").ApplyFormula("=SUM(Table1[Amount])");
			sheet.GetCell("D2").ApplyFormula("=Table1[[#Headers],[Amount]]");
			workbook.Worksheets.Add("Other").GetCell("A1").ApplyFormula("=SUM(Table1[Amount])");
			OperatorConditionalFormat condition = sheet.ConditionalFormats.AddOperatorCondition("A1:A10", FormatConditionOperator.Greater);
			condition.SetOperand1(5.0);
			condition.CellFormat.Font.Italic = ExcelDefaultableBoolean.True;
			OperatorConditionalFormat boldRule = sheet.ConditionalFormats.AddOperatorCondition("C1:C10", FormatConditionOperator.Greater);
			boldRule.SetOperand1(5.0);
			boldRule.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
			// The format is switched to .xls only before saving, so the table references written
			// into the file become plain cell references.
			workbook.SetCurrentFormat(WorkbookFormat.Excel97To2003);

			Worksheet loaded = SaveAndLoad(workbook).Worksheets["Data"];

			Assert.Equal(30.0, loaded.GetCell("D1").Value);
			Assert.Equal("Amount", loaded.GetCell("D2").Value);
			// After B2 becomes 15, both sums read 15 + 20 = 35, so the saved references are live
			// ranges and not stored numbers.
			loaded.GetCell("B2").Value = 15.0;
			Assert.Equal(35.0, loaded.GetCell("D1").Value);
			Assert.Equal(35.0, loaded.Workbook.Worksheets["Other"].GetCell("A1").Value);
			// After loading, the italic rule is second, because the rule added later comes first.
			Assert.Equal(ExcelDefaultableBoolean.True, Assert.IsType<OperatorConditionalFormat>(loaded.ConditionalFormats[1]).CellFormat.Font.Italic);
			IWorkbookFont boldFont = Assert.IsType<OperatorConditionalFormat>(loaded.ConditionalFormats[0]).CellFormat.Font;
			Assert.Equal((ExcelDefaultableBoolean.True, ExcelDefaultableBoolean.False), (boldFont.Bold, boldFont.Italic)); // the newest rule comes first; its style is written beside the weight
		}

		[Fact]
		public void SharedFormulasOfAnXlsFileAreLoaded()
		{
			// data/shared-formulas.xls was written by LibreOffice from A1:A4 = 1..4, B1 = A1*2 and
			// B2:B4 = A1+A2 .. A3+A4: a SHRFMLA record after B2, whose relative references are
			// offsets, and tExp tokens pointing at B2 in B2:B4.
			Workbook workbook;
			using (FileStream stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "data", "shared-formulas.xls")))
				workbook = Workbook.Load(stream);

			Worksheet sheet = workbook.Worksheets[0];
			Assert.Equal(Precision.UseRealCellValues, workbook.Precision); // PRECISION 1: full precision
			Assert.Equal("=A1*2", sheet.Rows[0].Cells[1].Formula.ToString());
			// Each cell sharing the formula resolves the stored offsets from its own position.
			Assert.Equal("=A1+A2", sheet.Rows[1].Cells[1].Formula.ToString());
			Assert.Equal("=A3+A4", sheet.Rows[3].Cells[1].Formula.ToString());
			// 3 + 4 = 7; after A4 = 10 the shared formula gives 3 + 10 = 13.
			Assert.Equal(7.0, sheet.Rows[3].GetCellValue(1));
			sheet.Rows[3].Cells[0].Value = 10.0;
			Assert.Equal(13.0, sheet.Rows[3].GetCellValue(1));
		}

		[Fact]
		public void PasswordProtectedXlsOpensOnlyWithItsPassword()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			workbook.Worksheets.Add("Data").Rows[1].SetCellValue(0, "Hidden");
			// Here the password makes Save encrypt the .xls file.
			workbook.SetOpenPassword("secret");
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);

			stream.Position = 0;
			Workbook opened = Workbook.Load(stream, new WorkbookLoadOptions("secret"));
			Assert.Equal("Hidden", opened.Worksheets["Data"].Rows[1].GetCellValue(0));

			stream.Position = 0;
			Assert.Throws<InvalidPasswordException>(() => Workbook.Load(stream, new WorkbookLoadOptions("wrong")));
		}

		[Fact]
		public void ManualCalculationRecalculatesBeforeSavingXls()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			sheet.GetCell("A1").Value = 2.0;
			sheet.GetCell("B1").ApplyFormula("=A1*2");
			// In automatic mode the formula gives 2 * 2 = 4 right away.
			Assert.Equal(4.0, sheet.GetCell("B1").Value);
			workbook.CalculationMode = CalculationMode.Manual;
			// In manual mode this change leaves B1 at 4 in memory until something recalculates it.
			sheet.GetCell("A1").Value = 5.0;

			// RecalculateBeforeSave is on by default, so the saved value is current.
			Assert.Equal(10.0, SaveAndLoad(workbook).Worksheets["Data"].GetCell("B1").Value);
		}

		[Fact]
		public void ArrayConstantsSurviveXls()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			workbook.Worksheets.Add("Data").GetCell("A1").ApplyFormula("=INDEX({1,2,3;4,5,6},2,1)");
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);

			// The column count less one as a byte, the row count less one as a word, then the values row by row.
			byte[] layout = new byte[] { 2, 1, 0, 1 }.Concat(BitConverter.GetBytes(1.0)).Concat(new byte[] { 1 }).Concat(BitConverter.GetBytes(2.0)).ToArray();
			Assert.True(stream.ToArray().AsSpan().IndexOf(layout) >= 0);

			stream.Position = 0;
			Assert.Equal("=INDEX({1,2,3;4,5,6},2,1)", Workbook.Load(stream).Worksheets["Data"].GetCell("A1").Formula.ToString());
		}

		[Fact]
		public void TextWithALoneCarriageReturnSurvivesXls()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			sheet.GetCell("A1").Value = "a\rb";

			// The file gets a line feed for the carriage return; the workbook keeps its own text.
			Assert.Equal("a\nb", SaveAndLoad(workbook).Worksheets["Data"].GetCell("A1").Value);
			// Saving does not touch the value held in memory.
			Assert.Equal("a\rb", sheet.GetCell("A1").Value);
		}

		[Fact]
		public void ShapeWithoutTextSurvivesXls()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			// The rectangle is built with no text; it is placed by corner cells and must reload at
			// B2.
			WorksheetShape shape = WorksheetShape.CreatePredefinedShape(PredefinedShapeType.Rectangle);
			shape.TopLeftCornerCell = sheet.GetCell("B2");
			shape.BottomRightCornerCell = sheet.GetCell("D5");
			sheet.Shapes.Add(shape);

			Assert.Equal("B2", Assert.Single(SaveAndLoad(workbook).Worksheets["Data"].Shapes).TopLeftCornerCell.ToString(CellReferenceMode.A1, false));
		}

		[Fact]
		public void StyleMadeFromARegionFormatLeavesOtherCellsAloneInXls()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			WorksheetRegion region = sheet.GetRegion("A1:B2");
			region.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
			// The style is made from the region's format after bolding it.
			workbook.Styles.AddUserDefinedStyle(region.CellFormat, "Bold");
			sheet.GetCell("D4").Value = 1.0;

			Workbook loaded = SaveAndLoad(workbook);

			Assert.Equal(ExcelDefaultableBoolean.True, loaded.Styles["Bold"].StyleFormat.Font.Bold);
			// D4 lies outside the region and must not pick up the bold, either in the style or
			// through the region's format.
			Assert.NotEqual(ExcelDefaultableBoolean.True, loaded.Worksheets["Data"].GetCell("D4").CellFormat.Font.Bold);
		}
	}
}
