/*
 * Reads and writes connection settings (host, port, database, schema, table, procedure and custom
 * query) in the Properties or Parameters bags of a data source or data source item, under keys
 * from EngineConstants. The two-argument database and schema getters let an item's value override
 * its data source's value. The procedure helpers split a signature at its first opening
 * parenthesis. All members are static and keep no state.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Providers.Sql
{
    public class SqlBasedDataSourceHelper
    {
        public static string GetHost(BaseDataSource dataSource)
        {
            // A direct cast gives null for a null stored value. It throws InvalidCastException if
            // a non-string value was stored under the host key.
            return (string)dataSource.Properties.GetObjectValue(EngineConstants.HostPropertyName);
        }

        public static void SetHost(BaseDataSource dataSource, string host)
        {
            dataSource.Properties.SetObjectValue(EngineConstants.HostPropertyName, host);
        }

        public static int GetPort(BaseDataSource dataSource)
        {
            // Ports are written as boxed ints by SetPort and read back through GetIntValue, with 0
            // as the default argument.
            return dataSource.Properties.GetIntValue(EngineConstants.PortPropertyName, 0);
        }

        public static void SetPort(BaseDataSource dataSource, int port)
        {
            dataSource.Properties.SetObjectValue(EngineConstants.PortPropertyName, port);
        }

        public static string GetDatabase(BaseDataSource dataSource)
        {
            // A null data source gives null here, whereas the host, port, table and procedure
            // accessors dereference their argument without a check.
            if (dataSource != null)
                return (string)dataSource.Properties.GetObjectValue(EngineConstants.DatabasePropertyName);
            return null;
        }

        public static string GetDatabase(BaseDataSourceItem dataSourceItem)
        {
            if (dataSourceItem != null)
                return (string)dataSourceItem.Properties.GetObjectValue(EngineConstants.DatabasePropertyName);
            return null;
        }

        public static string GetDatabase(BaseDataSource dataSource, BaseDataSourceItem dataSourceItem)
        {
            // The item's value wins unless it is null, empty or whitespace; in that case the data
            // source's value is used. Example: item "  " and source "Sales" give "Sales", while
            // item "Archive" gives "Archive". When both are missing, the source's value is
            // returned as it stands.
            string database = GetDatabase(dataSourceItem);
            if (NativeStringUtility.IsNullOrWhiteSpace(database))
                database = GetDatabase(dataSource);
            return database;
        }

        public static void SetDatabase(BaseDataSource dataSource, string database)
        {
            dataSource.Properties.SetObjectValue(EngineConstants.DatabasePropertyName, database);
        }

        public static void SetDatabase(BaseDataSourceItem dataSourceItem, string database)
        {
            dataSourceItem.Properties.SetObjectValue(EngineConstants.DatabasePropertyName, database);
        }

        public static string GetSchema(BaseDataSource dataSource)
        {
            if (dataSource != null)
                return (string)dataSource.Properties.GetObjectValue(EngineConstants.SchemaPropertyName);
            return null;
        }

        public static string GetSchema(BaseDataSourceItem dataSourceItem)
        {
            if (dataSourceItem != null)
                return (string)dataSourceItem.Properties.GetObjectValue(EngineConstants.SchemaPropertyName);
            return null;
        }

        public static string GetSchema(BaseDataSource dataSource, BaseDataSourceItem dataSourceItem)
        {
            // Same precedence as the database lookup: the item's schema first, then the data
            // source's schema when the item's is blank.
            string schema = GetSchema(dataSourceItem);
            if (NativeStringUtility.IsNullOrWhiteSpace(schema))
                schema = GetSchema(dataSource);
            return schema;
        }

        public static void SetSchema(BaseDataSource dataSource, string schema)
        {
            dataSource.Properties.SetObjectValue(EngineConstants.SchemaPropertyName, schema);
        }

        public static void SetSchema(BaseDataSourceItem dataSourceItem, string schema)
        {
            dataSourceItem.Properties.SetObjectValue(EngineConstants.SchemaPropertyName, schema);
        }

        public static string GetTable(BaseDataSourceItem dataSourceItem)
        {
            return (string)dataSourceItem.Properties.GetObjectValue(EngineConstants.TablePropertyName);
        }

        public static void SetTable(BaseDataSourceItem dataSourceItem, string table)
        {
            dataSourceItem.Properties.SetObjectValue(EngineConstants.TablePropertyName, table);
        }

        public static void SetCustomQuery(BaseDataSourceItem dataSourceItem, string query)
        {
            // The custom query is written to Parameters, not Properties.
            dataSourceItem.Parameters.SetObjectValue(EngineConstants.RPCustomQuery, query);
        }

        public static string GetCustomQuery(BaseDataSourceItem dataSourceItem)
        {
            // Parameters is checked first, then Properties. Only null triggers the fallback, so an
            // empty string in Parameters hides a query stored in Properties. The database and
            // schema getters instead also treat whitespace as missing.
            string query = (string)dataSourceItem.Parameters.GetObjectValue(EngineConstants.RPCustomQuery);
            if (query == null)
                query = (string)dataSourceItem.Properties.GetObjectValue(EngineConstants.RPCustomQuery);
            return query;
        }

        public static string GetProcedure(BaseDataSourceItem dataSourceItem)
        {
            return (string)dataSourceItem.Properties.GetObjectValue(EngineConstants.ProcedurePropertyName);
        }

        public static void SetProcedure(BaseDataSourceItem dataSourceItem, string procedure)
        {
            dataSourceItem.Properties.SetObjectValue(EngineConstants.ProcedurePropertyName, procedure);
        }

        public static string GetProcedureName(string procedureSignature)
        {
            // Returns the text before the first "(", so "GetSales(int, date)" gives "GetSales".
            // Because the index must be greater than 0, a signature without a parenthesis, or with
            // one at position 0, is returned unchanged.
            int index = NativeStringUtility.IndexOf(procedureSignature, "(");
            if (index > 0)
            {
                return NativeStringUtility.SubstringToIndex(procedureSignature, 0, index);
            }
            return procedureSignature;
        }

        public static string GetProcedureArgumentSignature(string procedureSignature)
        {
            int index = NativeStringUtility.IndexOf(procedureSignature, "(");
            if (index > 0)
            {
                // The result starts at the "(" itself and runs to the end, so "GetSales(int,
                // date)" gives "(int, date)". Unlike GetProcedureName, this returns null when
                // there is no usable parenthesis.
                return NativeStringUtility.Substring(procedureSignature, index, procedureSignature.Length - index);
            }
            return null;
        }
    }
}
