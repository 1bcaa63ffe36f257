using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.Reveal.E2Adapter;
using Infragistics.Reveal.E2Adapter.Sql;
using Infragistics.Reveal.E2Adapter.XmlaPretender;

namespace Infragistics.Reveal.Providers.SQLite
{
    /// <summary>
    /// The SQLite connector as data providers: tables and queries through the engine adapter, and
    /// a table as a cube through the XMLA pretender. SQLite files need no credentials, so both
    /// allow anonymous access.
    /// </summary>
    public static class SQLiteProvider
    {
        public static readonly string XmlaProviderKey = "SQLITE_XMLA";
        public static readonly string DimensionRootName = "Columns";

        public static Engine2ConnectorAdapter Create()
        {
            return Create(ProviderKeys.SQLiteProviderKey);
        }

        private static Engine2ConnectorAdapter Create(string providerKey)
        {
            return Engine2ConnectorAdapter.CreateWithSqlConnector(providerKey, SQLiteConnector.sqlDialect, SQLiteConnector.sqlQueryLoader,
                new SQLiteDatabaseMetadataProvider(), new DefaultSqlDataSourceDatabaseChecker(), metadata => metadata.IsAnonymousAuthenticationSupported = true, null);
        }

        public static XmlaPretenderAdapter CreateXmlaPretender()
        {
            return new XmlaPretenderAdapter(XmlaProviderKey, SQLiteConnector.sqlDialect, SQLiteConnector.sqlQueryLoader,
                new SQLiteMdmMetadataProvider(new SQLiteDatabaseMetadataProvider(), DimensionRootName), Create(XmlaProviderKey).GetMetadataProvider(),
                item => null, new CPList(), DimensionRootName);
        }
    }
}
