using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.PredefinedShapes;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	/// <summary>
	/// What a sheet holds beside its cells (comments, print settings, shapes) saved and loaded back.
	/// </summary>
	public class XlsDrawingTests
	{
		/// <summary>
		/// Comments, print areas and repeated title rows are each read back in both formats.
		/// </summary>
		[Fact]
		public void CommentsAndPrintAreasSurviveSaveAndLoad()
		{
			foreach (WorkbookFormat format in new[] { WorkbookFormat.Excel2007, WorkbookFormat.Excel97To2003 })
			{
				Workbook workbook = new Workbook(format);
				Worksheet sheet = workbook.Worksheets.Add("S");
				sheet.Rows[0].SetCellValue(0, 5.0);
				sheet.Rows[0].Cells[0].Comment = new WorksheetCellComment { Text = new FormattedString("Check this") };
				sheet.PrintOptions.PrintAreas.Add(sheet.GetRegion("A1:C10"));
				// Rows 0 to 1 repeat at the top of every printed page.
				sheet.PrintOptions.RowsToRepeatAtTop = new RepeatTitleRange(0, 1);

				MemoryStream stream = new MemoryStream();
				workbook.Save(stream);
				stream.Position = 0;
				Worksheet loaded = Workbook.Load(stream).Worksheets["S"];

				Assert.Equal("Check this", loaded.Rows[0].Cells[0].Comment.Text.ToString());
				// Single also checks that the load produced exactly one print area.
				Assert.Equal("A1:C10", loaded.PrintOptions.PrintAreas.Single().ToString());
				Assert.Equal(0, loaded.PrintOptions.RowsToRepeatAtTop.StartIndex);
				Assert.Equal(1, loaded.PrintOptions.RowsToRepeatAtTop.EndIndex);
			}

			// data/comment.xls was written by LibreOffice: A1 = 5 with the comment "Check this".
			using (FileStream file = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "data", "comment.xls")))
				Assert.Equal("Check this", Workbook.Load(file).Worksheets["S"].Rows[0].Cells[0].Comment.Text.ToString());
		}

		/// <summary>
		/// The .xls writer must keep shapes with their text, conditional formats with their operand
		/// and font, and tables with their header names.
		/// </summary>
		[Fact]
		public void ShapesConditionalFormatsAndTablesSurviveXls()
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel97To2003);
			Worksheet sheet = workbook.Worksheets.Add("S");
			sheet.Rows[0].SetCellValue(0, "Name");
			sheet.Rows[0].SetCellValue(1, "Qty");
			sheet.Rows[1].SetCellValue(0, "a");
			sheet.Rows[1].SetCellValue(1, 7.0);

			RectangleShape rectangle = new RectangleShape();
			rectangle.Text = new FormattedText("Boxed");
			// The bounds are 3000 by 1000 twips from the sheet's origin, 2000 wide and 1000 high;
			// the reloaded shape must report the same rectangle.
			rectangle.SetBoundsInTwips(sheet, new Rectangle(3000, 1000, 2000, 1000));
			sheet.Shapes.Add(rectangle);
			// Cells in B2:B9 greater than 5 become bold; the operand is read back as the formula
			// "=5".
			OperatorConditionalFormat condition = sheet.ConditionalFormats.AddOperatorCondition("B2:B9", FormatConditionOperator.Greater);
			condition.SetOperand1(5.0);
			condition.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
			// true makes row 1 the header, so the second table column is named "Qty".
			sheet.Tables.Add("A1:B2", true);

			MemoryStream stream = new MemoryStream();
			workbook.Save(stream);
			stream.Position = 0;
			Worksheet loaded = Workbook.Load(stream).Worksheets["S"];

			RectangleShape loadedRectangle = Assert.IsType<RectangleShape>(loaded.Shapes.Single());
			Assert.Equal("Boxed", loadedRectangle.Text.ToString());
			Assert.Equal(rectangle.GetBoundsInTwips(), loadedRectangle.GetBoundsInTwips());
			OperatorConditionalFormat loadedCondition = Assert.IsType<OperatorConditionalFormat>(loaded.ConditionalFormats.Single());
			Assert.Equal("B2:B9", loadedCondition.Regions.Single().ToString());
			Assert.Equal(FormatConditionOperator.Greater, loadedCondition.Operator);
			Assert.Equal("=5", loadedCondition.Operand1.ToString());
			Assert.Equal(ExcelDefaultableBoolean.True, loadedCondition.CellFormat.Font.Bold);
			WorksheetTable table = loaded.Tables.Single();
			Assert.Equal("A1:B2", table.WholeTableRegion.ToString());
			Assert.Equal("Qty", table.Columns[1].Name);

			// data/conditional-formats.xls was written by LibreOffice: A1:A10 greater than 5 and
			// B1:B3 where =A1>2, both bold.
			using (FileStream file = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "data", "conditional-formats.xls")))
			{
				Worksheet other = Workbook.Load(file).Worksheets["S"];
				// A file from another writer must give both rules: one comparing with an operand
				// and one driven by a formula.
				Assert.Equal(2, other.ConditionalFormats.Count);
				Assert.Equal("=A1>2", other.ConditionalFormats.OfType<FormulaConditionalFormat>().Single().Formula.ToString());
			}
		}

		[Fact]
		public void Column3DChartWithoutShapeLoadsAsColumn3D()
		{
			// The bar3DChart's shape element is optional; a writer may leave it out.
			WorksheetChart chart = LoadWithChartPartEdited(ChartType.Column3D, "<c:shape val=\"box\" />", "");
			Assert.Equal(ChartType.Column3D, chart.ChartType);
		}

		[Fact]
		public void BarDirectionWithoutValueLoadsAsColumn()
		{
			// A barDir element without val means col, the schema default.
			WorksheetChart chart = LoadWithChartPartEdited(ChartType.ColumnClustered, "<c:barDir val=\"col\" />", "<c:barDir />");
			Assert.Equal(ChartType.ColumnClustered, chart.ChartType);
		}

		/// <summary>
		/// Saves a chart of the given type over A1:A2, replaces text in its chart part, and loads the chart back.
		/// </summary>
		private static WorksheetChart LoadWithChartPartEdited(ChartType chartType, string oldText, string newText)
		{
			Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
			Worksheet sheet = workbook.Worksheets.Add("S");
			sheet.Rows[0].SetCellValue(0, 5.0);
			sheet.Rows[1].SetCellValue(0, 7.0);
			// The chart goes over C2 to H12 and takes its data from A1:A2.
			sheet.Shapes.AddChart(chartType, sheet.GetCell("C2"), new PointF(0, 0), sheet.GetCell("H12"), new PointF(0, 0)).SetSourceData("S!A1:A2", false, CellReferenceMode.A1);
			Workbook loaded = XlsxJobTests.SaveWithPartEdited(workbook, "xl/charts/chart1.xml", xml =>
			{
				// Asserting that the old text is present makes sure the edit really happens;
				// otherwise Replace would change nothing and the test would pass without testing
				// the case.
				Assert.Contains(oldText, xml);
				return xml.Replace(oldText, newText);
			});
			// The chart is the sheet's only shape, so Single both finds it and checks that no
			// other shape came back.
			return (WorksheetChart)loaded.Worksheets["S"].Shapes.Single();
		}
	}
}
