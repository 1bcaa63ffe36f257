using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Xunit;

namespace Infragistics.Tests
{
    public class WidgetDataJobTests
    {
        internal static DataLayerContext CreateContext(string rootDirectory)
        {
            var editorSupport = new EditorSupportService();
            var context = new DataLayerContext(false, editorSupport);
            context.SetCachingService(new CachingService(context, new InMemoryCacheStorage("tabular")));
            context.Settings.GetProviderSettings(ProviderKeys.LocalFileProviderKey).SetProperty("RootDirectory", rootDirectory);
            return context;
        }

        /// <summary>
        /// Sum of Amount by Region for the item, read through the data layer service.
        /// </summary>
        internal static Dictionary<string, double> SumByRegion(DataLayerContext context, BaseDataSourceItem item, params BaseDataSource[] dataSources)
        {
            var spec = new TabularDataSpec { DataSourceItem = item };
            spec.Fields.Add(new Field("Region", DashboardDataType.String));
            spec.Fields.Add(new Field("Amount", DashboardDataType.Number));
            spec.SummarizationSpec = new SummarizationSpec();
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            var widget = new Widget { Id = "w1", DataSpec = spec };
            var request = new WidgetDataRequest(widget, new WidgetContext { DataSources = new List<BaseDataSource>(dataSources) });

            IDataTableResult result = new NativeDataLayerService(new DataLayerService()).GetWidgetData(context, request).Result;

            IDataTable table = ((DataTableResult)result).Table;
            var sums = new Dictionary<string, double>();
            for (int r = 0; r < table.RowCount; r++)
            {
                sums[Convert.ToString(table.GetValue(r, 0))] = Convert.ToDouble(table.GetValue(r, 1));
            }
            return sums;
        }

        internal static List<Field> GetSchema(DataLayerContext context, BaseDataSourceItem item, params BaseDataSource[] dataSources)
        {
            var tcs = new System.Threading.Tasks.TaskCompletionSource<List<Field>>();
            var request = new ProviderSchemaRequest(new RequestContext(new List<BaseDataSource>(dataSources)), item, RequestCacheSettings.CreateNotOlderThanSettings(DateTime.Now.AddMinutes(-60)));
            new EditorSupportService().GetSchema(context, request, fields => tcs.SetResult(fields), error => tcs.SetException(new Exception(error.ErrorMessage + " " + error.NativeError)));
            return tcs.Task.Result;
        }

        private static string CreateFolder(string fileName, string content)
        {
            string dir = Path.Combine(Path.GetTempPath(), "t004_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, fileName), content);
            return dir;
        }

        private static readonly DataSource LocalDs = new DataSource { Id = ProviderKeys.LocalDataKey, Provider = ProviderKeys.LocalFileProviderKey };

        private static DataSourceItem FileItem(string fileName)
        {
            return new DataSourceItem { Id = "local:" + fileName, DataSourceId = LocalDs.Id, Title = fileName };
        }

        [Fact]
        public void CsvWidgetSumsAmountByRegion()
        {
            var context = CreateContext(CreateFolder("sales.csv", "Region,Amount\nEast,10\nWest,5\nEast,2.5\n"));
            var csvDs = new DataSource { Id = ProviderKeys.CSVDataSourceKey, Provider = ProviderKeys.CSVProviderKey };
            var item = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = csvDs.Id, Title = "sales", HasTabularData = true, ResourceItem = FileItem("sales.csv") };

            var sums = SumByRegion(context, item, csvDs, LocalDs);

            Assert.Equal(12.5, sums["East"]);
            Assert.Equal(5, sums["West"]);
        }

        [Fact]
        public void JsonWidgetSumsAmountByRegion()
        {
            var context = CreateContext(CreateFolder("sales.json", "[{\"Region\":\"East\",\"Amount\":10},{\"Region\":\"West\",\"Amount\":5},{\"Region\":\"East\",\"Amount\":2.5}]"));
            var jsonDs = new DataSource { Id = "__JSON", Provider = ProviderKeys.JsonProviderKey };
            var item = new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = jsonDs.Id, Title = "sales", HasTabularData = true, ResourceItem = FileItem("sales.json") };
            // The schema request finds the table in the JSON and stores its configuration in the item.
            List<Field> fields = GetSchema(context, item, jsonDs, LocalDs);
            Assert.Equal(new[] { "Region", "Amount" }, fields.ConvertAll(f => f.FieldName));

            var sums = SumByRegion(context, item, jsonDs, LocalDs);

            Assert.Equal(12.5, sums["East"]);
            Assert.Equal(5, sums["West"]);
        }
    }
}
