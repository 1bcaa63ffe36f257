/*
 * Holds the string keys and fixed values that data-layer code shares. These include cache folder
 * and category names, entity item type tags, data source property names, request parameter names,
 * HTTP methods, export and result formats, and boolean text. Every value is a public static
 * readonly string. Matching against these values is exact text comparison, so the spelling and
 * casing of each value matter more than the member names.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Util {
    /// <summary>
    /// Static readonly fields, unlike const, are not constant expressions. They cannot serve as
    /// switch case labels or attribute arguments, and other assemblies read the current value at
    /// run time instead of copying it in at compile time.
    /// </summary>
    public class EngineConstants {
        /// <summary>
        /// The constructor keeps no state; all members are static and are reached through the type.
        /// </summary>
        public EngineConstants() {
        }
        public static readonly string AppName = "Reveal";
        /// <summary>
        /// CacheRoot and CacheMetadataFilename begin with the same text as AppName but are separate
        /// literals, so changing AppName does not change them.
        /// </summary>
        public static readonly string CacheRoot = "RevealCache";
        public static readonly string CacheMetadataFilename = "RevealCacheMetadata";
        /// <summary>
        /// These cache category names are all lowercase except "tempFiles", which is camel case.
        /// </summary>
        public static readonly string DatasetCacheCategory = "dataset";
        public static readonly string DownloadCacheCategory = "download";
        public static readonly string DataCacheCategory = "data";
        public static readonly string ExcelCacheCategory = "excel";
        public static readonly string TempCacheCategory = "tempFiles";
        /// <summary>
        /// The three names ending in Key are entry names within cache metadata, not cache
        /// categories.
        /// </summary>
        public static readonly string CacheVersionKey = "cacheVersion";
        public static readonly string CacheTypeKey = "cacheType";
        public static readonly string IsCacheEncryptedKey = "isCacheEncrypted";
        /// <summary>
        /// The two cache type values differ only by a prefix, so an exact comparison tells them
        /// apart.
        /// </summary>
        public static readonly string MicrosoftSQLiteCache = "MicrosoftSQLite";
        public static readonly string SQLiteCache = "SQLite";
        /// <summary>
        /// The entity item tags are uppercase and hyphenated, and each value is distinct; a prefix
        /// test on "MARKETO-LISTS" would also match "MARKETO-LISTS" only, not
        /// "MARKETO-STATIC-LISTS".
        /// </summary>
        public static readonly string MarketoEntityItemEmails = "MARKETO-EMAILS";
        public static readonly string MarketoEntityItemFiles = "MARKETO-FILES";
        public static readonly string MarketoEntityItemFolders = "MARKETO-FOLDERS";
        public static readonly string MarketoEntityItemForms = "MARKETO-FORMS";
        public static readonly string MarketoEntityItemLists = "MARKETO-LISTS";
        public static readonly string MarketoEntityItemStaticLists = "MARKETO-STATIC-LISTS";
        public static readonly string MarketoEntityItemEmailTemplates = "MARKETO-EMAIL-TEMPLATES";
        public static readonly string MarketoEntityItemPrograms = "MARKETO-PROGRAMS";
        public static readonly string MarketoEntityItemActivities = "MARKETO-ACTIVITIES";
        public static readonly string MarketoEntityItemActivityTypes = "MARKETO-ACTIVITY-TYPES";
        public static readonly string MarketoEntityItemCampaigns = "MARKETO-CAMPAIGNS";
        public static readonly string MarketoEntityItemLeads = "MARKETO-LEADS";
        /// <summary>
        /// These TYPE-… and GROUP-… tags share the uppercase hyphenated style of the entity tags
        /// above.
        /// </summary>
        public static readonly string SSRSFolderEntityItemType = "TYPE-FOLDER-ENTITY";
        public static readonly string EntityItemType = "TYPE-ENTITY";
        public static readonly string EntitiesGroupId = "GROUP-ENTITIES";
        public static readonly string AthenaWorkgroups = "ATHENA-WORKGROUP";
        public static readonly string AthenaDataCatalogs = "ATHENA-DATACATALOGS";
        /// <summary>
        /// The casing of property names is mixed, as in "Url", "customerId" and "CUBE_NAME". An
        /// exact lookup must use the value exactly as written here.
        /// </summary>
        public static readonly string PublicLinkId = "PublicLinkId";
        public static readonly string UrlPropertyName = "Url";
        public static readonly string MethodPropertyName = "Method";
        public static readonly string HostPropertyName = "Host";
        public static readonly string PortPropertyName = "Port";
        public static readonly string DatabasePropertyName = "Database";
        public static readonly string SheetPropertyName = "Sheet";
        public static readonly string DataType = "DataType";
        /// <summary>
        /// The SSAS pair uses uppercase underscore keys, while CatalogPropertyName and
        /// CubePropertyName use "Catalog" and "Cube". These are four different keys.
        /// </summary>
        public static readonly string SSASCubePropertyName = "CUBE_NAME";
        public static readonly string SSASCatalogPropertyName = "CATALOG_NAME";
        public static readonly string CatalogPropertyName = "Catalog";
        public static readonly string CubePropertyName = "Cube";
        public static readonly string RenderModePropertyName = "RPRenderMode";
        public static readonly string DisplayNamePropertyName = "DisplayName";
        public static readonly string ProcedurePropertyName = "Procedure";
        public static readonly string FunctionPropertyName = "Function";
        public static readonly string SchemaPropertyName = "Schema";
        public static readonly string SubsiteIdPropertyName = "SubsiteId";
        public static readonly string EntityPropertyName = "Entity";
        public static readonly string LongLoadTimePropertyName = "HasLongLoadTime";
        public static readonly string AccountIdPropertyName = "AccountId";
        public static readonly string LocationPropertyName = "Location";
        /// <summary>
        /// These two keys begin with an underscore prefix, unlike the other property names.
        /// </summary>
        public static readonly string UseAnonymousAuthentication = "_rpUseAnonymousAuthentication";
        public static readonly string UsePreemptiveAuthentication = "_rpUsePreemptiveAuthentication";
        public static readonly string ServicePropertyName = "SERVICE_NAME";
        public static readonly string SidPropertyName = "SID";
        /// <summary>
        /// "Result-Type" and "Content-Type" are hyphenated in the style of HTTP headers.
        /// </summary>
        public static readonly string ResultTypePropertyName = "Result-Type";
        public static readonly string DsParametersPropertyName = "Parameters";
        public static readonly string ContentTypePropertyName = "Content-Type";
        public static readonly string BodyPropertyName = "Body";
        public static readonly string HeadersPropertyName = "Headers";
        public static readonly string FileTypePropertyName = "FileType";
        public static readonly string IsAssetPropertyName = "IsAsset";
        public static readonly string IsImagePropertyName = "IsImage";
        public static readonly string IdentifierPropertyName = "Identifier";
        public static readonly string PathPropertyName = "Path";
        public static readonly string ItemTypePropertyName = "ItemType";
        public static readonly string WebUrlPropertyName = "WebUrl";
        public static readonly string ListIdPropertyName = "ListId";
        public static readonly string ListUrlPropertyName = "ListUrl";
        public static readonly string ListItemIdPropertyName = "ListItemId";
        public static readonly string ListItemUrlPropertyName = "ListItemUrl";
        public static readonly string AssetContentTypePropertyName = "AssetContentType";
        public static readonly string IsLibraryPropertyName = "IsLibrary";
        public static readonly string IsFolderPropertyName = "IsFolder";
        public static readonly string FolderRelativePathPropertyName = "FolderRelativePath";
        public static readonly string AuthenticationMethodPropertyName = "AuthenticationMethod";
        public static readonly string CustomerIdPropertyName = "customerId";
        public static readonly string ManagerCustomerIdPropertyName = "managerCustomerId";
        public static readonly string DatacatalogPropertyName = "dataCatalog";
        public static readonly string RegionPropertyName = "region";
        public static readonly string WorkgroupPropertyName = "workgroup";
        public static readonly string OutputLocationPropertyName = "outputLocation";
        public static readonly string TablePropertyName = "Table";
        /// <summary>
        /// BigQueryModelRequestTransformation reads these two keys from a data source item's
        /// properties and joins the values as "project.dataset". Changing either value changes
        /// which property it reads.
        /// </summary>
        public static readonly string BQProjectId = "projectId";
        public static readonly string BQDatasetId = "datasetId";
        public static readonly string BQProjectName = "projectName";
        public static readonly string OrgPropertyName = "Organization";
        public static readonly string ModePropertyName = "Mode";
        public static readonly string AccountNamePropertyName = "AccountName";
        public static readonly string ReportIdPropertyName = "ReportId";
        public static readonly string IsReportPropertyName = "IsReport";
        public static readonly string RemoteAgentPropertyName = "agentId";
        public static readonly string IsOutputParameterPropertyName = "IsOutputParameter";
        public static readonly string RPCustomQuery = "RPCustomQuery";
        public static readonly string ParamSeparator = "Separator";
        public static readonly string ParamEncoding = "Encoding";
        public static readonly string ParamDateFormat = "DateFormat";
        /// <summary>
        /// ParamFromDate and LK_ParamFromDate are both "From", and the two To constants are both
        /// "To". A parameter stored under one is found under the other.
        /// </summary>
        public static readonly string ParamFromDate = "From";
        public static readonly string ParamToDate = "To";
        public static readonly string PIVOT_TABLE_SOURCE_DATA_REQUEST = "pivotTableSourceDataRequest";
        public static readonly string LK_ParamFromDate = "From";
        public static readonly string LK_ParamToDate = "To";
        /// <summary>
        /// The HTTP method names are uppercase, as in the HTTP request line.
        /// </summary>
        public static readonly string HttpMethodGet = "GET";
        public static readonly string HttpMethodPost = "POST";
        public static readonly string HttpMethodPut = "PUT";
        /// <summary>
        /// ExportFormatExcel shares "xlsx" with ResultTypeXLSX, and ExportFormatCsv shares "csv"
        /// with ResultTypeCSV. Comparing a value against the wrong group therefore still matches.
        /// </summary>
        public static readonly string ExportFormatExcel = "xlsx";
        public static readonly string ExportFormatPowerPoint = "pptx";
        public static readonly string ExportFormatPDF = "pdf";
        public static readonly string ExportFormatImage = "img";
        public static readonly string ExportFormatCsv = "csv";
        /// <summary>
        /// The middle character is a box-drawing horizontal line, not an ASCII hyphen, and it has
        /// one space on each side. Splitting text on a plain hyphen will not find it.
        /// </summary>
        public static readonly string AdHocHierarchyLabelDelimiter = " ─ ";
        /// <summary>
        /// These are lowercase, while bool.ToString() in .NET returns "True" and "False". An
        /// ordinal comparison between the two fails.
        /// </summary>
        public static readonly string TRUE = "true";
        public static readonly string FALSE = "false";
        public static readonly string ResultTypeJSON = "json";
        public static readonly string ResultTypeCSV = "csv";
        public static readonly string ResultTypeTSV = "tsv";
        public static readonly string ResultTypeXLS = "xls";
        public static readonly string ResultTypeXLSX = "xlsx";
        public static readonly string AuthenticationMode_OFFICE365 = "Office365";
        public static readonly string AuthenticationMode_WINDOWS = "Windows";
        public static readonly string SharepointSiteItemType = "Site";
        public static readonly string SharepointListItemType = "List";
        /// <summary>
        /// The date-filter parameter names start with a dollar sign, unlike ParamFromDate and
        /// ParamToDate.
        /// </summary>
        public static readonly string ParamDateFilterFrom = "$dateFilterFrom";
        public static readonly string ParamDateFilterTo = "$dateFilterTo";
        /// <summary>
        /// These match the spelling of the SQL Server connection-string keywords of the same names.
        /// </summary>
        public static readonly string MsSqlTrustServerCertificate = "TrustServerCertificate";
        public static readonly string MsSqlEncrypt = "Encrypt";
        /// <summary>
        /// The boolean type name is lowercase.
        /// </summary>
        public static readonly string BooleanDataTypeField = "boolean";
        public static readonly string NormalizedDataTypePropertyName = "NormalizedDataType";
        public static readonly string DashboardFileName = "Dashboard.json";
    }
}
