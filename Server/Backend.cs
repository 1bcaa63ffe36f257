/*
 * Hosts one data layer context and a backend over it, and serves HTTP calls by operation name. Run
 * reads the body as a JSON dictionary, takes the user from the X-User header, dispatches in Call
 * and writes the result as JSON after ToJsonValue. Export instead renders a dashboard to a
 * temporary file and streams it out. The in-memory dataset service and the item catalog are fields
 * shared by the context, the backend and the two host-only operations, so data added through Run
 * is visible to later calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Providers.Excel;
using Infragistics.ReportPlus.DataLayer.Providers.InMemory;
using Infragistics.Reveal;
using Infragistics.Reveal.E2Adapter;
using Infragistics.Reveal.Providers.SQLite;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Reveal.Sdk;
using Reveal.Sdk.Data;
using Reveal.Sdk.Data.Excel;

namespace Infragistics.Server
{
    /// <summary>
    /// The data layer with every provider registered, the credentials and data source catalogs,
    /// and the backend over them; Run answers one backend operation from its JSON arguments.
    /// </summary>
    public class Backend
    {
        private readonly DataLayerContext context;
        /// <summary>
        /// This instance is given to the context as its in-memory data, so AddInMemoryDataset fills
        /// what the in-memory provider reads.
        /// </summary>
        private readonly InMemoryDataService inMemoryData = new InMemoryDataService();
        /// <summary>
        /// Passed to the backend as its data source item catalog; AddDataSourceItem appends to it.
        /// </summary>
        private readonly InMemoryDataSourceItemCatalog dataSourceItems = new InMemoryDataSourceItemCatalog();
        private readonly IRevealBackend backend;

        public Backend(string dataDirectory, IOAuthSettingsRegistry oauthSettings)
        {
            var editorSupport = new EditorSupportService();
            context = new DataLayerContext(false, editorSupport);
            context.SetCachingService(new CachingService(context, new InMemoryCacheStorage("tabular")));
            context.ServiceLocatorFactory = new DefaultServiceLocatorFactory();
            context.InMemoryData = inMemoryData;
            context.Settings.GetProviderSettings(ProviderKeys.LocalFileProviderKey).SetProperty("RootDirectory", dataDirectory);
            context.RegisterProvider(SQLiteProvider.Create(), new RVSQLiteDataSourceFactory());
            context.RegisterProvider(SQLiteProvider.CreateXmlaPretender(), new RVSQLiteDataSourceFactory());
            context.RegisterProvider(new AsyncExcelDataProvider(), new RVExcelDataSourceFactory());
            // One credentials manager backs both the security layer and the backend, so
            // credentials saved through the backend are the ones the context's security layer
            // consults.
            var credentials = new CredentialsManagerImpl(new InMemoryCredentialCatalog(), context.DateTime, oauthSettings, context.TaskExecutor);
            context.SecurityLayer = new DefaultSecurityLayerService(credentials);
            backend = new RevealBackendImpl(editorSupport, new DataSourceManagerImpl(new InMemoryDataSourceCatalog()), credentials, context, dataSourceItems);
        }

        public async Task Run(string operation, HttpContext http)
        {
            // An empty or whitespace body becomes an empty dictionary, so operations without
            // arguments need no body, and missing keys are read by the helpers below.
            Dictionary<string, object> json = await ReadJson(http.Request);
            // A request without an X-User header runs with an empty user name.
            IRequestContext rc = new SimpleRequestContext(http.Request.Headers["X-User"].ToString());
            object result = await Call(operation, json, rc);
            http.Response.ContentType = "application/json";
            // The result is written only after Call completes, so a failing operation throws
            // before anything is written.
            await http.Response.WriteAsync(JsonConvert.SerializeObject(ToJsonValue(result)));
        }

        /// <summary>
        /// Each case builds its typed request from the JSON arguments and wraps the backend's task
        /// with R. R turns a Task&lt;T&gt; into Task&lt;object&gt; and a plain Task into a null
        /// result, so Run treats every operation alike.
        /// </summary>
        private Task<object> Call(string operation, Dictionary<string, object> json, IRequestContext rc)
        {
            switch (operation)
            {
                case "GetDataSourceItemsAvailableForSelection": return R(backend.GetDataSourceItemsAvailableForSelection(rc));
                case "VerifyConnection": return R(backend.VerifyConnection(DataSource(json), Str(json, "CredentialsId"), rc));
                case "GetDataSourceInfo": return R(backend.GetDataSourceInfo(Str(json, "DataSourceId"), rc));
                case "GetRoot": return R(backend.GetRoot(Str(json, "DataSourceId"), rc));
                case "GetChildren":
                    // When a full DataSource object is sent it is used directly; otherwise only
                    // DataSourceId is passed to the backend.
                    return json.ContainsKey("DataSource")
                        ? R(backend.GetChildren(new MetadataProviderChildrenRequest(DataSource(json), Item(json, "ParentItem"), JsonUtility.LoadBool(json, "ForceRefresh")), rc))
                        : R(backend.GetChildren(Str(json, "DataSourceId"), Item(json, "ParentItem"), JsonUtility.LoadBool(json, "ForceRefresh"), rc));
                case "GetMetadataParameters":
                    return json.ContainsKey("DataSource")
                        ? R(backend.GetMetadataParameters(new MetadataProviderParametersRequest(DataSource(json), DataSourceItem(json)), rc))
                        : R(backend.GetMetadataParameters(Str(json, "DataSourceId"), DataSourceItem(json), rc));
                case "GetParameterValues": return R(backend.GetParameterValues(new MetadataProviderParameterValuesRequest(DataSource(json), DataSourceItem(json)), rc));
                case "GetProviderMetadata": return R(backend.GetProviderMetadata(Str(json, "ProviderKey")));
                case "GetAdditionalMetadata": return R(backend.GetAdditionalMetadata(DataSource(json), Str(json, "CredentialsId"), Str(json, "ParameterName"), rc));
                case "SaveOAuthCredentials": return R(backend.SaveOAuthCredentials(Str(json, "ProviderKey"), Str(json, "FinalUrl"), Str(json, "RedirectUri"), rc));
                case "GetOAuthAuthorizationUrl": return R(backend.GetOAuthAuthorizationUrl(Str(json, "ProviderKey"), Str(json, "RedirectUri")));
                case "SaveCredentials":
                    JObject credential = JObject.FromObject(json["Credential"]);
                    // Only a CredentialType of exactly "OAuth" selects OAuthCredential. Any other
                    // or missing type is read as a user name and password credential.
                    return R(backend.SaveCredentials((string)credential["CredentialType"] == "OAuth" ? (Credential)credential.ToObject<OAuthCredential>() : credential.ToObject<UserNamePasswordCredential>(), rc));
                case "GetCredentialsInfo": return R(backend.GetCredentialsInfo(Str(json, "CredentialsId"), rc));
                // The whole argument dictionary doubles as the filter, so its keys map straight
                // onto CredentialsFilter properties.
                case "QueryCredentials": return R(backend.QueryCredentials(JObject.FromObject(json).ToObject<CredentialsFilter>(), rc));
                case "AddDataSource": return R(backend.AddDataSource(DataSource(json), rc));
                case "AssociateCredentials": return R(backend.AssociateCredentials(Str(json, "CredentialsId"), Str(json, "DataSourceId"), rc));
                case "GetDataSourcesAvailableForSelection": return R(backend.GetDataSourcesAvailableForSelection(rc));
                case "CreateWidget": return R(backend.CreateWidget(new CreateWidgetRequest(json), rc));
                case "GetSchema": return R(backend.GetSchema(new ProviderSchemaRequest(json), rc));
                case "GetDataForWidget": return R(backend.GetDataForWidget(new WidgetDataRequest(json), rc));
                case "GetWidgetFieldValues": return R(backend.GetWidgetFieldValues(new WidgetFieldDataRequest(json), rc));
                case "GetQuickFilterData": return R(backend.GetQuickFilterData(new QuickFilterDataRequest(json), rc));
                case "GetGlobalFilterData": return R(backend.GetGlobalFilterData(new GlobalFilterDataRequest(json), rc));
                case "GetCubeInfo": return R(backend.GetCubeInfo(new BaseXmlaEditorRequest(DataSource(json), DataSourceItem(json), Version(json)), rc));
                case "GetDimensions": return R(backend.GetDimensions(new BaseXmlaEditorRequest(DataSource(json), DataSourceItem(json), Version(json)), rc));
                case "GetMeasures": return R(backend.GetMeasures(new XmlaEditorMeasuresRequest(DataSource(json), DataSourceItem(json), Version(json), Str(json, "MeasureGroupName")), rc));
                case "GetXmlaHierarchyLevels": return R(backend.GetXmlaHierarchyLevels(new XmlaEditorHierarchyLevelsRequest(DataSource(json), DataSourceItem(json), Version(json), Str(json, "HierarchyUniqueName")), rc));
                case "GetXmlaHierarchies": return R(backend.GetXmlaHierarchies(new XmlaEditorHierarchiesRequest(DataSource(json), DataSourceItem(json), Version(json), Str(json, "DimensionUniqueName")), rc));
                case "GetXmlaSets": return R(backend.GetXmlaSets(new XmlaEditorSetsRequest(DataSource(json), DataSourceItem(json), Version(json), Str(json, "DimensionUniqueName")), rc));
                case "SearchXmlaDimensionElements":
                    return R(backend.SearchXmlaDimensionElements(new XmlaEditorSearchRequest(DataSource(json), DataSourceItem(json), Version(json), Str(json, "SearchTerm"),
                        JsonUtility.LoadBool(json, "ShowLevels"), JsonUtility.LoadBool(json, "ShowSets")), rc));
                case "GetXmlaDimensionElementPath":
                    return R(backend.GetXmlaDimensionElementPath(new XmlaEditorElementPathRequest(DataSource(json), DataSourceItem(json), Version(json),
                        XmlaDimensionElement.FromJson(Obj(json, "DimensionElement"))), rc));
                case "GetDeletionDependencies":
                    // This call is synchronous, so its result is wrapped in a completed task. Type
                    // is parsed case-sensitively as a DashboardElementType name or number, and
                    // anything else throws.
                    return Task.FromResult<object>(backend.GetDeletionDependencies(new Widget(Obj(json, "Widget")), Str(json, "Name"),
                        (DashboardElementType)Enum.Parse(typeof(DashboardElementType), Str(json, "Type"))));
                // the host's own operations: an item offered for selection ({"DataSourceItem",
                // "DataSource", "ResourceDataSource"}) and the data of the in-memory provider
                case "AddDataSourceItem":
                    BaseDataSourceItem item = DataSourceItem(json);
                    // ResourceDataSource is optional and passed as null when it is absent.
                    dataSourceItems.Add(RVDataSourceFactory.CreateSdkDataSourceItem(item, DataSource(json), json.ContainsKey("ResourceDataSource") ? BaseDataSource.FromJson(Obj(json, "ResourceDataSource")) : null));
                    return Task.FromResult<object>(null);
                case "AddInMemoryDataset":
                    AddInMemoryDataset(json);
                    return Task.FromResult<object>(null);
                default:
                    // An unknown name throws before any response is written.
                    throw new ArgumentException("Unknown operation " + operation);
            }
        }

        /// <summary>
        /// The host's in-memory data for the in-memory provider: {"DatasetId", "Columns": [{"Name",
        /// "Type"}], "Rows": [[values in column order]]}; numbers are kept as double.
        /// </summary>
        private void AddInMemoryDataset(Dictionary<string, object> json)
        {
            var schema = new List<TableSchemaColumn>();
            foreach (object column in (IEnumerable)json["Columns"])
            {
                var c = NativeDataLayerUtility.GetJsonObject(column);
                string name = Str(c, "Name");
                // Type must name a DashboardDataType member or Enum.Parse throws. Because
                // AddDataset runs only after every column and row has been read, a bad column adds
                // no dataset at all.
                schema.Add(new TableSchemaColumn(name, name, (DashboardDataType)Enum.Parse(typeof(DashboardDataType), Str(c, "Type"))));
            }
            var rows = new List<CPList>();
            foreach (object row in (IEnumerable)json["Rows"])
            {
                var values = new CPList();
                foreach (object value in (IEnumerable)row)
                    values.Add(value is long || value is int ? Convert.ToDouble(value) : value);
                rows.Add(values);
            }
            inMemoryData.AddDataset(Str(json, "DatasetId"), schema, rows);
        }

        /// <summary>
        /// Exports the dashboard given as the JSON of an RPExportDashboardObject: pdf, csv, pptx, png or xlsx.
        /// </summary>
        public async Task Export(string format, HttpContext http)
        {
            var export = new RPExportDashboardObject(await ReadJson(http.Request));
            // A fresh GUID name per call keeps concurrent exports from sharing a file; the
            // extension is the requested format.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + format);
            try
            {
                switch (format)
                {
                    case "pdf": PdfExporter.ExportDashboard(export, path); break;
                    case "csv": CsvExporter.ExportDashboard(export, path); break;
                    case "pptx":
                        // PowerPoint export reports failure through its return value, which is
                        // turned into an exception so the finally block still removes the file.
                        if (!PowerPointExporter.ExportDashboard(export, path))
                            throw new Exception("PowerPoint export failed");
                        break;
                    case "png": ImageExporter.ExportDashboard(export, path); break;
                    case "xlsx": ExcelExporter.ExportDashboard(export, path); break;
                    default: throw new ArgumentException("Unknown export format " + format);
                }
                // Only png and csv get a specific content type; pdf, pptx and xlsx are all sent as
                // application/octet-stream.
                http.Response.ContentType = format == "png" ? "image/png" : format == "csv" ? "text/csv" : "application/octet-stream";
                await http.Response.Body.WriteAsync(File.ReadAllBytes(path));
            }
            finally
            {
                // This runs on success and on failure. If the export threw before creating the
                // file, deleting the missing path does nothing.
                File.Delete(path);
            }
        }

        private static async Task<Dictionary<string, object>> ReadJson(Microsoft.AspNetCore.Http.HttpRequest request)
        {
            string text = await new StreamReader(request.Body).ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? new Dictionary<string, object>() : NativeDataLayerUtility.ParseJson(text);
        }

        /// <summary>
        /// Awaiting inside lets a Task&lt;T&gt; of any T be returned as Task&lt;object&gt;;
        /// exceptions from the task surface when Run awaits it.
        /// </summary>
        private static async Task<object> R<T>(Task<T> task)
        {
            return await task;
        }

        private static async Task<object> R(Task task)
        {
            await task;
            return null;
        }

        private static string Str(IReadOnlyDictionary<string, object> json, string name)
        {
            return JsonUtility.LoadString(json, name);
        }

        private static Dictionary<string, object> Obj(IReadOnlyDictionary<string, object> json, string name)
        {
            // An absent key gives null rather than throwing, so optional nested objects can be
            // requested freely.
            return json.ContainsKey(name) ? NativeDataLayerUtility.GetJsonObject(json[name]) : null;
        }

        private static BaseDataSource DataSource(Dictionary<string, object> json)
        {
            return json.ContainsKey("DataSource") ? BaseDataSource.FromJson(Obj(json, "DataSource")) : null;
        }

        private static BaseDataSourceItem DataSourceItem(Dictionary<string, object> json)
        {
            return json.ContainsKey("DataSourceItem") ? BaseDataSourceItem.FromJson(Obj(json, "DataSourceItem")) : null;
        }

        private static MetadataItem Item(Dictionary<string, object> json, string name)
        {
            return json.ContainsKey(name) ? new MetadataItem(Obj(json, name)) : null;
        }

        private static DateTime? Version(Dictionary<string, object> json)
        {
            // Every XMLA editor case reads this same SchemaVersion key.
            return JsonUtility.LoadDateTime(json, "SchemaVersion");
        }

        /// <summary>
        /// Results as JSON values: model objects through their own ToJson, lists item by item,
        /// anything else (SDK info objects, text, numbers) as it is.
        /// </summary>
        private static object ToJsonValue(object value)
        {
            // Strings are returned first because a string is also IEnumerable and would otherwise
            // be split into characters.
            if (value == null || value is string)
                return value;
            // Any object with a public parameterless ToJson is serialized through it. This check
            // comes before the dictionary and list checks, so a model type that is also a
            // collection keeps its own form.
            var toJson = value.GetType().GetMethod("ToJson", Type.EmptyTypes);
            if (toJson != null)
                return toJson.Invoke(value, null);
            if (value is IDictionary)
            {
                var result = new Dictionary<string, object>();
                // Keys become strings through Convert.ToString, so a key of 1 is written as "1";
                // values are converted recursively.
                foreach (DictionaryEntry entry in (IDictionary)value)
                    result[Convert.ToString(entry.Key)] = ToJsonValue(entry.Value);
                return result;
            }
            if (value is IEnumerable)
            {
                var result = new List<object>();
                foreach (object item in (IEnumerable)value)
                    result.Add(ToJsonValue(item));
                return result;
            }
            // Remaining values, such as numbers, booleans or SDK info objects, are left to
            // Json.NET to serialize.
            return value;
        }
    }
}
