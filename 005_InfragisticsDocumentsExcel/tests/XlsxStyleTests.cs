/*
 * Each test here checks that workbook formatting survives saving as xlsx and loading again. Most
 * tests build a Workbook in Excel2007 format, set cell, style, conditional-format, chart or
 * drawing properties, pass it through SaveAndLoad and assert on the loaded copy. One test instead
 * loads a file that is copied next to the test assembly. The chart tests share AddChart, while the
 * theme and drawing tests hand a text edit of one package part to XlsxJobTests.SaveWithPartEdited
 * and check the workbook it returns.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.PredefinedShapes;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	/// <summary>
	/// Cell, style and differential formats written to the .xlsx styles part and read back.
	/// </summary>
	public class XlsxStyleTests
	{
		private static Workbook SaveAndLoad(Workbook workbook)
		{
			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			// Save leaves the stream positioned after the written data, so without this rewind
			// Load would start reading at the end.
			stream.Position = 0;
			return Workbook.Load(stream);
		}

		[Fact]
		public void CellFormatsSurviveXlsxSaveAndLoad()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			WorksheetCell cell = sheet.GetCell("B2");
			cell.Value = 0.25;
			IWorksheetCellFormat format = cell.CellFormat;
			// Every color here has alpha 255, so the ToArgb comparisons after loading match
			// exactly.
			format.Fill = CellFill.CreateSolidFill(Color.FromArgb(255, 255, 200, 0));
			format.Font.Bold = ExcelDefaultableBoolean.True;
			// A theme color with a tint has no fixed RGB value, so the checks on the loaded copy
			// are against the theme slot and the tint instead.
			format.Font.ColorInfo = new WorkbookColorInfo(WorkbookThemeColorType.Accent1, 0.4);
			format.BottomBorderStyle = CellBorderLineStyle.Thin;
			format.BottomBorderColorInfo = new WorkbookColorInfo(Color.FromArgb(255, 255, 0, 0));
			format.Alignment = HorizontalCellAlignment.Center;
			format.WrapText = ExcelDefaultableBoolean.True;
			format.FormatString = "0.00%";

			IWorksheetCellFormat loaded = SaveAndLoad(workbook).Worksheets[0].GetCell("B2").CellFormat;

			CellFillPattern fill = Assert.IsType<CellFillPattern>(loaded.Fill);
			Assert.Equal(FillPatternStyle.Solid, fill.PatternStyle);
			// Colors are compared through ToArgb because Color equality also compares names, and a
			// loaded color is not a named one.
			Assert.Equal(Color.FromArgb(255, 255, 200, 0).ToArgb(), fill.BackgroundColorInfo.Color.Value.ToArgb());
			Assert.Equal(ExcelDefaultableBoolean.True, loaded.Font.Bold);
			Assert.Equal(WorkbookThemeColorType.Accent1, loaded.Font.ColorInfo.ThemeColorType);
			// The tint is a double, so it is compared to 6 decimal places rather than exactly.
			Assert.Equal(0.4, loaded.Font.ColorInfo.Tint.Value, 6);
			Assert.Equal(CellBorderLineStyle.Thin, loaded.BottomBorderStyle);
			Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), loaded.BottomBorderColorInfo.Color.Value.ToArgb());
			Assert.Equal(HorizontalCellAlignment.Center, loaded.Alignment);
			Assert.Equal(ExcelDefaultableBoolean.True, loaded.WrapText);
			Assert.Equal("0.00%", loaded.FormatString);
		}

		[Fact]
		public void CellFormatsOfAnotherWritersXlsxLoad()
		{
			// data/formats.xlsx was written by openpyxl, whose cell xfs carry no apply attributes:
			// A1 bold, A2 a red solid fill, A3 a thin left border, A5 the date 2020-01-31 as yyyy-mm-dd.
			Worksheet sheet;
			// The file is looked up under AppContext.BaseDirectory, so data/formats.xlsx must be
			// copied to the test output folder.
			using (FileStream stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "data", "formats.xlsx")))
				sheet = Workbook.Load(stream).Worksheets[0];

			Assert.Equal(ExcelDefaultableBoolean.True, sheet.GetCell("A1").CellFormat.Font.Bold);
			CellFillPattern fill = Assert.IsType<CellFillPattern>(sheet.GetCell("A2").CellFormat.Fill);
			Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), fill.BackgroundColorInfo.Color.Value.ToArgb());
			Assert.Equal(CellBorderLineStyle.Thin, sheet.GetCell("A3").CellFormat.LeftBorderStyle);
			// IgnoreCellWidth keeps the expected text independent of how wide column A is.
			Assert.Equal("2020-01-31", sheet.GetCell("A5").GetText(TextFormatMode.IgnoreCellWidth));
		}

		[Fact]
		public void RichTextRunsStyleFontFromNormalAndFractionPadding()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			// A run made on a plain string through GetFont.
			FormattedString text = new FormattedString("Bold then plain");
			// GetFont(0, 4) covers "Bold", which splits the string into a bold run and the rest;
			// the loaded copy must therefore have exactly two runs.
			text.GetFont(0, 4).Bold = ExcelDefaultableBoolean.True;
			sheet.GetCell("A1").Value = text;
			// A style that leaves its font name and size unset takes those of the Normal style.
			workbook.Styles.NormalStyle.StyleFormat.Font.Name = "Arial";
			workbook.Styles.NormalStyle.StyleFormat.Font.Height = 200;
			// The style starts from J10's format under the name "Mine"; only bold and a yellow
			// fill are set on it, so its name and height come from Normal.
			WorkbookStyle style = workbook.Styles.AddUserDefinedStyle(sheet.GetCell("J10").CellFormat, "Mine");
			style.StyleFormat.Font.Bold = ExcelDefaultableBoolean.True;
			style.StyleFormat.Fill = CellFill.CreateSolidFill(Color.FromArgb(255, 255, 255, 0));
			sheet.GetCell("B1").Value = 3.5;
			sheet.GetCell("B1").CellFormat.Style = style;
			// A '?' of a fraction pads with a space where it has no digit.
			sheet.GetCell("C1").ApplyFormula("=TEXT(2.5,\"# ??/??\")");
			// Trace: "# " gives "2 ", the numerator 1 under "??" gives " 1", then "/" follows, and
			// the denominator 2 under "??" gives "2 ", making "2  1/2 ". The formula is evaluated
			// when applied, so this is checked before saving.
			Assert.Equal("2  1/2 ", sheet.GetCell("C1").Value);

			Worksheet loaded = SaveAndLoad(workbook).Worksheets[0];

			FormattedString loadedText = Assert.IsType<FormattedString>(loaded.GetCell("A1").Value);
			Assert.Equal(2, System.Linq.Enumerable.Count(loadedText.GetFormattingRuns()));
			Assert.Equal(ExcelDefaultableBoolean.True, loadedText.GetFont(0, 4).Bold);
			// Starting at index 4 with length 11, this covers " then plain", the rest of the
			// 15-character string.
			Assert.NotEqual(ExcelDefaultableBoolean.True, loadedText.GetFont(4, 11).Bold);
			IWorkbookFont font = loaded.GetCell("B1").CellFormat.Style.StyleFormat.Font;
			Assert.Equal("Arial", font.Name);
			Assert.Equal(200, font.Height);
			Assert.Equal(ExcelDefaultableBoolean.True, font.Bold);
		}

		[Fact]
		public void GradientFillSurvivesXlsxSaveAndLoad()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			// The gradient runs at 90 degrees from white at offset 0 to blue at offset 1; only the
			// second stop is checked after loading.
			sheet.GetCell("A1").CellFormat.Fill = new CellFillLinearGradient(90,
				new CellFillGradientStop(new WorkbookColorInfo(Color.FromArgb(255, 255, 255, 255)), 0),
				new CellFillGradientStop(new WorkbookColorInfo(Color.FromArgb(255, 0, 0, 255)), 1));

			CellFill loaded = SaveAndLoad(workbook).Worksheets[0].GetCell("A1").CellFormat.Fill;

			CellFillLinearGradient gradient = Assert.IsType<CellFillLinearGradient>(loaded);
			Assert.Equal(90, gradient.Angle);
			Assert.Equal(2, gradient.Stops.Count);
			Assert.Equal(Color.FromArgb(255, 0, 0, 255).ToArgb(), gradient.Stops[1].ColorInfo.Color.Value.ToArgb());
			Assert.Equal(1, gradient.Stops[1].Offset);
		}

		[Fact]
		public void SolidFillOfADifferentialFormatStaysItsBackground()
		{
			// A differential format keeps a solid fill's color as the background, the reverse of a
			// cell format; the dxf is written without a pattern type and read back as solid.
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			// The rule applies to A1:A5 for values greater than 5.0, and its differential format
			// carries the solid yellow fill.
			OperatorConditionalFormat condition = sheet.ConditionalFormats.AddOperatorCondition("A1:A5", FormatConditionOperator.Greater);
			condition.SetOperand1(5.0);
			condition.CellFormat.Fill = CellFill.CreateSolidFill(Color.FromArgb(255, 255, 255, 0));

			ConditionBase loaded = SaveAndLoad(workbook).Worksheets[0].ConditionalFormats[0];

			// The loaded condition is cast to ConditionalFormatBase to reach its CellFormat.
			CellFillPattern fill = Assert.IsType<CellFillPattern>(((ConditionalFormatBase)loaded).CellFormat.Fill);
			Assert.Equal(FillPatternStyle.Solid, fill.PatternStyle);
			Assert.Equal(Color.FromArgb(255, 255, 255, 0).ToArgb(), fill.BackgroundColorInfo.Color.Value.ToArgb());
		}

		/// <summary>
		/// Adds a chart of the given type over Sheet1!A1:A2 (the values 1 and 2) to a new workbook.
		/// </summary>
		private static WorksheetChart AddChart(ChartType chartType)
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			sheet.GetCell("A1").Value = 1.0;
			sheet.GetCell("A2").Value = 2.0;
			// The chart is anchored from C1 to H10 with zero offsets inside both cells.
			WorksheetChart chart = sheet.Shapes.AddChart(chartType, sheet.GetCell("C1"), new PointF(0, 0), sheet.GetCell("H10"), new PointF(0, 0));
			chart.SetSourceData("Sheet1!A1:A2", false, CellReferenceMode.A1);
			return chart;
		}

		[Fact]
		public void AboveLabelPositionOfALineChartSurvivesXlsx()
		{
			WorksheetChart chart = AddChart(ChartType.Line);
			chart.SeriesCollection[0].ShowDataLabels = true;
			chart.SeriesCollection[0].DataLabels.LabelPosition = DataLabelPosition.Above;

			// AddChart returns only the chart, so the workbook is reached through
			// chart.Worksheet.Workbook.
			WorksheetChart loaded = Assert.IsType<WorksheetChart>(SaveAndLoad(chart.Worksheet.Workbook).Worksheets[0].Shapes[0]);

			Assert.Equal(DataLabelPosition.Above, loaded.SeriesCollection[0].DataLabels.LabelPosition);
		}

		[Fact]
		public void SystemColorFillOfAChartSeriesSurvivesXlsx()
		{
			WorksheetChart chart = AddChart(ChartType.ColumnClustered);
			chart.SeriesCollection[0].Fill = new ChartSolidFill(new WorkbookColorInfo(SystemColors.WindowText));

			WorksheetChart loaded = Assert.IsType<WorksheetChart>(SaveAndLoad(chart.Worksheet.Workbook).Worksheets[0].Shapes[0]);

			ChartSolidFill fill = Assert.IsType<ChartSolidFill>(loaded.SeriesCollection[0].Fill);
			// Only the ARGB value is compared, not whether the loaded color is still a system
			// color.
			Assert.Equal(SystemColors.WindowText.ToArgb(), fill.Color.Color.Value.ToArgb());
		}

		[Fact]
		public void StrictThemeOfATransitionalWorkbookIsSavedTransitional()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			workbook.Worksheets.Add("Sheet1");
			// The transitional DrawingML namespace in theme1.xml is swapped for the strict one
			// before the workbook is loaded.
			Workbook loaded = XlsxJobTests.SaveWithPartEdited(workbook, "xl/theme/theme1.xml",
				xml => xml.Replace("http://schemas.openxmlformats.org/drawingml/2006/main", "http://purl.oclc.org/ooxml/drawingml/main"));

			string theme = XlsxJobTests.SavedPartText(loaded, "xl/theme/theme1.xml");

			// Saving the loaded workbook must give the theme the transitional namespace back and
			// drop the strict one.
			Assert.Contains("http://schemas.openxmlformats.org/drawingml/2006/main", theme);
			Assert.DoesNotContain("http://purl.oclc.org/ooxml/drawingml/main", theme);
		}

		[Fact]
		public void ShapeAfterAShapeWithoutAnchorLoads()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("Sheet1");
			WorksheetShape shape = WorksheetShape.CreatePredefinedShape(PredefinedShapeType.Rectangle);
			shape.TopLeftCornerCell = sheet.GetCell("B2");
			shape.BottomRightCornerCell = sheet.GetCell("E6");
			sheet.Shapes.Add(shape);
			// A copy of the rectangle is put straight into wsDr, before the anchor, with no anchor of its own.
			Workbook loaded = XlsxJobTests.SaveWithPartEdited(workbook, "xl/drawings/drawing1.xml", xml =>
			{
				// The first "<xdr:sp" is the shape's opening tag, and end lies just past its first
				// closing tag, so the substring is the whole shape element.
				int start = xml.IndexOf("<xdr:sp");
				int end = xml.IndexOf("</xdr:sp>") + "</xdr:sp>".Length;
				// The copy goes before the first twoCellAnchor, directly under the drawing root.
				return xml.Insert(xml.IndexOf("<xdr:twoCellAnchor"), xml.Substring(start, end - start));
			});

			// Loading must not fail on the shape without an anchor, and only the anchored
			// rectangle is kept.
			Assert.IsType<RectangleShape>(Assert.Single(loaded.Worksheets[0].Shapes));
		}
	}
}
