using System;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Db;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;
using Microsoft.Data.Sqlite;

namespace Infragistics.Reveal.Providers.SQLite
{
    /// <summary>
    /// Tables and views of a SQLite database (the data source's "ConnectionString" property),
    /// with their columns and their foreign keys as many-to-one relationships.
    /// </summary>
    public class SQLiteDatabaseMetadataProvider : IDatabaseMetadataProvider
    {
        public TaskHandle GetDatabaseObjects(IServiceLocator serviceMan, BaseDataSource ds, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var result = new CPList();
            if (!Run(ds, errorHandler, conn =>
            {
                using (var cmd = conn.CreateCommand())
                {
                    // SQLite's internal objects such as sqlite_sequence are left out, and ORDER BY
                    // name gives an alphabetical list.
                    cmd.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite_%' ORDER BY name";
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string name = reader.GetString(0);
                            // Columns and Relationships are not filled here; only
                            // GetDatabaseObject reads them.
                            result.Add(new Table { Id = name, Name = name, DisplayName = name, IsView = reader.GetString(1) == "view" });
                        }
                    }
                }
            }))
            {
                // Run has already passed the failure to the error handler, so only a handle is
                // returned.
                return new TaskHandle();
            }
            handler(result);
            return new TaskHandle();
        }

        public TaskHandle GetDatabaseObject(IServiceLocator serviceMan, BaseDataSource ds, string name, ObjectBlock handler, DataLayerErrorBlock errorHandler)
        {
            Table table = null;
            // The lambda assigns the outer variable, so table stays null both when Run fails and
            // when the name is unknown; the Run result tells the two apart.
            if (!Run(ds, errorHandler, conn => table = ReadTable(conn, name)))
            {
                return new TaskHandle();
            }
            if (table == null)
            {
                // An unknown name gets its own error carrying only a message, unlike connection
                // and SQL failures, which Run reports with code Other and the exception.
                errorHandler(new ReportPlusError("Table not found: " + name));
                return new TaskHandle();
            }
            handler(table);
            return new TaskHandle();
        }

        public TaskHandle GetDatabaseObject(IServiceLocator serviceMan, BaseDataSource ds, BaseDataSourceItem dsi, ObjectBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Resolves the table name from the item through SqlBasedDataSourceHelper and then
            // looks it up like a named object.
            return GetDatabaseObject(serviceMan, ds, SqlBasedDataSourceHelper.GetTable(dsi), handler, errorHandler);
        }

        private static bool Run(BaseDataSource ds, DataLayerErrorBlock errorHandler, Action<SqliteConnection> work)
        {
            try
            {
                // The cast is inside the try, so a connection string that isn't text fails through
                // the error handler like any other failure; the using closes the connection even
                // when the work throws.
                using (var conn = new SqliteConnection((string)ds.Properties.GetObjectValue("ConnectionString")))
                {
                    conn.Open();
                    work(conn);
                }
                return true;
            }
            catch (Exception e)
            {
                // Exceptions thrown inside the work delegate land here too, so a partial read
                // never reaches the success handler.
                errorHandler(new ReportPlusError(ReportPlusErrorCode.Other, e.Message, e));
                return false;
            }
        }

        private static Table ReadTable(SqliteConnection conn, string name)
        {
            Table table = null;
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name = $name";
                // The name is bound as a parameter, so it is compared with = as a value and needs
                // no quoting or escaping.
                cmd.Parameters.AddWithValue("$name", name);
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        string tableName = reader.GetString(0);
                        table = new Table { Id = tableName, Name = tableName, DisplayName = tableName, IsView = reader.GetString(1) == "view", Columns = new CPList(), Relationships = new CPList() };
                    }
                }
            }
            if (table == null)
                return null;

            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type FROM pragma_table_info($name) ORDER BY cid";
                cmd.Parameters.AddWithValue("$name", table.Name);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string columnName = reader.GetString(0);
                        // SQLite allows a column with no declared type, which reads as null here;
                        // the empty string then maps to String in GetDataType.
                        string declaredType = reader.IsDBNull(1) ? "" : reader.GetString(1);
                        table.Columns.Add(new Infragistics.Reveal.Core.Db.TableColumn { Name = columnName, DisplayName = columnName, DataType = GetDataType(declaredType) });
                    }
                }
            }

            using (var cmd = conn.CreateCommand())
            {
                // table, from and to are SQL keywords, so they are quoted as identifiers; to is
                // null when the foreign key refers to the parent's primary key without naming a
                // column.
                cmd.CommandText = "SELECT \"table\", \"from\", \"to\" FROM pragma_foreign_key_list($name)";
                cmd.Parameters.AddWithValue("$name", table.Name);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row is one column pair, so a foreign key over two columns gives two
                        // relationships, each from this table to the referenced one.
                        table.Relationships.Add(new TableRelationship
                        {
                            Table1 = table.Name,
                            Column1 = reader.GetString(1),
                            Table2 = reader.GetString(0),
                            Column2 = reader.IsDBNull(2) ? null : reader.GetString(2),
                            Cardinality = RelationshipCardinality.ManyToOne
                        });
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// The data type of a declared column type, by SQLite's affinity rules; DATE, DATETIME,
        /// TIMESTAMP and TIME columns (holding seconds since 1970) are dates and times.
        /// </summary>
        public static DashboardDataType GetDataType(string declaredType)
        {
            // Checks run in order and the first match wins: 'DATETIME' and 'TIMESTAMP' give
            // DateTime before DATE is tested, 'DATE' gives Date before TIME is tested, so only a
            // type such as 'TIME' reaches Time. A null declaredType throws here; ReadTable passes
            // an empty string instead.
            string t = declaredType.ToUpperInvariant();
            if (t.Contains("DATETIME") || t.Contains("TIMESTAMP"))
                return DashboardDataType.DateTime;
            if (t.Contains("DATE"))
                return DashboardDataType.Date;
            if (t.Contains("TIME"))
                return DashboardDataType.Time;
            // BOOL is tested before INT, so 'BOOLEAN' is Boolean rather than Number.
            if (t.Contains("BOOL"))
                return DashboardDataType.Boolean;
            // CHAR also matches 'VARCHAR' and 'NCHAR', so both are String.
            if (t.Contains("CHAR") || t.Contains("CLOB") || t.Contains("TEXT"))
                return DashboardDataType.String;
            // Substring matching means 'BIGINT' and even 'POINT' contain INT and give Number, and
            // 'DECIMAL(10,2)' gives Number through DEC.
            if (t.Contains("INT") || t.Contains("REAL") || t.Contains("FLOA") || t.Contains("DOUB") || t.Contains("NUM") || t.Contains("DEC"))
                return DashboardDataType.Number;
            // Types matching none of the tests, such as 'BLOB' or the empty string, fall back to
            // String.
            return DashboardDataType.String;
        }
    }
}
