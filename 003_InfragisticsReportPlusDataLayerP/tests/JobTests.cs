/*
 * Tests the spreadsheet provider end to end against the shared data layer built by Spreadsheet.
 * The tests cover listing a file's sheets, a sheet's schema, widget data summarized through the
 * data layer service for an xlsx and an xls file, and exports of that data to xlsx files that are
 * read back. SalesSheet drives the metadata provider's GetChildren, and later tests reuse its
 * Sales item as their source. SumByRegion builds the Region and Amount summary the export tests
 * write. Each asynchronous call is made to block with a ManualResetEvent and a 20-second wait.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;
using Xunit;
using XL = Infragistics.Documents.Excel;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.Tests
{
    /// <summary>
    /// One test per job of the spreadsheet provider: browsing a file's sheets, the schema of an
    /// item, the widget data of a sheet and its export to a spreadsheet.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The error callback also sets the event, so a failure cannot hang the wait; children then
        /// stays null and the Select below throws.
        /// </summary>
        private static DataSourceItem SalesSheet(Spreadsheet spreadsheet)
        {
            var done = new ManualResetEvent(false);
            List<MetadataItem> children = null;
            var parent = new MetadataItem { DataSource = DashboardModelUtils.GetExcelDataSource(), DataSourceItem = Spreadsheet.FileItem() };
            spreadsheet.Provider.GetMetadataProvider().GetChildren(spreadsheet.Context, new MetadataProviderChildrenRequest(parent.DataSource, parent),
                items => { children = items; done.Set(); }, e => done.Set());
            Assert.True(done.WaitOne(20000));
            // Sheets come back in workbook.xml order, Notes then Sales, so index 1 is the Sales
            // sheet.
            Assert.Equal(new[] { "Notes", "Sales" }, children.Select(c => c.DisplayName));
            return (DataSourceItem)children[1].DataSourceItem;
        }

        [Fact]
        public void FileItemListsItsSheets()
        {
            DataSourceItem sheet = SalesSheet(Spreadsheet.Shared);
            // GetChildren stores the sheet name under the "Sheet" property key, the key
            // ExcelImportSettings reads.
            Assert.Equal("Sales", sheet.Properties.GetObjectValue("Sheet"));
        }

        [Fact]
        public void SchemaOfASheetItem()
        {
            var spreadsheet = Spreadsheet.Shared;
            var done = new ManualResetEvent(false);
            List<TableSchemaColumn> columns = null;
            // Skip-cache settings make the schema come from the file itself rather than from a
            // cached dataset.
            spreadsheet.Provider.GetSchema(spreadsheet.Context, new ProviderSchemaRequest(new RequestContext(), SalesSheet(spreadsheet), RequestCacheSettings.CreateSkipCacheSettings()),
                c => { columns = c; done.Set(); }, e => done.Set());
            Assert.True(done.WaitOne(20000));
            // Automatic detection has to pass over the title in A1 and the empty row 2 and take
            // B3:D3 as the header. Day is typed Date because its cells use style 1, whose number
            // format is a date format.
            Assert.Equal(new[] { "Region", "Amount", "Day" }, columns.Select(c => c.Name));
            Assert.Equal(new[] { DashboardDataType.String, DashboardDataType.Number, DashboardDataType.Date }, columns.Select(c => c.Type));
        }

        /// <summary>
        /// The widget table of the Sales sheet: Amount summed by Region, read through the data
        /// layer service.
        /// </summary>
        private static IDataTable SumByRegion()
        {
            return SumByRegion(SalesSheet(Spreadsheet.Shared));
        }

        /// <summary>
        /// Region becomes column 0 and the Amount sum column 1. withMax adds a Max of Amount after
        /// the sum as column 2.
        /// </summary>
        private static IDataTable SumByRegion(DataSourceItem sheet, bool withMax = false)
        {
            var spreadsheet = Spreadsheet.Shared;
            var spec = new TabularDataSpec { DataSourceItem = sheet };
            spec.Fields.Add(new Field("Region", DashboardDataType.String));
            spec.Fields.Add(new Field("Amount", DashboardDataType.Number));
            spec.SummarizationSpec = new SummarizationSpec();
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            if (withMax)
                spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Max });
            var request = new WidgetDataRequest(new Widget { Id = "w1", DataSpec = spec },
                new WidgetContext { DataSources = new List<BaseDataSource> { DashboardModelUtils.GetExcelDataSource(), DashboardModelUtils.GetLocalDataSource() } });
            // Result blocks until the service has produced the widget table.
            return ((DataTableResult)new NativeDataLayerService(new DataLayerService()).GetWidgetData(spreadsheet.Context, request).Result).Table;
        }

        [Fact]
        public void WidgetSumsAmountByRegionOfASheet()
        {
            IDataTable table = SumByRegion();
            var sums = new Dictionary<string, double>();
            for (int r = 0; r < table.RowCount; r++)
                sums[Convert.ToString(table.GetValue(r, 0))] = Convert.ToDouble(table.GetValue(r, 1));
            // East has the rows 10.5 and 2, which sum to 12.5; West has only 7.
            Assert.Equal(12.5, sums["East"]);
            Assert.Equal(7, sums["West"]);
        }

        /// <summary>
        /// An .xls file goes through the workbook path instead of the streaming reader.
        /// </summary>
        [Fact]
        public void WidgetSumsAmountByRegionOfAnXlsSheet()
        {
            // sales.xls holds East 10, West 5 and East 2.5, so East sums to 12.5 and West to 5,
            // with East listed first.
            DataSourceItem sheet = Spreadsheet.FileItem("local:sales.xls");
            sheet.Properties.SetObjectValue("Sheet", "Sales");
            IDataTable table = SumByRegion(sheet);
            Assert.Equal("East", table.GetValue(0, 0));
            Assert.Equal(12.5, Convert.ToDouble(table.GetValue(0, 1)));
            Assert.Equal("West", table.GetValue(1, 0));
            Assert.Equal(5.0, Convert.ToDouble(table.GetValue(1, 1)));
        }

        [Fact]
        public void ExcelExportWritesTheWidgetTable()
        {
            var data = new CPList();
            // The view title "Sales by region" becomes the worksheet name, which the read-back
            // below looks up.
            var table = new RPExportDataObject(RPExportDataObjectType.DataTable, "Sales by region", ClientDataTable.Copy(SumByRegion()), null, null);
            table.Chart = new RPExportChartObject { Title = "Amount", VisualizationSettings = new ChartVisualizationSettings { ChartType = DashboardChartType.Column } };
            data.Add(table);
            var export = new RPExportDashboardObject("xlsx", "Sales", "Sales dashboard", data, new CPList(), "UTC");
            // A fresh Guid in the file name keeps runs from overwriting each other's exports.
            string path = Path.Combine(Path.GetTempPath(), "t003x_" + Guid.NewGuid().ToString("N") + ".xlsx");
            ExcelExporter.ExportDashboard(export, path);

            // Read back with the streaming reader of the spreadsheet provider.
            var cells = new SheetCells();
            using (Stream stream = File.OpenRead(path))
            {
                XlsxBook book = XlsxBook.CreateFromStream(path, null, stream, null);
                int sheet = book.GetIndexOfSheetWithName("Sales by region");
                Assert.True(sheet >= 0);
                // Start returns true when the sheet was read; every row passes through
                // SheetCells.DidFindRow.
                Assert.True(new XlsxSheetStreamReader(book, sheet, null, false, false, cells).Start());
            }
            // The first row read back begins with "Sales", a text passed to the dashboard export
            // object, ahead of the table rows.
            Assert.Equal("Sales", cells.Values[0][0]);
            // The Length guard skips rows with fewer than two cells, such as title rows.
            Assert.Contains(cells.Values, row => row.Length > 1 && "East".Equals(row[0]) && 12.5.Equals(row[1]));
            Assert.Contains(cells.Values, row => row.Length > 1 && "West".Equals(row[0]) && 7.0.Equals(row[1]));

            // The chart's series, read back with the spreadsheet library, take the amounts and
            // the regions from the table's ranges.
            XL.Workbook loaded;
            using (Stream stream = File.OpenRead(path))
                loaded = XL.Workbook.Load(stream);
            var chart = Assert.Single(loaded.Worksheets["Sales by region"].Shapes.OfType<XL.WorksheetChart>());
            var series = Assert.Single(chart.SeriesCollection);
            // The series values are the summed amounts in row order (East 12.5, West 7), and the
            // categories are the region names.
            Assert.Equal(new object[] { 12.5, 7.0 }, series.Values.GetValues());
            Assert.Equal(new object[] { "East", "West" }, series.XValues.GetValues());
            // The file holds the ranges in A1 form, whatever the workbook's reference mode.
            using (var zip = System.IO.Compression.ZipFile.OpenRead(path))
            using (var reader = new StreamReader(zip.GetEntry("xl/charts/chart1.xml").Open()))
                Assert.Contains("<c:f>'Sales by region'!$B$5:$B$6</c:f>", reader.ReadToEnd());
        }

        /// <summary>
        /// Charts of views whose titles hold an apostrophe: a column chart and a scatter chart (sum
        /// as X, max as Y) take their series from the data rows below the title and header.
        /// </summary>
        [Fact]
        public void ExcelExportChartsReadTheDataRowsOfQuotedSheets()
        {
            // The apostrophe in the title makes the sheet name need quoting in chart formulas.
            var column = new RPExportDataObject(RPExportDataObjectType.DataTable, "Region's sales", ClientDataTable.Copy(SumByRegion()), null, null);
            column.Chart = new RPExportChartObject { VisualizationSettings = new ChartVisualizationSettings { ChartType = DashboardChartType.Column } };
            // This table has Region, Sum and Max. The scatter chart uses the sums as X and the
            // maxes as Y, so its Values are the maxes: East max(10.5, 2) = 10.5 and West 7.
            var scatter = new RPExportDataObject(RPExportDataObjectType.DataTable, "Region's spread", ClientDataTable.Copy(SumByRegion(SalesSheet(Spreadsheet.Shared), true)), null, null);
            scatter.Chart = new RPExportChartObject { VisualizationSettings = new ChartVisualizationSettings { ChartType = DashboardChartType.Scatter } };
            string path = Path.Combine(Path.GetTempPath(), "t003q_" + Guid.NewGuid().ToString("N") + ".xlsx");
            ExcelExporter.ExportDashboard(new RPExportDashboardObject("xlsx", "Sales", "Sales dashboard", new CPList { column, scatter }, new CPList(), "UTC"), path);

            XL.Workbook loaded;
            using (Stream stream = File.OpenRead(path))
                loaded = XL.Workbook.Load(stream);
            var series = Assert.Single(Assert.Single(loaded.Worksheets["Region's sales"].Shapes.OfType<XL.WorksheetChart>()).SeriesCollection);
            Assert.Equal(new object[] { 12.5, 7.0 }, series.Values.GetValues());
            series = Assert.Single(Assert.Single(loaded.Worksheets["Region's spread"].Shapes.OfType<XL.WorksheetChart>()).SeriesCollection);
            // Rows 5 and 6 hold the data, below the view title and the header line; column B holds
            // the sums used as X.
            Assert.Equal(new object[] { 10.5, 7.0 }, series.Values.GetValues());
            using (var zip = System.IO.Compression.ZipFile.OpenRead(path))
            using (var reader = new StreamReader(zip.GetEntry("xl/charts/chart2.xml").Open()))
                Assert.Contains("<c:f>'Region''s spread'!$B$5:$B$6</c:f>", reader.ReadToEnd());
        }

        /// <summary>
        /// A pivot with two measures under each region: the export keeps both header lines (region,
        /// then measure) though the grand total columns have one line.
        /// </summary>
        [Fact]
        public void ExcelExportWritesBothHeaderLinesOfAPivot()
        {
            // Days go down the rows and regions across the columns, with Sum and Max under each
            // region. Each region therefore spans two columns, one per measure.
            var spec = new TabularDataSpec { DataSourceItem = SalesSheet(Spreadsheet.Shared), SummarizationSpec = new SummarizationSpec() };
            spec.Fields.AddRange(new[] { new Field("Region", DashboardDataType.String), new Field("Amount", DashboardDataType.Number), new Field("Day", DashboardDataType.Date) });
            spec.SummarizationSpec.Rows.Add(new SummarizationDateField { FieldName = "Day", DateAggregationType = DashboardDateAggregationType.Day });
            spec.SummarizationSpec.Columns.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Max });
            var request = new WidgetDataRequest(new Widget { Id = "w1", DataSpec = spec },
                new WidgetContext { DataSources = new List<BaseDataSource> { DashboardModelUtils.GetExcelDataSource(), DashboardModelUtils.GetLocalDataSource() } });
            IDataTable pivot = ((DataTableResult)new NativeDataLayerService(new DataLayerService()).GetWidgetData(Spreadsheet.Shared.Context, request).Result).Table;
            var table = new RPExportDataObject(RPExportDataObjectType.DataTable, "Pivot", ClientDataTable.Copy(pivot), null, null);
            table.Chart = new RPExportChartObject { Title = "Amount", VisualizationSettings = new ChartVisualizationSettings { ChartType = DashboardChartType.Column } };
            string path = Path.Combine(Path.GetTempPath(), "t003p_" + Guid.NewGuid().ToString("N") + ".xlsx");
            ExcelExporter.ExportDashboard(new RPExportDashboardObject("xlsx", "Sales", "", new CPList { table }, new CPList(), "UTC"), path);

            var cells = new SheetCells();
            using (Stream stream = File.OpenRead(path))
            {
                XlsxBook book = XlsxBook.CreateFromStream(path, null, stream, null);
                Assert.True(new XlsxSheetStreamReader(book, book.GetIndexOfSheetWithName("Pivot"), null, false, false, cells).Start());
            }
            // The header line is found by its "Day" cell rather than a fixed index, because title
            // rows come before it.
            int header = cells.Values.FindIndex(row => "Day".Equals(row[0]));
            // Each region name fills the first of its two columns, and the second is empty. The
            // grand total column has a single line, "Total Amount".
            Assert.Equal(new object[] { "Day", "East", null, "West", null, "Total Amount" }, cells.Values[header].Take(6));
            Assert.Equal("Amount", cells.Values[header + 1][1]);
            // The first data row is the first day, where East has only 10.5, so its Sum is 10.5.
            Assert.Equal(10.5, cells.Values[header + 2][1]);
        }

        private class SheetCells : XlsxSheetStreamReaderDelegate
        {
            public readonly List<object[]> Values = new List<object[]>();
            public void DidStartSheet(XlsxBiDimRange dimension) { }
            /// <summary>
            /// Each row array is cloned, so the stored row is a copy rather than the array the
            /// reader handed in.
            /// </summary>
            public void DidFindRow(int rowIndex, object[] rowData) { Values.Add((object[])rowData.Clone()); }
        }
    }
}
