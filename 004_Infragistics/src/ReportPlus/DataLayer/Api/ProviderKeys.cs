/*
 * Defines the string keys that name data providers and data source kinds, plus keys for settings
 * kept in a data source's property bag. All are static readonly fields rather than const, so their
 * values are read at run time and cannot serve as switch case labels or attribute arguments.
 * Comparisons against them with Equals or == are exact and case-sensitive.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    /// <summary>
    /// Holds only static fields; the public constructor creates an instance with no state.
    /// </summary>
    public class ProviderKeys
    {
        public ProviderKeys()
        {
        }

        /// <summary>
        /// Some sources come in pairs: a ProviderKey naming the provider and a DataSourceKey,
        /// prefixed with two underscores, naming the data source. In-memory, Excel, Google Sheet,
        /// CSV, JSON and asset data follow this shape.
        /// </summary>
        public static readonly String InMemoryProviderKey = "InMemory";
        public static readonly String InMemoryDataSourceKey = "__INMEMORY";
        public static readonly String ExcelProviderKey = "EXCELLOCALFILEPROVIDER";
        public static readonly String ExcelDataSourceKey = "__EXCEL";

        public static readonly String GoogleSheetProviderKey = "GOOGLESHEETLOCALFILEPROVIDER";
        public static readonly String GoogleSheetDataSourceKey = "__GSheet";

        /// <summary>
        /// This pair declares the data source key before the provider key, and the order has no
        /// effect.
        /// </summary>
        public static readonly String CSVDataSourceKey = "__CSV";
        public static readonly String CSVProviderKey = "CSVLOCALFILEPROVIDER";

        /// <summary>
        /// DataLayerUtility.HasPublicLinkSupport accepts exactly the Dropbox, OneDrive and Google
        /// Drive keys; Box is not among them.
        /// </summary>
        public static readonly String DropboxProviderKey = "DROPBOXPROVIDER";
        public static readonly String OneDriveProviderKey = "ONEDRIVEPROVIDER";
        public static readonly String BoxProviderKey = "BOXPROVIDER";
        public static readonly String GoogleDriveProviderKey = "GOOGLEDRIVEPROVIDER";
        /// <summary>
        /// Local files pair the LOCALFILE provider key with the __LOCAL key, whose field name does
        /// not follow the DataSourceKey pattern.
        /// </summary>
        public static readonly String LocalFileProviderKey = "LOCALFILE";
        public static readonly String LocalDataKey = "__LOCAL";

        /// <summary>
        /// From here to the end of the provider list, keys name providers only, apart from
        /// JsonDataKey and AssetDataSourceKey.
        /// </summary>
        public static readonly String SharepointProviderKey = "SHAREPOINT";
        public static readonly String SalesforceProviderKey = "SALESFORCE";
        public static readonly String DynamicsCRMProviderKey = "DYNAMICS_CRM";
        public static readonly String SQLServerProviderKey = "SQLSERVER";
        public static readonly String SSASProviderKey = "ANALYSISSERVICES";
        public static readonly String SSRSProviderKey = "SSRS";
        public static readonly String MySQLProviderKey = "MYSQL";
        public static readonly String OracleProviderKey = "ORACLE";
        public static readonly String SybaseProviderKey = "SYBASE";
        public static readonly String PostgresProviderKey = "POSTGRES";
        public static readonly String HiveProviderKey = "HIVE";
        public static readonly String TwitterProviderKey = "TWITTER";
        public static readonly String FacebookProviderKey = "FACEBOOK";
        public static readonly String FlurryProviderKey = "FLURRY";
        public static readonly String AppFiguresProviderKey = "APPFIGURES";
        public static readonly String MarketoProviderKey = "MARKETO";
        public static readonly String HubSpotProviderKey = "HUBSPOT";
        public static readonly String ODataProviderKey = "ODATAPROVIDER";
        public static readonly String ImapProviderKey = "IMAP";
        public static readonly String UservoiceProviderKey = "USERVOICE";
        public static readonly String WebServiceProviderKey = "WEBSERVICE";
        public static readonly String BambooProviderKey = "BAMBOO_HR";
        public static readonly String CompositeProviderKey = "COMPOSITE";
        public static readonly String JsonProviderKey = "JSON";
        public static readonly String JsonDataKey = "__JSON";
        public static readonly String TFSProviderKey = "TFS";
        public static readonly String RESTProviderKey = "REST";
        public static readonly String SQLiteProviderKey = "SQLITE";
        public static readonly String AzureSQLProviderKey = "AZURE_SQL";
        public static readonly String AzureSynapseProviderKey = "AZURE_SYNAPSE";
        public static readonly String NotImplementedProviderKey = "NOT_IMPLEMENTED";
        public static readonly String BigQueryProviderKey = "BIG_QUERY";
        public static readonly String DataDotWorldProviderKey = "DATA_DOT_WORLD";
        public static readonly String AzureAnalysisServicesKey = "AZURE_ANALYSIS_SERVICES";
        public static readonly String QuickBooksProviderKey = "QUICK_BOOKS";
        public static readonly String QuickBooksDesktopProviderKey = "QUICK_BOOKS_DESKTOP";
        public static readonly String GoogleAdsProviderKey = "GOOGLE_ADS";
        public static readonly String AthenaProviderKey = "AMAZON_ATHENA";
        public static readonly String RedshiftProviderKey = "AMAZON_REDSHIFT";
        public static readonly String CubeDevProviderKey = "CUBE_DEV_TABULAR";
        public static readonly String S3ProviderKey = "AMAZON_S3";
        public static readonly String SnowflakeProviderKey = "SNOWFLAKE";
        public static readonly String InstagramProviderKey = "INSTAGRAM";
        public static readonly String LinkedInProviderKey = "LINKEDIN";
        public static readonly String SlingshotProviderKey = "SLINGSHOT";
        public static readonly String SlingshotAnalyticsProviderKey = "SLINGSHOT_ANALYTICS";
        public static readonly String SalesForceMarketingCloudProviderKey = "SALESFORCE_MARKETING_CLOUD";
        public static readonly String AssetProviderKey = "ASSET_PROVIDER";
        public static readonly String AssetDataSourceKey = "__ASSET";
        public static readonly String GoogleSearchProviderKey = "GOOGLE_SEARCH_CONSOLE";
        public static readonly String DataAgentInfoProviderKey = "DATA_AGENT_INFO";
        public static readonly String GoogleAnalytics4ProviderKey = "GOOGLE_ANALYTICS_4";
        public static readonly String MongoDBProviderKey = "MONGODB";
        public static readonly String LinkedInOrganicProviderKey = "LINKEDIN_ORGANIC";
        public static readonly String FacebookOrganicProviderKey = "FACEBOOK_ORGANIC";
        public static readonly String DatabricksProviderKey = "DATABRICKS";
        public static readonly String ElasticsearchProviderKey = "ELASTICSEARCH";

        /// <summary>
        /// A key and a value for SharePoint authentication settings rather than provider names.
        /// </summary>
        public static readonly String SharepointAuthenticationMethodKey = "AuthenticationMethod";
        public static readonly String SharepointAuthenticationMethodO365 = "Office365";

        /// <summary>
        /// Keys for server-side aggregation settings in a data source's property bag.
        /// </summary>
        public static readonly String ServerAggregationMode = "ServerAggregation";
        /// <summary>
        /// MetadataItem.ServerSideAggregationDefaultValue reads this key, and an absent key counts
        /// as true.
        /// </summary>
        public static readonly String ServerAggregationModeDefaultValue = "ServerAggregationDefault";
        /// <summary>
        /// MetadataItem.IsServerSideAggregationOptional reads this key; only a stored true makes
        /// that property false.
        /// </summary>
        public static readonly String ServerAggregationModeReadOnly = "ServerAggregationReadOnly";
        /// <summary>
        /// A property key, not a provider key.
        /// </summary>
        public static readonly String DefaultDataSourceRefreshRate = "DefaultRefreshRate";
    }
}
