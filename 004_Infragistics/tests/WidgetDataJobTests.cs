/*
 * Drives widget data, schema and export requests of the data layer over CSV, JSON, in-memory and
 * local files, and checks sums, statistics, formats, inferred types and totals against worked
 * figures. CreateContext builds a context with an in-memory tabular cache and a local file root.
 * CreateFile writes content under Root and returns a local item, which a CSV or JSON item then
 * wraps as its ResourceItem. SumByRegion, GetSchema and GetWidgetTable send the requests and block
 * on their results; the first two are also called from other test classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Xunit;

// A data layer context registers its data source factories in a table shared by all contexts,
// so the tests, which each build one, run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Infragistics.Tests
{
    public class WidgetDataJobTests
    {
        /// <summary>
        /// Each call gives a fresh context with its own in-memory cache. RootDirectory must be the
        /// folder CreateFile writes under, since a local item's id becomes a path below it.
        /// </summary>
        internal static DataLayerContext CreateContext(string rootDirectory)
        {
            var editorSupport = new EditorSupportService();
            var context = new DataLayerContext(false, editorSupport);
            context.SetCachingService(new CachingService(context, new InMemoryCacheStorage("tabular")));
            context.ServiceLocatorFactory = new Infragistics.Reveal.E2Adapter.DefaultServiceLocatorFactory();
            context.Settings.GetProviderSettings(ProviderKeys.LocalFileProviderKey).SetProperty("RootDirectory", rootDirectory);
            return context;
        }

        /// <summary>
        /// Sum of Amount by Region for the item, read through the data layer service.
        /// </summary>
        internal static Dictionary<string, double> SumByRegion(DataLayerContext context, BaseDataSourceItem item, params BaseDataSource[] dataSources)
        {
            // Only Region and Amount are declared in the spec, so the source must have both
            // columns, and other columns play no part.
            var spec = new TabularDataSpec { DataSourceItem = item };
            spec.Fields.Add(new Field("Region", DashboardDataType.String));
            spec.Fields.Add(new Field("Amount", DashboardDataType.Number));
            spec.SummarizationSpec = new SummarizationSpec();
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            var widget = new Widget { Id = "w1", DataSpec = spec };
            var request = new WidgetDataRequest(widget, new WidgetContext { DataSources = new List<BaseDataSource>(dataSources) });

            // Result blocks on the request task; a failed request surfaces here as an
            // AggregateException.
            IDataTableResult result = new NativeDataLayerService(new DataLayerService()).GetWidgetData(context, request).Result;

            IDataTable table = ((DataTableResult)result).Table;
            var sums = new Dictionary<string, double>();
            // Every row is read, with column 0 as the key and column 1 as the number. A Grand
            // Total row, unless hidden, becomes a key of its own, and a repeated label keeps its
            // last value.
            for (int r = 0; r < table.RowCount; r++)
            {
                sums[Convert.ToString(table.GetValue(r, 0))] = Convert.ToDouble(table.GetValue(r, 1));
            }
            return sums;
        }

        internal static List<Field> GetSchema(DataLayerContext context, BaseDataSourceItem item, params BaseDataSource[] dataSources)
        {
            // The service answers through callbacks; the completion source lets the helper return
            // the fields synchronously. The error callback carries both messages into the
            // exception that Result rethrows wrapped.
            var tcs = new System.Threading.Tasks.TaskCompletionSource<List<Field>>();
            var request = new ProviderSchemaRequest(new RequestContext(new List<BaseDataSource>(dataSources)), item, RequestCacheSettings.CreateNotOlderThanSettings(DateTime.Now.AddMinutes(-60)));
            new EditorSupportService().GetSchema(context, request, fields => tcs.SetResult(fields), error => tcs.SetException(new Exception(error.ErrorMessage + " " + error.NativeError)));
            return tcs.Task.Result;
        }

        /// <summary>
        /// One folder per test run under the temp path, made unique by a GUID. Every test of the
        /// class shares it, and it is first created when CreateFile makes a file's folder.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "t004_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Writes the file under a new folder of the root and returns the local id of the file.
        /// </summary>
        private static DataSourceItem CreateFile(string fileName, string content)
        {
            DataSourceItem item = FileItem(fileName);
            // The id maps to a relative path under Root. CreateDirectory makes the item's folder
            // and any missing parents, Root included, before the write.
            string path = Path.Combine(Root, LocalFileUtilsPath(item.Id));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return item;
        }

        private static string LocalFileUtilsPath(string id)
        {
            return Infragistics.ReportPlus.DataLayer.Providers.Local.LocalFileUtils.GetPathFromId(id);
        }

        private static readonly DataSource LocalDs = new DataSource { Id = ProviderKeys.LocalDataKey, Provider = ProviderKeys.LocalFileProviderKey };

        /// <summary>
        /// The table of a widget over dataSource, with the local files data source beside it.
        /// </summary>
        private static IDataTable GetWidgetTable(DataLayerContext context, Widget widget, BaseDataSource dataSource)
        {
            var request = new WidgetDataRequest(widget, new WidgetContext { DataSources = new List<BaseDataSource> { dataSource, LocalDs } });
            return ((DataTableResult)new NativeDataLayerService(new DataLayerService()).GetWidgetData(context, request).Result).Table;
        }

        /// <summary>
        /// Builds the item only and writes nothing. The fresh GUID in the id gives each file its
        /// own folder, so several tests can use sales.csv without clashing.
        /// </summary>
        private static DataSourceItem FileItem(string fileName)
        {
            // As the local directory metadata provider makes it.
            var item = new DataSourceItem { Id = "local:" + Guid.NewGuid().ToString("N") + "/" + fileName, DataSourceId = LocalDs.Id, Title = fileName };
            item.Properties.SetObjectValue("URI", item.Id);
            return item;
        }

        [Fact]
        public void CsvWidgetSumsAmountByRegion()
        {
            var context = CreateContext(Root);
            var file = CreateFile("sales.csv", "Region,Amount\nEast,10\nWest,5\nEast,2.5\n");
            // The CSV item holds no data itself; its ResourceItem is the local file just written.
            var item = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = ExpressionJobTests.CsvDs.Id, Title = "sales", HasTabularData = true, ResourceItem = file };

            var sums = SumByRegion(context, item, ExpressionJobTests.CsvDs, LocalDs);

            // East is 10 + 2.5 = 12.5, West 5.
            Assert.Equal(12.5, sums["East"]);
            Assert.Equal(5, sums["West"]);
        }

        [Fact]
        public void PercentWithParenthesesShowsThePercentSignOnBothSigns()
        {
            var context = CreateContext(Root);
            // The amounts are fractions, 0.25 and -0.5, each alone in its region, so the sums
            // equal them.
            var file = CreateFile("share.csv", "Region,Amount\nEast,0.25\nWest,-0.5\n");
            var spec = new TabularDataSpec { DataSourceItem = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = ExpressionJobTests.CsvDs.Id, Title = "share", HasTabularData = true, ResourceItem = file } };
            spec.Fields.Add(new Field("Region", DashboardDataType.String));
            spec.Fields.Add(new Field("Amount", DashboardDataType.Number));
            spec.SummarizationSpec = new SummarizationSpec();
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum,
                Formatting = new NumberFormattingSpec { FormatType = DashboardNumberFormattingType.Percent, NegativeFormat = DashboardNegativeFormatType.Parenthesis } });

            IDataTable table = GetWidgetTable(context, new Widget { Id = "w1", DataSpec = spec }, ExpressionJobTests.CsvDs);

            // Percent shows 0.25 as 25.00% with two decimals. For -0.5, Parenthesis replaces the
            // minus sign and keeps the percent sign inside: (50.00%).
            Assert.Equal("25.00%", table.GetFormattedValue(0, 1));
            Assert.Equal("(50.00%)", table.GetFormattedValue(1, 1));
        }

        [Fact]
        public void JsonWidgetSumsAmountByRegion()
        {
            var context = CreateContext(Root);
            var jsonDs = new DataSource { Id = "__JSON", Provider = ProviderKeys.JsonProviderKey };
            var file = CreateFile("sales.json", "[{\"Region\":\"East\",\"Amount\":10},{\"Region\":\"West\",\"Amount\":5},{\"Region\":\"East\",\"Amount\":2.5}]");
            var item = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = jsonDs.Id, Title = "sales", HasTabularData = true, ResourceItem = file };
            // The schema request finds the table in the JSON and stores its configuration in the item.
            List<Field> fields = GetSchema(context, item, jsonDs, LocalDs);
            // Amount holds JSON numbers, so the schema types it Number before SumByRegion reads
            // it.
            Assert.Equal(DashboardDataType.Number, fields.Find(f => f.FieldName == "Amount").FieldType);

            var sums = SumByRegion(context, item, jsonDs, LocalDs);

            Assert.Equal(12.5, sums["East"]);
            Assert.Equal(5, sums["West"]);
        }

        /// <summary>
        /// A JSON column of text values with numbers after them stays text.
        /// </summary>
        [Fact]
        public void JsonTextColumnWithNumbersAfterTheTextStaysText()
        {
            var jsonDs = new DataSource { Id = "__JSON", Provider = ProviderKeys.JsonProviderKey };
            // Code starts with the text A-1, followed by 20 and 30 as strings, so the column must
            // not turn numeric because of the later values.
            var file = CreateFile("codes.json", "[{\"Code\":\"A-1\",\"Amount\":10},{\"Code\":\"20\",\"Amount\":5},{\"Code\":\"30\",\"Amount\":2.5}]");
            var item = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = jsonDs.Id, Title = "codes", HasTabularData = true, ResourceItem = file };

            // The context is made inline for this one schema request; nothing else in the test
            // uses it.
            List<Field> fields = GetSchema(CreateContext(Root), item, jsonDs, LocalDs);

            Assert.Equal(DashboardDataType.String, fields.Find(f => f.FieldName == "Code").FieldType);
        }

        /// <summary>
        /// The schema gives the ISO date column an ISO8601Date dateFormat; its values are still read as dates.
        /// </summary>
        [Fact]
        public void JsonWidgetWithIsoDatesSumsAmountByYear()
        {
            var context = CreateContext(Root);
            var jsonDs = new DataSource { Id = "__JSON", Provider = ProviderKeys.JsonProviderKey };
            // 2024 holds 10 and 2.5 and 2025 holds 5, listed out of order, so the grouping has to
            // sort them.
            var file = CreateFile("dates.json", "[{\"Date\":\"2024-08-04\",\"Amount\":10},{\"Date\":\"2025-03-11\",\"Amount\":5},{\"Date\":\"2024-01-20\",\"Amount\":2.5}]");
            var item = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = jsonDs.Id, Title = "dates", HasTabularData = true, ResourceItem = file };
            // The schema request runs first, as in the JSON sum test, and must type Date as a date
            // before the widget reads it.
            Assert.Equal(DashboardDataType.Date, GetSchema(context, item, jsonDs, LocalDs).Find(f => f.FieldName == "Date").FieldType);
            var spec = new TabularDataSpec { DataSourceItem = item, SummarizationSpec = new SummarizationSpec() };
            spec.Fields.AddRange(new[] { new Field("Date", DashboardDataType.Date), new Field("Amount", DashboardDataType.Number) });
            spec.SummarizationSpec.Rows.Add(new SummarizationDateField { FieldName = "Date", DateAggregationType = DashboardDateAggregationType.Year });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });

            IDataTable table = GetWidgetTable(context, new Widget { Id = "w1", DataSpec = spec }, jsonDs);

            // Year grouping labels each group by January 1 of its year: 2024 sums to 10 + 2.5 =
            // 12.5 and 2025 to 5.
            Assert.Equal(new object[] { new DateTime(2024, 1, 1), 12.5, new DateTime(2025, 1, 1), 5.0 }, new[] { table.GetValue(0, 0), table.GetValue(0, 1), table.GetValue(1, 0), table.GetValue(1, 1) });
        }
    
        [Fact]
        public void InMemoryWidgetSumsAmountByRegion()
        {
            var context = CreateContext(Root);
            var service = new Infragistics.ReportPlus.DataLayer.Providers.InMemory.InMemoryDataService();
            var schema = new List<TableSchemaColumn>
            {
                new TableSchemaColumn("Region", "Region", DashboardDataType.String),
                new TableSchemaColumn("Amount", "Amount", DashboardDataType.Number)
            };
            // Each CPList holds values in schema column order, Region then Amount, with the
            // amounts already doubles.
            service.AddDataset("sales", schema, new List<CPList> { new CPList { "East", 10.0 }, new CPList { "West", 5.0 }, new CPList { "East", 2.5 } });
            context.InMemoryData = service;
            var ds = new DataSource { Id = ProviderKeys.InMemoryDataSourceKey, Provider = ProviderKeys.InMemoryProviderKey };
            var item = new DataSourceItem { Id = "sales", DataSourceId = ds.Id, HasTabularData = true };
            // DatasetId names the dataset added above. Only the in-memory data source is passed,
            // without the local files source.
            item.Properties.SetObjectValue("DatasetId", "sales");

            var sums = SumByRegion(context, item, ds);

            Assert.Equal(12.5, sums["East"]);
            Assert.Equal(5, sums["West"]);
        }

        /// <summary>
        /// StDev and Variance by region run on the cache, leaving out empty values; a date column's
        /// Grand Total stays in the raw CSV export of the table read back from its JSON; the
        /// outlier flags have the totals row of the columns beside them.
        /// </summary>
        [Fact]
        public void StDevVarianceDateTotalsAndOutliers()
        {
            // East has eight amounts, 100 among them, and one empty price; West has four amounts
            // and one empty price.
            const string csv = "Region,Date,Amount,Price\nWest,2024-01-15,10,1\nEast,2024-02-15,11,\nEast,2024-03-15,9,4\nWest,2024-04-15,10,3\n"
                + "East,2024-05-15,12,2\nEast,2024-06-15,100,6\nWest,2024-07-15,10,\nEast,2024-08-15,11,5\nEast,2024-09-15,13,2\nWest,2024-10-15,9,8\nEast,2024-11-15,10,1\nEast,2024-12-15,12,3\n";
            // Each call builds a fresh spec over the same CSV and a fresh context from
            // ExpressionJobTests.Ctx rather than CreateContext.
            IDataTable Widget(SummarizationDimensionField row, params SummarizationValueField[] values)
            {
                var spec = new TabularDataSpec { DataSourceItem = ExpressionJobTests.CsvItem(csv), SummarizationSpec = new SummarizationSpec() };
                spec.Fields.AddRange(new[] { new Field("Region", DashboardDataType.String), new Field("Date", DashboardDataType.Date), new Field("Amount", DashboardDataType.Number), new Field("Price", DashboardDataType.Number) });
                spec.SummarizationSpec.Rows.Add(row);
                spec.SummarizationSpec.Values.AddRange(values);
                return GetWidgetTable(ExpressionJobTests.Ctx(), new Widget { Id = "w1", DataSpec = spec }, ExpressionJobTests.CsvDs);
            }
            // Value columns come field by field, StDev then Variance, so columns 1 to 4 are Amount
            // StDev, Amount Variance, Price StDev and Price Variance.
            IDataTable spread = Widget(new SummarizationRegularField { FieldName = "Region" }, new[] { "Amount", "Price" }.SelectMany(field => new[] { DashboardAggregationType.StDev, DashboardAggregationType.Variance }
                .Select(aggregation => new SummarizationValueField { FieldName = field, AggregationType = aggregation })).ToArray());
            Assert.Equal("East", spread.GetValue(0, 0));
            // East amounts 11, 9, 12, 100, 11, 13, 10, 12 sum to 178, mean 22.25. Their squared
            // deviations total 6919.5, and dividing by n - 1 = 7 gives 988.5, root 31.4404198.
            // Prices skip the empty one: 4, 2, 6, 5, 2, 1, 3 give 19.4286 / 6 = 3.2380952.
            Assert.Equal(new[] { 31.4404198, 988.5, 1.7994708, 3.2380952 }, Enumerable.Range(1, 4).Select(c => Math.Round(Convert.ToDouble(spread.GetValue(0, c)), 7)));
            // West amounts 10, 10, 10, 9 give 0.75 / 3 = 0.25, StDev 0.5. Prices 1, 3, 8 without
            // the empty one give 26 / 2 = 13, whereas a 0 in its place would give about 12.67.
            Assert.Equal(new[] { 0.5, 0.25, 3.6055513, 13 }, Enumerable.Range(1, 4).Select(c => Math.Round(Convert.ToDouble(spread.GetValue(1, c)), 7)));

            IDataTable quarters = Widget(new SummarizationDateField { FieldName = "Date", DateAggregationType = DashboardDateAggregationType.Quarter },
                new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            var data = new CPList();
            // The quarters table goes through Copy, ToJson and a new ClientDataTable, so the
            // export reads the table rebuilt from JSON.
            data.Add(new RPExportDataObject(RPExportDataObjectType.DataTable, "Sales", new ClientDataTable(ClientDataTable.Copy(quarters).ToJson()), null, null));
            string path = Path.Combine(Path.GetTempPath(), "t004c_" + Guid.NewGuid().ToString("N") + ".csv");
            // With UseFormattedValuesForCsv false the export writes raw values, so the last line
            // holds the plain number.
            CsvExporter.ExportDashboard(new RPExportDashboardObject("csv", "Sales", "", data, new CPList(), "UTC") { UseFormattedValuesForCsv = false }, path);
            // The Grand Total is every amount: East's 178 plus West's 10 + 10 + 10 + 9 = 39.
            Assert.Equal("Grand Total,217", File.ReadAllLines(path).Last());

            // Monthly grouping of the twelve dated rows gives 12 rows plus the totals row, 13 in
            // all.
            IDataTable outliers = AnalyticsJobTests.Transform(csv, new SummarizationDateField { FieldName = "Date", DateAggregationType = DashboardDateAggregationType.Month }, new OutliersTransformation());
            Assert.Equal(13, outliers.RowCount);
            Assert.True(outliers.HasTotalsRow());
            // Each column, whether it holds values or only labels, must be 13 long, so the outlier
            // flag columns carry an entry for the totals row too.
            Assert.All(Enumerable.Range(0, outliers.ColumnCount).Select(c => outliers.GetDataColumn(c)), column => Assert.Equal(13, column.values?.Length ?? column.labels.Length));
        }

        /// <summary>
        /// With the new local processing, Variance (a query with a parameter) and a grouping by
        /// the month of a CSV date run on the cache.
        /// </summary>
        [Fact]
        public void NewLocalProcessingVarianceAndCsvMonths()
        {
            var context = CreateContext(Root);
            context.Settings.General.NewLocalProcessingEnabled = true;
            // Five rows: East 10, 2.5, 4 and West 5, 7, spread over January to March.
            var file = CreateFile("sales.csv", "Region,Date,Amount\nEast,2024-01-15,10\nWest,2024-01-20,5\nEast,2024-02-10,2.5\nWest,2024-03-05,7\nEast,2024-03-20,4\n");
            // Each call makes a new item with a fresh id over the same file, hides the grand total
            // row and returns column 1 rounded to seven places.
            double[] Column(SummarizationDimensionField row, DashboardAggregationType aggregation)
            {
                var spec = new TabularDataSpec { DataSourceItem = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = ExpressionJobTests.CsvDs.Id, Title = "sales", HasTabularData = true, ResourceItem = file },
                    SummarizationSpec = new SummarizationSpec { HideGrandTotalRow = true } };
                spec.Fields.AddRange(new[] { new Field("Region", DashboardDataType.String), new Field("Date", DashboardDataType.Date), new Field("Amount", DashboardDataType.Number) });
                spec.SummarizationSpec.Rows.Add(row);
                spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = aggregation });
                IDataTable table = GetWidgetTable(context, new Widget { Id = "w1", DataSpec = spec }, ExpressionJobTests.CsvDs);
                return Enumerable.Range(0, table.RowCount).Select(r => Math.Round(Convert.ToDouble(table.GetValue(r, 1)), 7)).ToArray();
            }

            // East 10, 2.5, 4 has mean 5.5 and squared deviations 31.5, so 31.5 / 2 = 15.75; West
            // 5, 7 gives 2 / 1 = 2.
            Assert.Equal(new[] { 15.75, 2 }, Column(new SummarizationRegularField { FieldName = "Region" }, DashboardAggregationType.Variance));
            // January is 10 + 5 = 15, February 2.5, and March 7 + 4 = 11.
            Assert.Equal(new[] { 15, 2.5, 11 }, Column(new SummarizationDateField { FieldName = "Date", DateAggregationType = DashboardDateAggregationType.Month }, DashboardAggregationType.Sum));
        }

        /// <summary>
        /// With the legacy cache, StDev and Variance by region run on the cache, leaving out empty
        /// values.
        /// </summary>
        [Fact]
        public void LegacyCacheStDevAndVarianceByRegion()
        {
            var context = CreateContext(Root);
            context.Settings.General.IsLegacyCacheEnabled = true;
            // A cache folder made by the other provider is emptied on opening, so the legacy cache has its own.
            context.Settings.General.CachePath = Path.Combine(Root, "legacy-cache");
            // West's last amount is empty and must be left out of both statistics.
            var file = CreateFile("sales.csv", "Region,Amount\nEast,10\nWest,5\nEast,2.5\nWest,7\nEast,4\nWest,\n");
            var spec = new TabularDataSpec { DataSourceItem = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = ExpressionJobTests.CsvDs.Id, Title = "sales", HasTabularData = true, ResourceItem = file },
                SummarizationSpec = new SummarizationSpec { HideGrandTotalRow = true } };
            spec.Fields.AddRange(new[] { new Field("Region", DashboardDataType.String), new Field("Amount", DashboardDataType.Number) });
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.StDev });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Variance });
            IDataTable table = GetWidgetTable(context, new Widget { Id = "w1", DataSpec = spec }, ExpressionJobTests.CsvDs);

            // Rows East then West, columns StDev then Variance. East 10, 2.5, 4 gives 15.75, root
            // 3.968627; West 5, 7 gives 2, root 1.4142136. Counting the empty value as 0 would
            // give 5, 7, 0 and variance 13 instead.
            Assert.Equal(new[] { 3.968627, 15.75, 1.4142136, 2 }, new[] { 0, 1 }.SelectMany(r => new[] { 1, 2 }.Select(c => Math.Round(Convert.ToDouble(table.GetValue(r, c)), 7))));
        }

        /// <summary>
        /// With the total column hidden, the Grand Total row of a pivot by Region and Product holds
        /// each product's own total.
        /// </summary>
        [Fact]
        public void PivotWithTotalColumnHiddenTotalsEachColumn()
        {
            var spec = new TabularDataSpec { DataSourceItem = ExpressionJobTests.CsvItem("Region,Product,Amount\nEast,Apple,10\nWest,Apple,5\nEast,Banana,2.5\nWest,Cherry,7\n"),
                SummarizationSpec = new SummarizationSpec { HideGrandTotalCol = true } };
            spec.Fields.AddRange(new[] { new Field("Region", DashboardDataType.String), new Field("Product", DashboardDataType.String), new Field("Amount", DashboardDataType.Number) });
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Columns.Add(new SummarizationRegularField { FieldName = "Product" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            IDataTable table = GetWidgetTable(ExpressionJobTests.Ctx(), new Widget { Id = "w1", DataSpec = spec }, ExpressionJobTests.CsvDs);

            // The East and West rows come first, so the Grand Total row sits at index 2.
            Assert.Equal("Grand Total", table.GetValue(2, 0));
            // Apple is 10 + 5 = 15, Banana 2.5 and Cherry 7. ColumnCount - 1 covers every column
            // after Region, so with the total column hidden there must be exactly three.
            Assert.Equal(new[] { 15, 2.5, 7 }, Enumerable.Range(1, table.ColumnCount - 1).Select(c => Convert.ToDouble(table.GetValue(2, c))));
        }

        /// <summary>
        /// With the second engine, a count-distinct calculated field, a pivot's Grand Total row with
        /// the total column hidden and a Top 2 value filter give what the rows give.
        /// </summary>
        [Fact]
        public void SecondEngineCountsDistinctTotalsColumnsAndFiltersValues()
        {
            DataSourceItem item = ExpressionJobTests.CsvItem("Region,Product,Amount\nEast,Apple,10\nWest,Apple,5\nEast,Banana,2.5\nWest,Cherry,7\nNorth,Banana,4\nSouth,Cherry,1\n");
            // Each call builds a new spec on the shared item, with Region as the row, any
            // calculated fields added and a new context with the second engine on.
            IDataTable Widget(Action<SummarizationSpec> configure, params Field[] calculated)
            {
                var spec = new TabularDataSpec { DataSourceItem = item, SummarizationSpec = new SummarizationSpec() };
                spec.Fields.AddRange(new[] { new Field("Region", DashboardDataType.String), new Field("Product", DashboardDataType.String), new Field("Amount", DashboardDataType.Number) }.Concat(calculated));
                spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
                configure(spec.SummarizationSpec);
                DataLayerContext context = ExpressionJobTests.Ctx();
                context.Settings.General.NewLocalProcessingEnabled = true;
                return GetWidgetTable(context, new Widget { Id = "w1", DataSpec = spec }, ExpressionJobTests.CsvDs);
            }

            // Regions is a count of distinct Region values under Max. The last row, the Grand
            // Total, must show 4, the distinct regions of the whole data rather than of one group.
            IDataTable regions = Widget(s => s.Values.Add(new SummarizationValueField { FieldName = "Regions", AggregationType = DashboardAggregationType.Max }),
                new Field("Regions", DashboardDataType.Number) { IsCalculated = true, Expression = "countdistinct([Region])" });
            Assert.Equal(4, Convert.ToDouble(regions.GetValue(regions.RowCount - 1, 1)));

            IDataTable pivot = Widget(s =>
            {
                s.HideGrandTotalCol = true;
                s.Columns.Add(new SummarizationRegularField { FieldName = "Product" });
                s.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            });
            // The four regions East, North, South and West come before the Grand Total, which
            // therefore sits at index 4.
            Assert.Equal("Grand Total", pivot.GetValue(4, 0));
            // Apple is 10 + 5 = 15, Banana 2.5 + 4 = 6.5 and Cherry 7 + 1 = 8.
            Assert.Equal(new[] { 15, 6.5, 8 }, Enumerable.Range(1, pivot.ColumnCount - 1).Select(c => Convert.ToDouble(pivot.GetValue(4, c))));

            IDataTable top = Widget(s => s.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum,
                Filter = new NumberFilter { FilterType = DashboardFilterEnumType.FilterByRule, RuleType = DashboardNumberRuleType.TopItems, Value = 2 } }));
            // The sums are East 12.5, West 12, North 4 and South 1, so Top 2 keeps East and West.
            Assert.Equal(new Dictionary<string, double> { ["East"] = 12.5, ["West"] = 12 }, ExpressionJobTests.ToDictionary(top));
        }

        /// <summary>
        /// Types are inferred from rows spread over the whole file, so a region column holding
        /// numbers in its first thousand rows and names after them stays text.
        /// </summary>
        [Fact]
        public void CsvTypesAreInferredFromTheWholeFile()
        {
            // 2000 rows: the first 1000 regions are the text 1 and the last 1000 are East, each
            // row with amount 1.
            var file = CreateFile("sales.csv", "Region,Amount\n" + string.Concat(Enumerable.Range(0, 2000).Select(i => (i < 1000 ? "1" : "East") + ",1\n")));
            var item = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = ExpressionJobTests.CsvDs.Id, Title = "sales", HasTabularData = true, ResourceItem = file };

            var sums = SumByRegion(CreateContext(Root), item, ExpressionJobTests.CsvDs, LocalDs);

            // East keeps its 1000 rows of 1 only if Region stays text; the first thousand rows
            // alone hold nothing but numbers.
            Assert.Equal(1000, sums["East"]);
        }

        /// <summary>
        /// A last-quarters indicator sums each of the last two whole quarters.
        /// </summary>
        [Fact]
        public void LastQuartersIndicatorSumsEachQuarter()
        {
            // First day of the current UTC quarter; in May, for example, the month is (5 - 1) / 3
            // * 3 + 1 = 4, so April 1.
            DateTime quarter = new DateTime(DateTime.UtcNow.Year, (DateTime.UtcNow.Month - 1) / 3 * 3 + 1, 1);
            var spec = new TabularDataSpec { DataSourceItem = ExpressionJobTests.CsvItem("Date,Amount\n"
                + string.Concat(Enumerable.Range(1, 6).Select(m => quarter.AddMonths(m - 7).AddDays(14).ToString("yyyy-MM-dd") + "," + m + "\n"))) };
            spec.Fields.AddRange(new[] { new Field("Date", DashboardDataType.Date), new Field("Amount", DashboardDataType.Number) });
            var indicator = new IndicatorVisualizationDataSpec { IndicatorType = DashboardIndicatorVisualizationType.LastQuarters,
                Date = new DimensionColumnSpec { SummarizationField = new SummarizationDateField { FieldName = "Date" } },
                Value = new List<MeasureColumnSpec> { new MeasureColumnSpec { SummarizationField = new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum } } } };

            IDataTable table = GetWidgetTable(ExpressionJobTests.Ctx(), new Widget { Id = "w1", DataSpec = spec, VisualizationDataSpec = indicator }, ExpressionJobTests.CsvDs);

            // The two whole quarters before the current one come oldest first: October to December
            // sum 1 + 2 + 3 = 6, and January to March 4 + 5 + 6 = 15.
            Assert.Equal(new[] { 6.0, 15 }, Enumerable.Range(0, table.ColumnCount).Select(c => Convert.ToDouble(table.GetValue(0, c))));
        }
}
}
