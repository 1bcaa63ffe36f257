/*
 * Tests the server end to end over HTTP, the way a client would use it. One ServerFixture starts
 * the program on a free loopback port, over a fresh temp folder that holds a CSV file and a SQLite
 * database with the same three sales rows, plus a sign-in stub that acts as the OAuth provider.
 * Every test in ServerTests shares that one running server, so data sources, credentials and
 * datasets added by one test stay registered for the others. For that reason each test adds the
 * data sources it needs itself. Most tests build a model request, serialise it with ToJson, post
 * it through Call and compare the JSON answer to sums worked out from the rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;
using Infragistics.Server;
using Microsoft.AspNetCore.Builder;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Reveal.Sdk.Data;
using SkiaSharp;
using Xunit;

// The data layer registers data source factories in a table shared by every context.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Infragistics.Server.Tests
{
    /// <summary>
    /// The program on a free port of 127.0.0.1, over a folder with a CSV file and a SQLite database.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// A new folder for each fixture, named with a GUID in the N format (hex with no dashes),
        /// so runs never see files left by an earlier run.
        /// </summary>
        public readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "srv_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Its base address is set only after the app has started, so requests go to the port the
        /// server actually bound.
        /// </summary>
        public readonly HttpClient Client;
        public readonly CloudServerStub.CloudServer SignIn;
        private readonly WebApplication app;

        /// <summary>
        /// The setup order matters. The data files must exist, and the stub must be running for its
        /// URL to be known, before Program.Create reads the arguments.
        /// </summary>
        public ServerFixture()
        {
            Directory.CreateDirectory(DataDirectory);
            // East appears twice (10 and 2.5) and West once (5), so a sum by region gives
            // East=12.5, West=5 and a grand total of 17.5. The SQLite table below holds the same
            // rows, so both can be checked against the same numbers.
            File.WriteAllText(Path.Combine(DataDirectory, "sales.csv"), "Region,Amount\nEast,10\nWest,5\nEast,2.5\n");
            using (var conn = new SqliteConnection("Data Source=" + Path.Combine(DataDirectory, "sales.db")))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandText = "CREATE TABLE sales (Region TEXT, Amount REAL); INSERT INTO sales VALUES ('East', 10), ('West', 5), ('East', 2.5);";
                cmd.ExecuteNonQuery();
            }
            SignIn = new CloudServerStub.CloudServer(DataDirectory);
            // Port 0 lets the OS pick a free port, so test runs don't clash. The
            // OAuth:BOXPROVIDER:* keys feed the loop in Program.Create that registers both
            // provider and client-app settings under that key. No Scope or RedirectUri is given,
            // so those settings stay unset.
            app = Program.Create(new[] { "--port", "0", "--data", DataDirectory, "--OAuth:BOXPROVIDER:AuthUrl=" + SignIn.BaseUrl + "/authorize",
                "--OAuth:BOXPROVIDER:TokenUrl=" + SignIn.BaseUrl + "/token", "--OAuth:BOXPROVIDER:ClientId=client1", "--OAuth:BOXPROVIDER:ClientSecret=secret1" });
            // This blocks until the server is listening, so the first request in a test cannot
            // arrive before it is ready.
            app.StartAsync().Wait();
            Client = new HttpClient { BaseAddress = new Uri(app.Urls.First()) };
        }

        /// <summary>
        /// This does not check the status, so tests of errors or binary exports can inspect the raw
        /// response themselves.
        /// </summary>
        public HttpResponseMessage Send(string path, object body)
        {
            // A string body is sent exactly as given, which lets tests post example request files
            // and deliberately odd JSON. Any other value, null included, is serialised with
            // Json.NET.
            string text = body is string ? (string)body : JsonConvert.SerializeObject(body);
            return Client.PostAsync(path, new StringContent(text, Encoding.UTF8, "application/json")).Result;
        }

        public JToken Call(string operation, object body)
        {
            HttpResponseMessage response = Send("/api/" + operation, body);
            string text = response.Content.ReadAsStringAsync().Result;
            // The answer body becomes the failure message, so a failed operation shows the
            // server's {"Error": ...} text rather than just a status code.
            Assert.True(response.IsSuccessStatusCode, text);
            return JToken.Parse(text);
        }

        public void Dispose()
        {
            // The app is stopped before the stub is disposed, so nothing served by the app calls
            // the stub after it is gone.
            app.StopAsync().Wait();
            SignIn.Dispose();
        }
    }

    public class ServerTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public ServerTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// The local-files source, whose items are file URIs such as local:sales.csv. Its
        /// Description "Files" is what the describe test expects to get back as the Title.
        /// </summary>
        private static readonly DataSource LocalDs = new DataSource { Id = ProviderKeys.LocalDataKey, Provider = ProviderKeys.LocalFileProviderKey, Description = "Files" };
        private static readonly DataSource CsvDs = new DataSource { Id = ProviderKeys.CSVDataSourceKey, Provider = ProviderKeys.CSVProviderKey };

        /// <summary>
        /// Builds a file item in two levels. The CSV item names the local file as its ResourceItem,
        /// and the file's URI property is the same as its Id. The CSV provider needs both data
        /// sources, CSV and local, in the request context to read the file.
        /// </summary>
        private static DataSourceItem CsvItem()
        {
            var file = new DataSourceItem { Id = "local:sales.csv", DataSourceId = LocalDs.Id, Title = "sales.csv" };
            file.Properties.SetObjectValue("URI", file.Id);
            return new DataSourceItem { Id = "sales", DataSourceId = CsvDs.Id, Title = "sales", HasTabularData = true, ResourceItem = file };
        }

        /// <summary>
        /// A pivot with one row per Region and the Sum of Amount as its value. Every tabular test
        /// reuses it with a different item, so each can be checked against the same expected sums.
        /// </summary>
        private static Widget SumByRegion(BaseDataSourceItem item)
        {
            var spec = new TabularDataSpec { DataSourceItem = item };
            spec.Fields.Add(new Field("Region", DashboardDataType.String));
            spec.Fields.Add(new Field("Amount", DashboardDataType.Number));
            spec.SummarizationSpec = new SummarizationSpec();
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            return new Widget { Id = "w1", Title = "By region", DataSpec = spec };
        }

        /// <summary>
        /// Passes the data sources in as the widget context, because the server resolves an item's
        /// DataSourceId against the sources sent with the request.
        /// </summary>
        private static Dictionary<string, object> Request(Widget widget, params BaseDataSource[] dataSources)
        {
            return new WidgetDataRequest(widget, new WidgetContext { DataSources = new List<BaseDataSource>(dataSources) }).ToJson();
        }

        /// <summary>
        /// The rows of a widget data answer as "Region=sum" texts.
        /// </summary>
        private static string[] Sums(JToken result)
        {
            // The first data column holds the row labels and the second holds the summed values.
            // Zip pairs them up and stops at the shorter list. For example, labels [East, West,
            // Grand Total] with values [12.5, 5, 17.5] give East=12.5 and so on.
            JToken columns = result["Table"]["DataColumns"];
            return columns[0]["Labels"].Zip(columns[1]["Values"], (label, value) => label + "=" + value).ToArray();
        }

        [Fact]
        public void CsvWidgetDataSumsAmountByRegion()
        {
            server.Call("AddDataSource", new { DataSource = LocalDs.ToJson() });
            server.Call("AddDataSource", new { DataSource = CsvDs.ToJson() });
            JToken fields = server.Call("GetSchema", new ProviderSchemaRequest(new RequestContext(new List<BaseDataSource> { CsvDs, LocalDs }), CsvItem(), null).ToJson());
            Assert.Contains(fields, f => (string)f["FieldName"] == "Amount");

            JToken result = server.Call("GetDataForWidget", Request(SumByRegion(CsvItem()), CsvDs, LocalDs));

            Assert.Equal(new[] { "East=12.5", "West=5", "Grand Total=17.5" }, Sums(result));
        }

        [Fact]
        public void RestWidgetDataSumsTheJsonThatTheUrlServes()
        {
            // Starting and then stopping a TcpListener on port 0 is a way to learn a free port
            // number, since HttpListener needs a fixed prefix.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            string root = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using var listener = new System.Net.HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            System.Threading.Tasks.Task.Run(() =>
            {
                // Serves the example sales.json for every request, whatever its path. The expected
                // sums below come from that file's rows, which include North=7, for a grand total
                // of 24.5.
                while (listener.IsListening)
                {
                    System.Net.HttpListenerContext c = listener.GetContext();
                    byte[] data = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "examples", "sales.json"));
                    c.Response.OutputStream.Write(data, 0, data.Length);
                    c.Response.Close();
                }
            });
            // the example requests, with the REST data source pointed at the listener
            Func<string, string> example = name => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "examples", "requests", name)).Replace("http://127.0.0.1:8000/", root);
            // The example requests point at port 8000, and the Replace above moves them to the
            // listener, so the REST provider fetches from this test.
            server.Call("AddDataSource", example("add-json.json"));
            server.Call("AddDataSource", example("add-rest.json"));

            JToken result = server.Call("GetDataForWidget", example("widget-rest.json"));

            Assert.Equal(new[] { "East=12.5", "North=7", "West=5", "Grand Total=24.5" }, Sums(result));
        }

        [Fact]
        public void SqliteWidgetDataSumsAmountByRegion()
        {
            var sqlite = new RVSQLiteDataSource { Id = "sqlite1", Title = "Sales db", ConnectionString = "Data Source=" + Path.Combine(server.DataDirectory, "sales.db") };
            // The SDK-side SQLite source is turned into a model data source, so the server gets
            // the same JSON shape as any other source. The item's Table property names the table
            // to read.
            BaseDataSource ds = sqlite.CreateModelDataSource();
            server.Call("AddDataSource", new { DataSource = ds.ToJson() });
            var item = new DataSourceItem { Id = "sales", DataSourceId = ds.Id, Title = "sales", HasTabularData = true };
            item.Properties.SetObjectValue("Table", "sales");

            JToken result = server.Call("GetDataForWidget", Request(SumByRegion(item), ds));

            Assert.Equal(new[] { "East=12.5", "West=5", "Grand Total=17.5" }, Sums(result));
        }

        [Fact]
        public void XmlaEditorListsTheCubeOfASqliteTable()
        {
            // The same sales.db reached through the SQLite provider's XMLA key, which presents the
            // table as a cube.
            var ds = new DataSource { Id = "sqlite2", Provider = Infragistics.Reveal.Providers.SQLite.SQLiteProvider.XmlaProviderKey };
            ds.Properties.SetObjectValue("ConnectionString", "Data Source=" + Path.Combine(server.DataDirectory, "sales.db"));
            var item = new DataSourceItem { Id = "sales", DataSourceId = ds.Id, Title = "sales" };
            item.Properties.SetObjectValue("Table", "sales");
            var cube = new { DataSource = ds.ToJson(), DataSourceItem = item.ToJson() };
            server.Call("AddDataSource", new { DataSource = ds.ToJson() });

            JToken dimensions = server.Call("GetDimensions", cube);
            // Uses the first dimension before the Single checks below. So if no dimension comes
            // back, the test fails here with an index error.
            JToken hierarchies = server.Call("GetXmlaHierarchies", new { DataSource = ds.ToJson(), DataSourceItem = item.ToJson(), DimensionUniqueName = (string)dimensions[0]["UniqueName"] });
            JToken measures = server.Call("GetMeasures", cube);
            // The search term "reg" matches only part of the name, and the answer is expected to
            // contain an entry keyed by the hierarchy's name.
            JToken found = server.Call("SearchXmlaDimensionElements", new { DataSource = ds.ToJson(), DataSourceItem = item.ToJson(), SearchTerm = "reg" });
            // The table is shown as one dimension, Columns, with one hierarchy for the text column
            // Region and one measure for the numeric column Amount.
            Assert.Equal("Columns", (string)dimensions.Single()["UniqueName"]);
            Assert.Equal("Region", (string)hierarchies.Single()["UniqueName"]);
            Assert.Equal("Amount", (string)measures.Single()["UniqueName"]);
            Assert.NotNull(found["Region"]);
        }

        [Fact]
        public void XmlaWidgetDataOfASqliteTableSumsAmountByRegion()
        {
            var ds = new DataSource { Id = "sqlite3", Provider = Infragistics.Reveal.Providers.SQLite.SQLiteProvider.XmlaProviderKey };
            ds.Properties.SetObjectValue("ConnectionString", "Data Source=" + Path.Combine(server.DataDirectory, "sales.db"));
            var item = new DataSourceItem { Id = "sales", DataSourceId = ds.Id, Title = "sales" };
            item.Properties.SetObjectValue("Table", "sales");
            server.Call("AddDataSource", new { DataSource = ds.ToJson() });
            var spec = new XmlaDataSpec { DataSourceItem = item };
            spec.Rows.Add(new XmlaHierarchy { UniqueName = "Region" });
            spec.Measures.Add(new XmlaMeasure { UniqueName = "Amount" });

            JToken result = server.Call("GetDataForWidget", Request(new Widget { Id = "w2", Title = "Cube", DataSpec = spec }, ds));

            // The XMLA answer has no Grand Total row, unlike the tabular answers, so only the two
            // regions are expected.
            Assert.Equal(new[] { "East=12.5", "West=5" }, Sums(result));
        }

        [Fact]
        public void JsonParameterValuesAnswerAnEmptyList()
        {
            var ds = new DataSource { Id = "__JSON", Provider = ProviderKeys.JsonProviderKey };
            server.Call("AddDataSource", new { DataSource = ds.ToJson() });
            var item = new DataSourceItem { Id = "sales", DataSourceId = ds.Id, Title = "sales", HasTabularData = true };

            // Runs on another task with a time limit, so a server that never answers fails this
            // test rather than hanging the whole run.
            var answer = System.Threading.Tasks.Task.Run(() => server.Call("GetParameterValues", new { DataSource = ds.ToJson(), DataSourceItem = item.ToJson() }));

            Assert.True(answer.Wait(5000), "no answer within 5 seconds");
            Assert.Empty(answer.Result);
        }

        [Fact]
        public void InMemoryWidgetDataSumsAmountByRegion()
        {
            // The dataset has to be registered under its DatasetId first. The data source item
            // below names it through its DatasetId property, and has no file or table of its own.
            server.Call("AddInMemoryDataset", new
            {
                DatasetId = "sales",
                Columns = new[] { new { Name = "Region", Type = "String" }, new { Name = "Amount", Type = "Number" } },
                Rows = new object[] { new object[] { "East", 10 }, new object[] { "West", 5 }, new object[] { "East", 2.5 } }
            });
            var ds = new DataSource { Id = ProviderKeys.InMemoryDataSourceKey, Provider = ProviderKeys.InMemoryProviderKey };
            server.Call("AddDataSource", new { DataSource = ds.ToJson() });
            var item = new DataSourceItem { Id = "sales", DataSourceId = ds.Id, HasTabularData = true };
            item.Properties.SetObjectValue("DatasetId", "sales");

            JToken result = server.Call("GetDataForWidget", Request(SumByRegion(item), ds));

            Assert.Equal(new[] { "East=12.5", "West=5", "Grand Total=17.5" }, Sums(result));
        }

        [Fact]
        public void FieldFilterValuesAndCreatedWidgetComeFromTheFile()
        {
            server.Call("AddDataSource", new { DataSource = LocalDs.ToJson() });
            server.Call("AddDataSource", new { DataSource = CsvDs.ToJson() });
            var context = new WidgetContext { DataSources = new List<BaseDataSource> { CsvDs, LocalDs } };

            // Four ways of reading the distinct Region values out of the same CSV. Field values
            // and quick-filter values are read from Value, and global-filter values from Label.
            JToken values = server.Call("GetWidgetFieldValues", new WidgetFieldDataRequest(SumByRegion(CsvItem()), context, "Region").ToJson());
            JToken widget = server.Call("CreateWidget", new CreateWidgetRequest(new RequestContext(new List<BaseDataSource> { CsvDs, LocalDs }), CsvItem()).ToJson());

            Widget regionWidget = SumByRegion(CsvItem());
            JToken quickFilter = server.Call("GetQuickFilterData", new QuickFilterDataRequest(regionWidget, new QuickFilter { FieldName = "Region" }, context).ToJson());
            var globalFilter = new TabularGlobalFilter { Id = "g1", Title = "Region", DataSpec = (TabularDataSpec)regionWidget.DataSpec, SelectedFieldName = "Region" };
            JToken globalValues = server.Call("GetGlobalFilterData", new GlobalFilterDataRequest(globalFilter,
                new GlobalFilterContext { DataSources = new List<BaseDataSource> { CsvDs, LocalDs }, GlobalFilters = new List<GlobalFilter>() }).ToJson());

            Assert.Equal(new[] { "East", "West" }, values["Values"].Select(v => (string)v["Value"]));
            Assert.Equal(new[] { "East", "West" }, quickFilter["Values"].Select(v => (string)v["Value"]));
            Assert.Equal(new[] { "East", "West" }, globalValues["Values"].Select(v => (string)v["Label"]));
            // A widget created from the item gets its fields in the same order as the CSV header.
            Assert.Equal(new[] { "Region", "Amount" }, widget["DataSpec"]["Fields"].Select(f => (string)f["FieldName"]));
        }

        [Fact]
        public void DashboardExportsComeBackAsFiles()
        {
            // A 40×30 red bitmap stands in for a chart capture. Its width is how the PNG export is
            // recognised when it comes back.
            var capture = new SKBitmap(40, 30);
            capture.Erase(SKColors.Red);
            var captures = new CPList { new RPExportDataObject(RPExportDataObjectType.Image, "Chart", null, capture) };
            var export = new RPExportDashboardObject("pdf", "Sales", "Sales dashboard", new CPList(), new CPList(), captures, "", "tester", "en", "UTC").ToJson();

            // Send does not check the status, so these formats are identified by their leading
            // bytes: %PDF for PDF, and PK for the pptx, which is a zip archive.
            byte[] pdf = server.Send("/export/pdf", export).Content.ReadAsByteArrayAsync().Result;
            byte[] pptx = server.Send("/export/pptx", export).Content.ReadAsByteArrayAsync().Result;
            byte[] png = server.Send("/export/png", export).Content.ReadAsByteArrayAsync().Result;
            // For CSV, only a success status is checked.
            HttpResponseMessage csv = server.Send("/export/csv", export);

            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            Assert.Equal("PK", Encoding.ASCII.GetString(pptx, 0, 2));
            Assert.Equal(40, SKBitmap.Decode(png).Width);
            Assert.True(csv.IsSuccessStatusCode);
        }

        /// <summary>
        /// Widget data of the Sales sheet of the example sales.xlsx, and the xlsx export of a
        /// table with its chart, loaded back as a workbook.
        /// </summary>
        [Fact]
        public void SpreadsheetWidgetDataAndXlsxExport()
        {
            // Overwrite is on, so the copy succeeds even if book.xlsx is already in the shared
            // data folder.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "examples", "sales.xlsx"), Path.Combine(server.DataDirectory, "book.xlsx"), true);
            var excelDs = new DataSource { Id = ProviderKeys.ExcelDataSourceKey, Provider = ProviderKeys.ExcelProviderKey };
            server.Call("AddDataSource", new { DataSource = LocalDs.ToJson() });
            server.Call("AddDataSource", new { DataSource = excelDs.ToJson() });
            var file = new DataSourceItem { Id = "local:book.xlsx", DataSourceId = LocalDs.Id, Title = "book.xlsx" };
            file.Properties.SetObjectValue("URI", file.Id);
            // The sheet item refers to the workbook file in the same two-level way as CsvItem. It
            // picks the worksheet through its Sheet property, and its Id combines the file name
            // and the sheet name.
            var sheet = new DataSourceItem { Id = "book.xlsx|Sales", DataSourceId = excelDs.Id, Title = "Sales", HasTabularData = true, ResourceItem = file };
            sheet.Properties.SetObjectValue("Sheet", "Sales");

            JToken result = server.Call("GetDataForWidget", Request(SumByRegion(sheet), excelDs, LocalDs));
            Assert.Equal(new[] { "East=12.5", "North=7", "West=5", "Grand Total=24.5" }, Sums(result));

            string export = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "examples", "requests", "export-xlsx.json"));
            HttpResponseMessage response = server.Send("/export/xlsx", export);
            Assert.True(response.IsSuccessStatusCode, response.Content.ReadAsStringAsync().Result);
            byte[] xlsx = response.Content.ReadAsByteArrayAsync().Result;
            var rows = new SheetRows();
            XlsxBook book = XlsxBook.CreateFromStream("export.xlsx", null, new MemoryStream(xlsx), null);
            // Reads the exported sheet "Amount by region" row by row into SheetRows. Start returns
            // true when reading succeeds.
            Assert.True(new XlsxSheetStreamReader(book, book.GetIndexOfSheetWithName("Amount by region"), null, false, false, rows).Start());
            // 5.0.Equals matches only a boxed double, so the exported amount must be read back as
            // a number, not as text.
            Assert.Contains(rows.Values, row => "West".Equals(row[0]) && 5.0.Equals(row[1]));
            // The workbook must contain a chart part as well as the table.
            using (var zip = new System.IO.Compression.ZipArchive(new MemoryStream(xlsx)))
                Assert.Contains(zip.Entries, e => e.FullName.StartsWith("xl/charts/chart"));
        }

        /// <summary>
        /// Collects every row that the xlsx reader reports. Each row is stored as a copy, so later
        /// changes to the passed array do not alter stored rows.
        /// </summary>
        private class SheetRows : XlsxSheetStreamReaderDelegate
        {
            public readonly List<object[]> Values = new List<object[]>();
            public void DidStartSheet(XlsxBiDimRange dimension) { }
            public void DidFindRow(int rowIndex, object[] rowData) { Values.Add((object[])rowData.Clone()); }
        }

        [Fact]
        public void UnknownOperationAnswersWithAnError()
        {
            // The sign-in stub isn't involved here. Serve in Program turns the exception into
            // status 500 with a JSON Error message, and that message names the operation.
            HttpResponseMessage response = server.Send("/api/NoSuchOperation", "{}");
            Assert.Equal(500, (int)response.StatusCode);
            Assert.Contains("NoSuchOperation", response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void DataSourcesAndItemsAreAddedListedAndDescribed()
        {
            // AddDataSource answers with the id of the source, which shows that LocalDataKey is
            // __LOCAL.
            Assert.Equal("__LOCAL", (string)server.Call("AddDataSource", new { DataSource = LocalDs.ToJson() }));

            Assert.Contains(server.Call("GetDataSourcesAvailableForSelection", null), ds => (string)ds["Id"] == "__LOCAL");
            // The Title comes back from the Description that was set when the source was added.
            Assert.Equal("Files", (string)server.Call("GetDataSourceInfo", new { DataSourceId = "__LOCAL" })["Title"]);
            // Adding an item sends the item together with its own source and the resource source
            // that holds its file. The listing below is then expected to include an item whose
            // source is the CSV provider.
            server.Call("AddDataSourceItem", new { DataSourceItem = CsvItem().ToJson(), DataSource = CsvDs.ToJson(), ResourceDataSource = LocalDs.ToJson() });
            Assert.Contains(server.Call("GetDataSourceItemsAvailableForSelection", null), i => (string)i["DataSource"]["ProviderType"] == ProviderKeys.CSVProviderKey);
        }

        [Fact]
        public void CredentialsAreSavedQueriedAndAssociated()
        {
            // SaveCredentials answers with the new identifier. The user name becomes the label,
            // and IncludeUserPassword is needed for these credentials to be listed.
            string id = (string)server.Call("SaveCredentials", new { Credential = new { UserName = "bob", Password = "secret" } });

            Assert.Equal("bob", (string)server.Call("GetCredentialsInfo", new { CredentialsId = id })["Label"]);
            Assert.Contains(server.Call("QueryCredentials", new { IncludeUserPassword = true }), c => (string)c["Identifier"] == id);
            // Only a success status is checked for the association.
            server.Call("AssociateCredentials", new { CredentialsId = id, DataSourceId = "__LOCAL" });
        }

        [Fact]
        public void OAuthSignInSavesTheTokenAsCredentials()
        {
            // The client_id in the URL comes from the OAuth:BOXPROVIDER:ClientId argument given to
            // the fixture.
            string url = (string)server.Call("GetOAuthAuthorizationUrl", new { ProviderKey = "BOXPROVIDER", RedirectUri = "http://127.0.0.1/done" });
            Assert.Contains("client_id=client1", url);
            // With redirects turned off, the Location sent by the stub's authorize endpoint is
            // kept as the final URL a browser would have landed on.
            var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            string finalUrl = browser.GetAsync(url).Result.Headers.Location.ToString();

            // The code in the final URL is exchanged at the stub's token endpoint. The resulting
            // token is saved as credentials, listed under the provider key when IncludeOAuth is
            // set.
            string id = (string)server.Call("SaveOAuthCredentials", new { ProviderKey = "BOXPROVIDER", FinalUrl = finalUrl, RedirectUri = "http://127.0.0.1/done" });

            Assert.Contains(server.Call("QueryCredentials", new { ProviderKey = "BOXPROVIDER", IncludeOAuth = true }), c => (string)c["Identifier"] == id);
            // The stub is expected to have seen exactly one authorization_code grant, from the
            // exchange above.
            Assert.Equal(1, server.SignIn.Grants["authorization_code"]);
        }

        [Fact]
        public void MetadataBrowsingListsTheDataFiles()
        {
            server.Call("AddDataSource", new { DataSource = LocalDs.ToJson() });
            server.Call("AddDataSource", new { DataSource = CsvDs.ToJson() });
            // Browsing starts at the local source's root item. Its children list the files in the
            // data folder, each tied to the provider that reads it.
            JToken root = server.Call("GetRoot", new { DataSourceId = "__LOCAL" });

            JToken children = server.Call("GetChildren", new { DataSourceId = "__LOCAL", ParentItem = root });

            JToken csv = children.Single(c => (string)c["DisplayName"] == "sales.csv");
            Assert.Equal(ProviderKeys.CSVProviderKey, (string)csv["DataSource"]["Provider"]);
            Assert.True((bool)server.Call("GetProviderMetadata", new { ProviderKey = ProviderKeys.LocalFileProviderKey })["IsResourceBased"]);
            // The parameters are asked for with the child item exactly as GetChildren returned it,
            // and the CSV provider is expected to offer a DateFormat option.
            JToken parameters = server.Call("GetMetadataParameters", new { DataSourceId = CsvDs.Id, DataSourceItem = csv["DataSourceItem"] });
            Assert.Contains(parameters, p => (string)p["Name"] == "DateFormat");
            // Only a success status is checked for the connection test.
            server.Call("VerifyConnection", new { DataSource = LocalDs.ToJson() });
        }
    }
}
