using System;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel;
using Xunit;

namespace Infragistics.Documents.Excel.Tests
{
	/// <summary>
	/// What a sheet holds beside its cells (comments, print settings, shapes) saved and loaded back.
	/// </summary>
	public class XlsDrawingTests
	{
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
				sheet.PrintOptions.RowsToRepeatAtTop = new RepeatTitleRange(0, 1);

				MemoryStream stream = new MemoryStream();
				workbook.Save(stream);
				stream.Position = 0;
				Worksheet loaded = Workbook.Load(stream).Worksheets["S"];

				Assert.Equal("Check this", loaded.Rows[0].Cells[0].Comment.Text.ToString());
				Assert.Equal("A1:C10", loaded.PrintOptions.PrintAreas.Single().ToString());
				Assert.Equal(0, loaded.PrintOptions.RowsToRepeatAtTop.StartIndex);
				Assert.Equal(1, loaded.PrintOptions.RowsToRepeatAtTop.EndIndex);
			}

			// data/comment.xls was written by LibreOffice: A1 = 5 with the comment "Check this".
			using (FileStream file = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "data", "comment.xls")))
				Assert.Equal("Check this", Workbook.Load(file).Worksheets["S"].Rows[0].Cells[0].Comment.Text.ToString());
		}
	}
}
