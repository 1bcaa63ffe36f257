/*
 * Checks how a spreadsheet data source item picks the cells it loads. Each test builds a
 * DataSourceItem, sets a sheet, range, named range or title-row setting on it, loads it through
 * the shared Spreadsheet fixture, and checks the column names, row values or reported error. One
 * test first writes its own workbook into the local provider's root directory, and one calls the
 * date parser directly.
 */
using System;
using System.IO;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;
using Xunit;
using XL = Infragistics.Documents.Excel;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.Tests
{
    /// <summary>
    /// How an item picks its cells: named range, stored range (X along rows), title row, and a
    /// missing sheet.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Starts from the fixture's file item and sets one property, so a test can pick a sheet or
        /// a named range without naming a file.
        /// </summary>
        private static DataSourceItem Item(string property, object value)
        {
            DataSourceItem item = Spreadsheet.FileItem();
            item.Properties.SetObjectValue(property, value);
            return item;
        }

        [Fact]
        public void NamedRangeReadsItsCells()
        {
            // Only NamedRange is set, and ExcelImportSettings prefers a named range over a sheet,
            // so the cells come from the range alone.
            Rows rows = Spreadsheet.Shared.Load(Item("NamedRange", "Block"));
            Assert.Equal(new[] { "Region", "Amount", "Day" }, rows.Columns.Select(c => c.Name));
            Assert.Equal(3, rows.Values.Count);
            Assert.Equal(new object[] { "East", 10.5, new DateTime(2023, 3, 15) }, rows.Values[0]);
        }

        [Fact]
        public void StoredRangeCountsRowsAlongX()
        {
            DataSourceItem item = Item("Sheet", "Sales");
            // Rows 3 and 4, columns B and C.
            item.Properties.SetObjectValue("Range", new ExcelRange { LocationX = 2, LengthX = 2, LocationY = 1, LengthY = 2 });
            // With titles in the first row, row 3 becomes the header and only row 4 is left as
            // data, so a single row is expected.
            Rows rows = Spreadsheet.Shared.Load(item);
            Assert.Equal(new[] { "Region", "Amount" }, rows.Columns.Select(c => c.Name));
            Assert.Equal(new object[] { "East", 10.5 }, Assert.Single(rows.Values));
        }

        [Fact]
        public void StoredRangeStartingOnABlankRowGetsColumnNames()
        {
            DataSourceItem item = Item("Sheet", "Sales");
            // Rows 2 to 4, columns B and C; row 2 holds no cell.
            item.Properties.SetObjectValue("Range", new ExcelRange { LocationX = 1, LengthX = 3, LocationY = 1, LengthY = 2 });
            // The empty first row leaves no titles, so the columns get generated names and row 3,
            // which holds the titles, is read as data.
            Rows rows = Spreadsheet.Shared.Load(item);
            Assert.Null(rows.Error);
            Assert.Equal(new[] { "COL 0", "COL 1" }, rows.Columns.Select(c => c.Name));
            Assert.Equal(new object[] { "Region", "Amount" }, rows.Values[0]);
        }

        [Fact]
        public void TimeOnlySerialKeepsItsTime()
        {
            // 0.5 is half a day with no whole-day part, and the expected value keeps its noon
            // time.
            Assert.Equal(new DateTime(2000, 1, 1, 12, 0, 0), new XlsxDateParser(false).GetDateFromDouble(0.5));
        }

        [Fact]
        public void WithoutTitleRowTheHeaderIsData()
        {
            DataSourceItem item = Item("Sheet", "Sales");
            item.Parameters.SetObjectValue("TITLES_IN_FIRST_ROW", false);
            Rows rows = Spreadsheet.Shared.Load(item);
            // The title row counts as data, so Region, a column title, is the first value of the
            // first row.
            Assert.Equal(4, rows.Values.Count);
            Assert.Equal("Region", rows.Values[0][0]);
        }

        /// <summary>
        /// Without a title row, the first row's times are data like the others, so the column
        /// stays a time column.
        /// </summary>
        [Fact]
        public void WithoutTitleRowTheFirstRowOfTimesIsData()
        {
            var workbook = new XL.Workbook(XL.WorkbookFormat.Excel2007);
            var sheet = workbook.Worksheets.Add("Times");
            for (int r = 0; r < 2; r++)
            {
                // The values are 0.5 and 0.75 of a day, 12:00 and 18:00, and the h:mm format makes
                // the column read as times.
                sheet.Rows[r].SetCellValue(0, 0.5 + r / 4.0);
                sheet.Rows[r].Cells[0].CellFormat.FormatString = "h:mm";
            }
            // Saving under the local provider's RootDirectory lets the item name the file as
            // local:times.xlsx.
            string dir = Spreadsheet.Shared.Context.Settings.GetProviderSettings(ProviderKeys.LocalFileProviderKey).GetStringProperty("RootDirectory", null);
            using (var file = File.Create(Path.Combine(dir, "times.xlsx")))
                workbook.Save(file);
            DataSourceItem item = Spreadsheet.FileItem("local:times.xlsx");
            item.Properties.SetObjectValue("Sheet", "Times");
            item.Parameters.SetObjectValue("TITLES_IN_FIRST_ROW", false);
            Rows rows = Spreadsheet.Shared.Load(item);
            Assert.Equal(DashboardDataType.Time, Assert.Single(rows.Columns).Type);
            Assert.Equal(2, rows.Values.Count);
        }

        /// <summary>
        /// A sheet of an .xlsx whose parts are named from the package root loads, every row of it,
        /// not only the rows the range detection scans.
        /// </summary>
        [Fact]
        public void OpenpyxlSheetLoadsEveryRow()
        {
            DataSourceItem item = Spreadsheet.FileItem("local:types.xlsx");
            item.Properties.SetObjectValue("Sheet", "Types");
            Rows rows = Spreadsheet.Shared.Load(item);
            Assert.Null(rows.Error);
            Assert.Equal(new[] { "Region", "Amount" }, rows.Columns.Select(c => c.Name));
            // All 150 rows must load, past the part of the sheet that range detection scans, and
            // index 149 is the last row.
            Assert.Equal(150, rows.Values.Count);
            Assert.Equal(new object[] { "West", 150.0 }, rows.Values[149]);
        }

        [Fact]
        public void MissingSheetIsReported()
        {
            Rows rows = Spreadsheet.Shared.Load(Item("Sheet", "Nope"));
            // A sheet name absent from the workbook is reported in the Error of the returned Rows,
            // which quotes the name.
            Assert.Contains("'Nope' not found", rows.Error);
        }
    }
}
