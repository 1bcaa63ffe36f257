/*
 * Round-trip tests for .xlsx: each test builds a workbook in memory, or loads one from the data
 * folder written by another program, then saves it, loads it back and checks that a feature came
 * through. SaveAndLoad is the plain round trip. SaveWithPartEdited and SavedPartText open the
 * saved package as a zip, so a test can rewrite one XML part the way another writer would, or
 * inspect the XML the library wrote. CreateSheet builds the shared "Data" sheet that most tests
 * start from. Each test makes its own workbook, so no state is shared between tests.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.PredefinedShapes;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.Excel.Sparklines;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	/// <summary>
	/// Charts, shapes, conditional formats, tables, sparklines and data validation written to
	/// .xlsx and read back.
	/// </summary>
	public class XlsxJobTests
	{
		/// <summary>
		/// Round trip through memory. Any feature that Save drops, or that Load reads differently,
		/// shows up as a difference in the returned workbook.
		/// </summary>
		private static Workbook SaveAndLoad(Workbook workbook)
		{
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			// Save leaves the stream at its end. Without this rewind, Load would start reading at
			// the end of the stream.
			stream.Position = 0;
			return Workbook.Load(stream);
		}

		/// <summary>
		/// Saves the workbook, passes the text of one part of the package through edit, as another
		/// writer would have written that part, and loads the package back.
		/// </summary>
		internal static Workbook SaveWithPartEdited(Workbook workbook, string partName, Func<string, string> edit)
		{
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			// leaveOpen is true so that disposing the archive, which writes the updated zip
			// directory, still leaves the MemoryStream open to be rewound and loaded.
			using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
			{
				// GetEntry returns null for a name that is not in the package, so a wrong partName
				// fails at entry.Open below.
				ZipArchiveEntry entry = zip.GetEntry(partName);
				string xml;
				using (StreamReader reader = new StreamReader(entry.Open()))
					xml = reader.ReadToEnd();
				// The old entry is deleted before a new one with the same name is created, so the
				// package keeps only one entry for the part. Its content is the edited text.
				entry.Delete();
				using (StreamWriter writer = new StreamWriter(zip.CreateEntry(partName).Open()))
					writer.Write(edit(xml));
			}
			// The archive's writes leave the stream positioned past the data, so it is rewound
			// before loading.
			stream.Position = 0;
			return Workbook.Load(stream);
		}

		/// <summary>
		/// Saves the workbook and returns the text of one part of the package.
		/// </summary>
		internal static string SavedPartText(Workbook workbook, string partName)
		{
			// No rewind is needed here: a zip reader on a seekable stream finds the central
			// directory at the end of the stream itself.
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			using (ZipArchive zip = new ZipArchive(stream))
			using (StreamReader reader = new StreamReader(zip.GetEntry(partName).Open()))
				return reader.ReadToEnd();
		}

		/// <summary>
		/// Builds A1 "Item", B1 "Amount", A2:A5 b, d, a, c and B2:B5 20, 5, 30, 12. The amounts add
		/// up to 67 and are deliberately out of order, so a sort or filter visibly moves or hides
		/// rows.
		/// </summary>
		private static Worksheet CreateSheet(out Workbook workbook)
		{
			workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Data");
			sheet.Rows[0].SetCellValue(0, "Item");
			sheet.Rows[0].SetCellValue(1, "Amount");
			string[] items = { "b", "d", "a", "c" };
			double[] amounts = { 20, 5, 30, 12 };
			// Row i + 1 because row 0 holds the headers.
			for (int i = 0; i < items.Length; i++)
			{
				sheet.Rows[i + 1].SetCellValue(0, items[i]);
				sheet.Rows[i + 1].SetCellValue(1, amounts[i]);
			}
			return sheet;
		}

		/// <summary>
		/// Returns the bytes of the one media file in the package with the given extension. Single
		/// throws if there is no such file, or more than one.
		/// </summary>
		private static byte[] ReadPart(Stream package, string extension)
		{
			package.Position = 0;
			// leaveOpen is true so that the caller can keep using the stream afterwards; the
			// original file is read here after it has already been loaded.
			using (ZipArchive zip = new ZipArchive(package, ZipArchiveMode.Read, true))
			using (Stream part = zip.Entries.Single(e => e.FullName.StartsWith("xl/media/") && e.FullName.EndsWith(extension)).Open())
			{
				MemoryStream bytes = new MemoryStream();
				part.CopyTo(bytes);
				return bytes.ToArray();
			}
		}

		[Fact]
		public void ChartShapeAndImageSurviveXlsx()
		{
			// data/image.xlsx was written by another .xlsx writer (LibreOffice) with a PNG image
			// anchored from A2 to C5.
			MemoryStream original = new MemoryStream(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "image.xlsx")));
			Workbook workbook = Workbook.Load(original);
			Worksheet sheet = workbook.Worksheets[0];
			// With A10 blank, the first row of A10:B13 names the series and the first column holds
			// the categories. That leaves values 10, 20, 30 in B11:B13 and categories "a", "b",
			// "c" in A11:A13, which are checked after loading.
			sheet.Rows[9].SetCellValue(1, "Amount"); // A10 is blank: row 10 names the series, column A holds the categories
			for (int i = 0; i < 3; i++)
			{
				sheet.Rows[i + 10].SetCellValue(0, "abc".Substring(i, 1));
				sheet.Rows[i + 10].SetCellValue(1, 10.0 * (i + 1));
			}
			WorksheetChart chart = sheet.Shapes.AddChart(ChartType.ColumnClustered, sheet.GetCell("D2"), new PointF(0, 0), sheet.GetCell("J15"), new PointF(100, 100));
			chart.SetSourceData("Sheet1!A10:B13", false, CellReferenceMode.A1);
			chart.SeriesCollection[0].Fill = new ChartSolidFill(new WorkbookColorInfo(Color.FromArgb(255, 0, 128, 0)));
			chart.SeriesCollection[0].Name = new SeriesName("Total"); // a literal name: <c:tx><c:v>
			chart.SeriesCollection[0].DataLabels.ShowCategoryName = ExcelDefaultableBoolean.True;
			chart.SeriesCollection[0].DataLabels.LabelPosition = DataLabelPosition.InsideEnd;
			chart.SeriesCollection[0].ShowDataLabels = true;
			chart.GapWidth = 80;
			// No fill is set on the ellipse. After loading it is expected to have a solid Accent1
			// theme fill.
			WorksheetShape shape = WorksheetShape.CreatePredefinedShape(PredefinedShapeType.Ellipse);
			shape.TopLeftCornerCell = sheet.GetCell("B8");
			shape.BottomRightCornerCell = sheet.GetCell("C10");
			sheet.Shapes.Add(shape);

			MemoryStream saved = new MemoryStream();
			workbook.Save(saved);
			// The PNG bytes must be identical before and after saving, which shows the loaded
			// image is written back unchanged.
			Assert.Equal(ReadPart(original, ".png"), ReadPart(saved, ".png"));
			saved.Position = 0;
			Worksheet loaded = Workbook.Load(saved).Worksheets[0];

			Assert.Equal("picture", loaded.GetCell("A1").Value); // a loaded string is saved again
			// Three shapes are expected, in the order they came: the loaded image, the added chart
			// and the added ellipse.
			Assert.Equal(3, loaded.Shapes.Count);
			WorksheetImage image = Assert.IsType<WorksheetImage>(loaded.Shapes[0]);
			Assert.Equal("A2", image.TopLeftCornerCell.ToString(CellReferenceMode.A1, false));
			Assert.Equal("C5", image.BottomRightCornerCell.ToString(CellReferenceMode.A1, false));
			WorksheetChart loadedChart = Assert.IsType<WorksheetChart>(loaded.Shapes[1]);
			Assert.Equal(ChartType.ColumnClustered, loadedChart.ChartType);
			Assert.Equal("D2", loadedChart.TopLeftCornerCell.ToString(CellReferenceMode.A1, false));
			Series series = Assert.Single(loadedChart.SeriesCollection);
			Assert.Equal("Total", series.Name.ToString());
			Assert.Equal(ExcelDefaultableBoolean.True, series.DataLabels.ShowCategoryName);
			// Only ShowCategoryName was set on the labels. The loaded labels are also expected to
			// show values once ShowDataLabels is on.
			Assert.Equal(ExcelDefaultableBoolean.True, series.DataLabels.ShowValue);
			Assert.Equal(DataLabelPosition.InsideEnd, series.DataLabels.LabelPosition);
			Assert.Equal(80, loadedChart.GapWidth);
			Assert.Equal(new object[] { 10.0, 20.0, 30.0 }, series.Values.GetValues());
			Assert.Equal(new object[] { "a", "b", "c" }, series.XValues.GetValues());
			// The colours are compared by ToArgb because Color equality also compares how a colour
			// was made, such as a named colour against one built from ARGB values.
			Assert.Equal(Color.FromArgb(255, 0, 128, 0).ToArgb(), Assert.IsType<ChartSolidFill>(series.Fill).Color.Color.Value.ToArgb());
			WorksheetShape loadedShape = loaded.Shapes[2];
			Assert.IsType<EllipseShape>(loadedShape);
			Assert.Equal(WorkbookThemeColorType.Accent1, Assert.IsType<ShapeFillSolid>(loadedShape.Fill).ColorInfo.ThemeColorType);
			Assert.Equal("B8", loadedShape.TopLeftCornerCell.ToString(CellReferenceMode.A1, false));
			Assert.Equal("C10", loadedShape.BottomRightCornerCell.ToString(CellReferenceMode.A1, false));
		}

		[Fact]
		public void ShapeOfAnotherWritersXlsxLoads()
		{
			// data/shape.xlsx was written by LibreOffice: a rectangle from B2 whose style has a font
			// reference without a colour (<a:fontRef idx="minor"/>).
			Worksheet sheet = Workbook.Load(new MemoryStream(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "shape.xlsx")))).Worksheets[0];

			// Assert.Single also checks that the font reference without a colour did not stop the
			// whole shape from loading.
			WorksheetShape shape = Assert.Single(sheet.Shapes);
			Assert.IsType<RectangleShape>(shape);
			Assert.Equal("B2", shape.TopLeftCornerCell.ToString(CellReferenceMode.A1, false));
		}

		[Fact]
		public void ShapeTextSurvivesXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			// The cast is needed because CreatePredefinedShape returns the base shape type. A
			// rectangle is a shape that carries text.
			WorksheetShapeWithText shape = (WorksheetShapeWithText)WorksheetShape.CreatePredefinedShape(PredefinedShapeType.Rectangle);
			shape.TopLeftCornerCell = sheet.GetCell("B2");
			shape.BottomRightCornerCell = sheet.GetCell("E6");
			shape.Text = new FormattedText("Hello shape");
			sheet.Shapes.Add(shape);

			WorksheetShapeWithText loaded = Assert.IsType<RectangleShape>(Assert.Single(SaveAndLoad(workbook).Worksheets[0].Shapes));

			Assert.Equal("Hello shape", loaded.Text.ToString());
		}

		[Fact]
		public void LightenedThemeFillOfAShapeKeepsItsColourThroughXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			WorksheetShape shape = WorksheetShape.CreatePredefinedShape(PredefinedShapeType.Rectangle);
			shape.TopLeftCornerCell = sheet.GetCell("B2");
			shape.BottomRightCornerCell = sheet.GetCell("E6");
			// Accent1 lightened by 0.4. Only the resolved colour is compared below, not how the
			// colour info is stored.
			WorkbookColorInfo lighter = new WorkbookColorInfo(WorkbookThemeColorType.Accent1, 0.4);
			shape.Fill = new ShapeFillSolid(lighter);
			sheet.Shapes.Add(shape);

			Workbook loaded = SaveAndLoad(workbook);

			WorkbookColorInfo loadedColor = Assert.IsType<ShapeFillSolid>(Assert.Single(loaded.Worksheets[0].Shapes).Fill).ColorInfo;
			// Each colour is resolved against its own workbook's theme, so the test checks what is
			// displayed, whatever form the reloaded colour info takes.
			Assert.Equal(lighter.GetResolvedColor(workbook).ToArgb(), loadedColor.GetResolvedColor(loaded).ToArgb());
		}

		[Fact]
		public void ConditionalFormatsSurviveXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			OperatorConditionalFormat between = sheet.ConditionalFormats.AddOperatorCondition("B2:B5", FormatConditionOperator.Between);
			between.SetOperand1(10.0);
			between.SetOperand2(25.0);
			between.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
			// StopIfTrue is set on the formula rule so that its loaded copy can be told apart from
			// the default.
			sheet.ConditionalFormats.AddFormulaCondition("A2:A5", "=$B2>15").StopIfTrue = true;
			sheet.ConditionalFormats.AddColorScaleCondition("B2:B5", ColorScaleType.ThreeColor);

			Worksheet loaded = SaveAndLoad(workbook).Worksheets[0];

			// A condition added comes first (priority 1); the priorities are kept.
			Assert.Equal(3, loaded.ConditionalFormats.Count);
			ColorScaleConditionalFormat scale = Assert.IsType<ColorScaleConditionalFormat>(loaded.ConditionalFormats[0]);
			Assert.Equal(ColorScaleType.ThreeColor, scale.ColorScaleType);
			OperatorConditionalFormat op = Assert.IsType<OperatorConditionalFormat>(loaded.ConditionalFormats[2]);
			Assert.Equal(FormatConditionOperator.Between, op.Operator);
			// The numeric operands come back as formulas, so they print with a leading equals
			// sign.
			Assert.Equal("=10", op.Operand1.ToString());
			Assert.Equal("=25", op.Operand2.ToString());
			Assert.Equal("B2:B5", op.Regions.Single().ToString(CellReferenceMode.A1, false, true, true));
			Assert.Equal(ExcelDefaultableBoolean.True, op.CellFormat.Font.Bold);
			FormulaConditionalFormat formula = Assert.IsType<FormulaConditionalFormat>(loaded.ConditionalFormats[1]);
			Assert.Equal("=$B2>15", formula.Formula.ToString());
			Assert.True(formula.StopIfTrue);
			Assert.Equal("A2:A5", formula.Regions.Single().ToString(CellReferenceMode.A1, false, true, true));
		}

		[Fact]
		public void ConditionalFormatsEvaluatePerCell()
		{
			// A1:A10 = 1 ... 10 on a sheet per rule; the rows whose cell the rules format.
			Func<Action<Worksheet>, Worksheet> sheetWith = addRules =>
			{
				Worksheet sheet = new Workbook(WorkbookFormat.Excel2007).Worksheets.Add("Data");
				for (int i = 0; i < 10; i++)
					sheet.Rows[i].SetCellValue(0, i + 1.0);
				addRules(sheet);
				return sheet;
			};
			// For column A, returns the 1-based row numbers of the cells that some rule formats.
			// For example, { 6, 7 } means A6 and A7.
			Func<Worksheet, int[]> matching = sheet => Enumerable.Range(0, 10).Where(r => sheet.GetCellConditionalFormat(r, 0).HasConditionFormatting).Select(r => r + 1).ToArray();

			// The relative reference of a formula rule moves with each cell.
			Assert.Equal(new[] { 6, 7, 8, 9, 10 }, matching(sheetWith(s => s.ConditionalFormats.AddFormulaCondition("A1:A10", "=A1>5"))));
			// The top 20 % of 10 cells is 2 cells, the values 9 and 10.
			Assert.Equal(new[] { 9, 10 }, matching(sheetWith(s => s.ConditionalFormats.AddRankCondition("A1:A10", FormatConditionTopBottom.Top, 20).IsPercent = true)));

			// A colour scale fills the cell with its blended colour: A4 is a third of the way from red to blue.
			Worksheet scaled = sheetWith(s =>
			{
				ColorScaleConditionalFormat scale = s.ConditionalFormats.AddColorScaleCondition("A1:A10", ColorScaleType.TwoColor);
				scale.MinimumThreshold.FormatColor = new WorkbookColorInfo(Color.Red);
				scale.MaximumThreshold.FormatColor = new WorkbookColorInfo(Color.Blue);
			});
			// A4 holds 4 in the range 1 to 10, so it lies (4 - 1) / (10 - 1) = 1/3 of the way
			// along. Blending red 255,0,0 towards blue 0,0,255 gives 255 * 2/3 = 170 red and 255 *
			// 1/3 = 85 blue.
			CellFillPattern fill = Assert.IsType<CellFillPattern>(scaled.GetCellConditionalFormat(3, 0).CellFormat.Fill);
			Assert.Equal(Color.FromArgb(255, 170, 0, 85).ToArgb(), fill.BackgroundColorInfo.Color.Value.ToArgb());

			// Rules that don't conflict all apply: A7 is bold from the first rule and italic from the second.
			Worksheet twoRules = sheetWith(s =>
			{
				s.ConditionalFormats.AddFormulaCondition("A1:A10", "=TRUE").CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
				OperatorConditionalFormat greater = s.ConditionalFormats.AddOperatorCondition("A1:A10", FormatConditionOperator.Greater);
				greater.SetOperand1(5.0);
				greater.CellFormat.Font.Italic = ExcelDefaultableBoolean.True;
			});
			// Row index 6 is A7, which holds 7: it is true for "=TRUE" and greater than 5.
			IWorksheetCellFormat both = twoRules.GetCellConditionalFormat(6, 0).CellFormat;
			Assert.Equal(ExcelDefaultableBoolean.True, both.Font.Bold);
			Assert.Equal(ExcelDefaultableBoolean.True, both.Font.Italic);

			// A changed cell drops the average the rule had computed: with A1 = 100 the average is 15.4.
			Worksheet averaged = sheetWith(s => s.ConditionalFormats.AddAverageCondition("A1:A10", FormatConditionAboveBelow.AboveAverage));
			// The average of 1 to 10 is 5.5, so 6 to 10 lie above it.
			Assert.Equal(new[] { 6, 7, 8, 9, 10 }, matching(averaged));
			// The sum becomes 100 + 2 + ... + 10 = 154, so the average is 15.4 and only A1 is
			// above it.
			averaged.Rows[0].SetCellValue(0, 100.0);
			Assert.Equal(new[] { 1 }, matching(averaged));

			// So does a changed setting: one standard deviation (about 3) above 5.5, then two.
			AverageConditionalFormat deviations = null;
			// sheetWith runs the lambda at once, so deviations is assigned before it is used on
			// the next line.
			Worksheet deviated = sheetWith(s => deviations = s.ConditionalFormats.AddAverageCondition("A1:A10", FormatConditionAboveBelow.AboveAverage));
			// Setting the deviation count while the rule is still AboveAverage leaves the result
			// at 6 to 10. Only AboveStandardDeviation uses it.
			deviations.NumericStandardDeviation = 1;
			Assert.Equal(new[] { 6, 7, 8, 9, 10 }, matching(deviated));
			deviations.AboveBelow = FormatConditionAboveBelow.AboveStandardDeviation;
			// 5.5 plus about 3 is about 8.5, so only 9 and 10 lie above it.
			Assert.Equal(new[] { 9, 10 }, matching(deviated));
			// 5.5 plus about 6 is about 11.5, which no cell reaches.
			deviations.NumericStandardDeviation = 2;
			Assert.Empty(matching(deviated));

			// And a rank rule's: the top 50 % instead of the top 20 %.
			RankConditionalFormat top = null;
			Worksheet ranked = sheetWith(s => (top = s.ConditionalFormats.AddRankCondition("A1:A10", FormatConditionTopBottom.Top, 20)).IsPercent = true);
			Assert.Equal(new[] { 9, 10 }, matching(ranked));
			// 50 % of 10 cells is 5 cells, 6 to 10.
			top.Rank = 50;
			Assert.Equal(new[] { 6, 7, 8, 9, 10 }, matching(ranked));
		}

		[Fact]
		public void TableFilteredAndSortedSurvivesXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			WorksheetTable table = sheet.Tables.Add("A1:B5", true);
			table.SortSettings.SortConditions.Add(table.Columns["Amount"], new OrderedSortCondition(SortDirection.Descending));

			// Adding the sort condition reorders the rows at once. Sorted by amount descending
			// (30, 20, 12, 5), the items read a, b, c, d.
			Assert.Equal(new object[] { "a", "b", "c", "d" }, Enumerable.Range(1, 4).Select(r => sheet.Rows[r].GetCellValue(0)).ToArray());

			// A column filter comes only from a file: "Amount greater than 10" is put into the
			// saved table part as another writer would write it.
			Workbook edited = SaveWithPartEdited(workbook, "xl/tables/table1.xml", xml => xml.Replace("<autoFilter ref=\"A1:B5\" />", "<autoFilter ref=\"A1:B5\"><filterColumn colId=\"1\"><customFilters><customFilter operator=\"greaterThan\" val=\"10\" /></customFilters></filterColumn></autoFilter>"));
			// The edited package is saved and loaded once more, so the filter also passes through
			// the library's own writer.
			WorksheetTable loaded = SaveAndLoad(edited).Worksheets[0].Tables.Single();

			Assert.Equal("A1:B5", loaded.WholeTableRegion.ToString(CellReferenceMode.A1, false, true, true));
			var condition = Assert.Single(loaded.SortSettings.SortConditions);
			Assert.Equal("Amount", condition.Key.Name);
			Assert.Equal(SortDirection.Descending, condition.Value.SortDirection);
			Assert.IsType<CustomFilter>(loaded.Columns["Amount"].Filter);
			loaded.ReapplyFilters();
			// After the filter (amount > 10) is reapplied, only the row with amount 5 (row 5) is
			// hidden.
			Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(r => loaded.Worksheet.Rows[r].Hidden).ToArray());
		}

		[Fact]
		public void TableReferencesCalculateAndFollowInsertedRows()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			sheet.Tables.Add("A1:B5", true);
			// 20 + 5 + 30 + 12 = 67.
			sheet.GetCell("D1").ApplyFormula("=SUM(Table1[Amount])");
			Assert.Equal(67.0, sheet.GetCell("D1").Value);

			// data/table-formula.xlsx is written by openpyxl: Table1 over A1:B4 (Item, Amount:
			// 10, 20, 30) and D1 =SUM(Table1[Amount]).
			sheet = Workbook.Load(new MemoryStream(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "table-formula.xlsx")))).Worksheets[0];
			WorksheetTable table = sheet.Tables.Single();
			Assert.Equal(60.0, sheet.GetCell("D1").Value);

			// Inserting at index 2 (row 3) falls inside the table A1:B4, so the table grows to
			// A1:B5.
			sheet.Rows.Insert(2);
			sheet.GetCell("B3").Value = 5.0;
			Assert.Equal("A1:B5", table.WholeTableRegion.ToString(CellReferenceMode.A1, false, true, true));
			// The new B3 adds 5 to the loaded sum of 60.
			Assert.Equal(65.0, sheet.GetCell("D1").Value);

			// With the totals row shown, the table's next row (row 6) becomes the totals row,
			// which is why B6 is read below.
			table.IsTotalsRowVisible = true;
			table.Columns["Amount"].TotalFormula = Formula.Parse("=SUBTOTAL(109,[Amount])", CellReferenceMode.A1);
			Assert.Equal(65.0, sheet.GetCell("B6").Value);
			// The column reference that was parsed without a table name is written back with the
			// table name, Table1, after the round trip.
			Assert.Equal("=SUBTOTAL(109,Table1[Amount])", SaveAndLoad(sheet.Workbook).Worksheets[0].GetCell("B6").Formula.ToString());
		}

		[Fact]
		public void LoadedTableFormulasAndFormulasOverALaterNameFollowTheirCells()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			sheet.Tables.Add("A1:C5", true);
			// [@Amount] takes the Amount value from the same row as the formula.
			sheet.GetCell("C2").ApplyFormula("=[@Amount]*2");
			sheet.GetCell("D1").ApplyFormula("=SUM(Table1[Amount])");
			sheet = SaveAndLoad(workbook).Worksheets[0];
			workbook = sheet.Workbook;
			sheet.GetCell("B2").Value = 15.0;
			// C2 doubles the new 15. The sum is 15 + 5 + 30 + 12 = 62, which shows both loaded
			// table formulas recalculate.
			Assert.Equal(30.0, sheet.GetCell("C2").Value);
			Assert.Equal(62.0, sheet.GetCell("D1").Value);

			// The formula refers to a name that does not exist yet. Once the name is added and the
			// workbook recalculated, it is expected to follow B3.
			sheet.GetCell("E1").ApplyFormula("=Later+1");
			workbook.NamedReferences.Add("Later", "=Data!$B$3");
			workbook.Recalculate();
			sheet.GetCell("B3").Value = 7.0;
			// B3 = 7 gives 7 + 1 = 8.
			Assert.Equal(8.0, sheet.GetCell("E1").Value);

			// One iteration is one evaluation.
			workbook.IterativeCalculationsEnabled = true;
			workbook.MaxRecursionIterations = 1;
			// The formula refers to itself. From an empty F1, one evaluation gives 0 + 1 = 1.
			sheet.GetCell("F1").ApplyFormula("=F1+1");
			Assert.Equal(1.0, sheet.GetCell("F1").Value);
		}

		[Fact]
		public void SparklinesSurviveXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			// Each sparkline in C2:C3 takes one row of A2:B3, so C3 is matched to A3:B3.
			sheet.SparklineGroups.Add(SparklineType.Column, "C2:C3", "Data!A2:B3", group =>
			{
				group.Markers = true;
				group.ColorSeries = new WorkbookColorInfo(Color.FromArgb(255, 0, 128, 0));
			}, CellReferenceMode.A1);

			SparklineGroup loaded = Assert.Single(SaveAndLoad(workbook).Worksheets[0].SparklineGroups);

			Assert.Equal(SparklineType.Column, loaded.Type);
			Assert.True(loaded.Markers);
			Assert.Equal(Color.FromArgb(255, 0, 128, 0).ToArgb(), loaded.ColorSeries.Color.Value.ToArgb());
			Assert.Equal(2, loaded.Sparklines.Count);
			Assert.Equal("C3", loaded.Sparklines[1].Location.ToString(CellReferenceMode.A1, false, true, true));
			Assert.Equal("A3:B3", loaded.Sparklines[1].DataRegion.ToString(CellReferenceMode.A1, false, true, true));
		}

		[Fact]
		public void FormulaErrorIsAnErrorValueAndSurvivesXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			sheet.GetCell("C1").ApplyFormula("=B2/0");
			// Assert.Same expects the shared error instance, not just an equal value.
			Assert.Same(ErrorValue.DivisionByZero, sheet.GetCell("C1").Value);

			WorksheetCell loaded = SaveAndLoad(workbook).Worksheets[0].GetCell("C1");

			Assert.Same(ErrorValue.DivisionByZero, loaded.Value);
			Assert.Equal("#DIV/0!", loaded.GetText(TextFormatMode.IgnoreCellWidth));
		}

		[Fact]
		public void FormulasWithoutStoredResultsAreCalculated()
		{
			// data/no-values.xlsx is written as openpyxl writes formulas: an empty <v/> (no stored
			// result) and calcPr fullCalcOnLoad; A1 = 2, A2 = 3.
			byte[] file = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "no-values.xlsx"));
			Worksheet sheet = Workbook.Load(new MemoryStream(file)).Worksheets[0];
			// These values exist only because the formulas were calculated on load; the file
			// stores no results.
			Assert.Equal(6.0, sheet.GetCell("B1").Value);
			Assert.Equal(7.0, sheet.GetCell("B2").Value);
			Assert.Equal("big", sheet.GetCell("B3").Value);

			// Without fullCalcOnLoad the empty results are kept, until Recalculate calculates every formula.
			MemoryStream withoutFullCalc = new MemoryStream();
			withoutFullCalc.Write(file, 0, file.Length);
			using (ZipArchive zip = new ZipArchive(withoutFullCalc, ZipArchiveMode.Update, true))
			{
				ZipArchiveEntry entry = zip.GetEntry("xl/workbook.xml");
				using (Stream part = entry.Open())
				{
					string xml = new StreamReader(part).ReadToEnd();
					// The entry is truncated before writing. The new text is shorter than the old,
					// and without this the end of the old XML would stay in the part.
					part.SetLength(0);
					using (StreamWriter writer = new StreamWriter(part))
						writer.Write(xml.Replace(" fullCalcOnLoad=\"1\"", ""));
				}
			}
			withoutFullCalc.Position = 0;
			Workbook workbook = Workbook.Load(withoutFullCalc);
			// Without fullCalcOnLoad, the result is only expected after this explicit Recalculate.
			workbook.Recalculate();
			Assert.Equal(7.0, workbook.Worksheets[0].GetCell("B2").Value);
		}

		[Fact]
		public void UndefinedNamesChartsheetsGroupsAndOtherWritersCellsSurviveXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			// foo is defined nowhere. After loading, the formula text is kept and the value is
			// expected to be the WrongFunctionName error.
			sheet.GetCell("C1").ApplyFormula("=foo");
			sheet.ConditionalFormats.AddFormulaCondition("A2:A5", "=foo>1");
			workbook.Sheets.Add("CS", SheetType.Chartsheet);
			WorksheetShapeGroup group = new WorksheetShapeGroup(); // no anchor of its own
			foreach (string[] corners in new[] { new[] { "B7", "C8" }, new[] { "D9", "E11" } })
			{
				WorksheetShape shape = WorksheetShape.CreatePredefinedShape(PredefinedShapeType.Rectangle);
				shape.TopLeftCornerCell = sheet.GetCell(corners[0]);
				shape.BottomRightCornerCell = sheet.GetCell(corners[1]);
				group.Shapes.Add(shape);
			}
			sheet.Shapes.Add(group);

			Workbook loaded = SaveAndLoad(workbook);

			Worksheet loadedSheet = loaded.Worksheets[0];
			Assert.Equal("=foo", loadedSheet.GetCell("C1").Formula.ToString());
			Assert.Same(ErrorValue.WrongFunctionName, loadedSheet.GetCell("C1").Value);
			Assert.Equal("=foo>1", Assert.IsType<FormulaConditionalFormat>(Assert.Single(loadedSheet.ConditionalFormats)).Formula.ToString());
			Assert.IsType<Chartsheet>(loaded.Sheets["CS"]);
			WorksheetShapeGroup loadedGroup = Assert.IsType<WorksheetShapeGroup>(Assert.Single(loadedSheet.Shapes));
			Assert.Equal(2, loadedGroup.Shapes.Count);
			// The group has no anchor of its own, so its loaded anchor is the box around its
			// shapes: B7 (the first shape's top left) to E11 (the second shape's bottom right).
			Assert.Equal("B7", loadedGroup.TopLeftCornerCell.ToString(CellReferenceMode.A1, false));
			Assert.Equal("E11", loadedGroup.BottomRightCornerCell.ToString(CellReferenceMode.A1, false));

			// data/other-writer-cells.xlsx was written by openpyxl (no stored results, no zoom of
			// the page views), then edited: B1 holds the shared formula A1*2 for B1:B3 (A1:A3 =
			// 1, 2, 3), D1 an inline rich string ("Bold" bold, " plain"), and C1 links to
			// #Other!A1 through a relationship.
			Workbook other = Workbook.Load(new MemoryStream(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", "other-writer-cells.xlsx"))));
			Worksheet otherSheet = other.Worksheets[0];
			// The shared formula is shifted for each row: A1*2, A2*2 and A3*2 give 2, 4 and 6.
			Assert.Equal(new object[] { 2.0, 4.0, 6.0 }, Enumerable.Range(0, 3).Select(r => otherSheet.Rows[r].GetCellValue(1)).ToArray());
			FormattedString rich = Assert.IsType<FormattedString>(otherSheet.GetCell("D1").Value);
			Assert.Equal("Bold plain", rich.ToString());
			// Characters 0 to 3 are "Bold".
			Assert.Equal(ExcelDefaultableBoolean.True, rich.GetFont(0, 4).Bold);

			// Saving twice checks that the library's own output reloads as well as the other
			// writer's file does.
			Worksheet resaved = SaveAndLoad(SaveAndLoad(other)).Worksheets[0];
			WorksheetHyperlink link = Assert.Single(resaved.Hyperlinks);
			Assert.Equal("A1", link.TargetCell.ToString(CellReferenceMode.A1, false));
			Assert.Equal("Other", link.TargetCell.Worksheet.Name);
			// The file had no zoom for these views, so these are the values expected after the
			// round trips.
			Assert.Equal(60, resaved.DisplayOptions.MagnificationInPageBreakView);
			Assert.Equal(100, resaved.DisplayOptions.MagnificationInPageLayoutView);
		}

		[Fact]
		public void DataValidationRulesSurviveXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			OneConstraintDataValidationRule rule = new OneConstraintDataValidationRule(OneConstraintDataValidationOperator.GreaterThan, DataValidationCriteria.WholeNumber);
			rule.ErrorStyle = DataValidationErrorStyle.Warning;
			rule.ErrorMessageTitle = "Too small";
			sheet.DataValidationRules.Add(rule, sheet.GetRegion("B2:B5"));
			sheet.DataValidationRules.Add(new ListDataValidationRule(), sheet.GetRegion("A2:A5"));

			Worksheet loaded = SaveAndLoad(workbook).Worksheets[0];

			Assert.Equal(2, loaded.DataValidationRules.Count);
			// B4 lies inside B2:B5, so FindRule returns the whole-number rule.
			OneConstraintDataValidationRule loadedRule = Assert.IsType<OneConstraintDataValidationRule>(loaded.DataValidationRules.FindRule(loaded.GetCell("B4")));
			Assert.Equal(OneConstraintDataValidationOperator.GreaterThan, loadedRule.ValidationOperator);
			Assert.Equal(DataValidationCriteria.WholeNumber, loadedRule.ValidationCriteria);
			Assert.Equal(DataValidationErrorStyle.Warning, loadedRule.ErrorStyle);
			Assert.Equal("Too small", loadedRule.ErrorMessageTitle);
			Assert.IsType<ListDataValidationRule>(loaded.DataValidationRules.FindRule(loaded.GetCell("A5")));
			// C2 is outside both regions, so no rule is found.
			Assert.Null(loaded.DataValidationRules.FindRule(loaded.GetCell("C2")));
		}

		[Fact]
		public void ParetoLineAndAxisTitleFollowTheirChart()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);

			// Removing the column series of a Pareto chart leaves its line without an owner.
			WorksheetChart pareto = sheet.Shapes.AddChart(ChartType.Pareto, sheet.GetCell("D2"), new PointF(0, 0), sheet.GetCell("J15"), new PointF(100, 100));
			Series columns = pareto.SeriesCollection.Add();
			columns.ChartType = ChartType.ColumnClustered;
			Series line = pareto.SeriesCollection.Add();
			line.ChartType = ChartType.Pareto;
			line.OwningSeries = columns;
			// Removing the owning series clears the line's OwningSeries, rather than leaving it
			// pointing at a removed series.
			pareto.SeriesCollection.Remove(columns);
			Assert.Null(Assert.Single(pareto.SeriesCollection).OwningSeries);

			// An axis title that refers to a cell follows it down when a row is inserted above.
			WorksheetChart chart = sheet.Shapes.AddChart(ChartType.ColumnClustered, sheet.GetCell("D20"), new PointF(0, 0), sheet.GetCell("J30"), new PointF(100, 100));
			chart.SetSourceData("Data!A1:B5", false, CellReferenceMode.A1);
			Axis axis = chart.AxisCollection[AxisType.Value];
			axis.AxisTitle = new ChartTitle();
			axis.AxisTitle.SetFormula("=Data!B1");
			// Inserting at index 0 moves B1 down to B2, and the title's reference moves with it.
			sheet.Rows.Insert(0);
			Assert.Equal("=Data!B2", axis.AxisTitle.Formula.ToString());
		}

		[Fact]
		public void ChartExChartIsSavedInItsOwnAnchor()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			WorksheetChart chart = sheet.Shapes.AddChart(ChartType.Waterfall, sheet.GetCell("D2"), new PointF(0, 0), sheet.GetCell("J15"), new PointF(100, 100));
			Series series = chart.SeriesCollection.Add();
			series.ChartType = ChartType.Waterfall;
			series.Values = new SeriesValues(sheet, "Data!B2:B5");
			WorksheetShape shape = WorksheetShape.CreatePredefinedShape(PredefinedShapeType.Rectangle);
			shape.TopLeftCornerCell = sheet.GetCell("B20");
			shape.BottomRightCornerCell = sheet.GetCell("E24");
			sheet.Shapes.Add(shape);

			XDocument drawing = XDocument.Parse(SavedPartText(workbook, "xl/drawings/drawing1.xml"));

			// Each anchor ends with its own client data, after the chart's alternate content.
			XNamespace xdr = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
			// Two anchors are expected: one for the waterfall chart and one for the rectangle.
			XElement[] anchors = drawing.Root.Elements(xdr + "twoCellAnchor").ToArray();
			Assert.Equal(2, anchors.Length);
			// The clientData element must be each anchor's last child.
			Assert.All(anchors, a => Assert.Equal(xdr + "clientData", a.Elements().Last().Name));
		}

		[Fact]
		public void ChartFillGivenAsHslColorLoads()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			WorksheetChart chart = sheet.Shapes.AddChart(ChartType.ColumnClustered, sheet.GetCell("D2"), new PointF(0, 0), sheet.GetCell("J15"), new PointF(100, 100));
			chart.SetSourceData("Data!A1:B5", false, CellReferenceMode.A1);
			chart.SeriesCollection[0].Fill = new ChartSolidFill(new WorkbookColorInfo(Color.FromArgb(255, 0, 128, 0)));

			// Another writer gives the series fill as an HSL colour: hue 120 degrees, saturation 100%, luminance 50%.
			Workbook loaded = SaveWithPartEdited(workbook, "xl/charts/chart1.xml", xml => xml.Replace("<a:srgbClr val=\"008000\" />", "<a:hslClr hue=\"7200000\" sat=\"100000\" lum=\"50000\" />"));

			Series series = Assert.IsType<WorksheetChart>(Assert.Single(loaded.Worksheets[0].Shapes)).SeriesCollection[0];
			Assert.Equal(Color.FromArgb(255, 0, 255, 0).ToArgb(), Assert.IsType<ChartSolidFill>(series.Fill).Color.Color.Value.ToArgb());
		}

		[Fact]
		public void NegativeRotationsOf3DChartSurviveXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			WorksheetChart chart = sheet.Shapes.AddChart(ChartType.Column3DClustered, sheet.GetCell("D2"), new PointF(0, 0), sheet.GetCell("J15"), new PointF(100, 100));
			chart.SetSourceData("Data!A1:B5", false, CellReferenceMode.A1);
			chart.RotationX = -20;
			chart.RotationY = -30;

			WorksheetChart loaded = Assert.IsType<WorksheetChart>(Assert.Single(SaveAndLoad(workbook).Worksheets[0].Shapes));
			// Negative angles must load back as negative, not as positive angles.
			Assert.Equal(-20, loaded.RotationX);
			Assert.Equal(-30, loaded.RotationY);
		}

		[Fact]
		public void ChartTitleLinkedToACellIsSavedWithoutEqualsSign()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			WorksheetChart chart = sheet.Shapes.AddChart(ChartType.ColumnClustered, sheet.GetCell("D2"), new PointF(0, 0), sheet.GetCell("J15"), new PointF(100, 100));
			chart.SetSourceData("Data!A1:B5", false, CellReferenceMode.A1);
			chart.ChartTitle = new ChartTitle();
			chart.ChartTitle.SetFormula("=Data!B1");

			// The title's c:f is written like the series references, without a leading equals sign.
			XNamespace c = "http://schemas.openxmlformats.org/drawingml/2006/chart";
			XDocument xml = XDocument.Parse(SavedPartText(workbook, "xl/charts/chart1.xml"));
			Assert.Equal("Data!B1", xml.Descendants(c + "title").Single().Descendants(c + "f").Single().Value);
			WorksheetChart loaded = Assert.IsType<WorksheetChart>(Assert.Single(SaveAndLoad(workbook).Worksheets[0].Shapes));
			// When loaded, the title's reference is read back as a formula with the equals sign.
			Assert.Equal("=Data!B1", loaded.ChartTitle.Formula.ToString());
		}

		[Fact]
		public void CommentsKeepTheirAuthorsThroughXlsx()
		{
			Worksheet sheet = CreateSheet(out Workbook workbook);
			foreach (string[] note in new[] { new[] { "A2", "Bob" }, new[] { "A3", "Ann" } })
			{
				WorksheetCellComment comment = new WorksheetCellComment();
				comment.Author = note[1];
				comment.Text = new FormattedString("note by " + note[1]);
				sheet.GetCell(note[0]).Comment = comment;
			}

			Worksheet loaded = SaveAndLoad(workbook).Worksheets[0];

			// Each comment keeps its own author, not the author of another comment.
			Assert.Equal("Bob", loaded.GetCell("A2").Comment.Author);
			Assert.Equal("Ann", loaded.GetCell("A3").Comment.Author);
		}

		[Fact]
		public void CachedValueOfAnExternalWorkbookIsReadIntoItsRow()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			workbook.Worksheets.Add("S").GetCell("A1").ApplyFormula("='[Other.xlsx]Sheet1'!A1*2");
			// The saved external link has an empty row 1; Other.xlsx's A1 is given the value 5 there.
			Workbook loaded = SaveWithPartEdited(workbook, "xl/externalLinks/externalLink1.xml", xml => xml.Replace("<row r=\"1\" />", "<row r=\"1\"><cell r=\"A1\"><v>5</v></cell></row>"));
			loaded.Recalculate();

			// The cached 5 from the external workbook, times 2, gives 10.
			Assert.Equal(10.0, loaded.Worksheets[0].GetCell("A1").Value);
		}
	}
}
