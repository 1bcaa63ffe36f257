/*
 * Keeps SQLite-backed table stores for the data layer. Each file path has one cached instance, and
 * each instance holds one open connection plus a map from table name to dataset metadata.
 * GetNewInstance looks up or replaces the cached instance under a static lock. The constructor
 * picks Microsoft.Data.Sqlite or System.Data.SQLite from the legacy-cache setting, opens the
 * connection, and creates the tables when the database is new. Record methods build SQL text, bind
 * parameters typed from the field metadata, and run their commands under a lock on the connection;
 * dates travel as seconds since 1970 stored as doubles. Most methods report results and failures
 * through caller-supplied callbacks rather than return values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.IO;
using Infragistics.ReportPlus.DataLayer.Engine.Pivot;
using Infragistics.ReportPlus.DashboardModel;

using System.Data;
using Microsoft.Data.Sqlite;
using SQLitePCL;
using System.Data.SQLite;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
    /// <summary>
    /// Implements IDbUtility over a single DbConnection. File-backed instances live in the static
    /// instances map, keyed by path; in-memory ones are not stored there.
    /// </summary>
    public class NativeDbUtility : IDbUtility
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("NativeDbUtility");

        /// <summary>
        /// Epoch used to encode dates as seconds (GetParameterValue, EvictLRUSelect) and to decode
        /// them (GetFieldValue). DateTime subtraction ignores Kind, so values encode by tick count
        /// whatever their kind. Decoded values carry Kind Utc because AddSeconds keeps the epoch's
        /// kind.
        /// </summary>
        static DateTime date1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Serializes GetNewInstance so that concurrent callers asking for the same path end up
        /// sharing one instance.
        /// </summary>
        static object locker = new object();
        /// <summary>
        /// Returns the cached instance for path unless overwrite is set. With overwrite, the old
        /// connection is closed and its entry removed, and the new instance deletes the file and
        /// recreates its tables. A construction failure goes to errorHandler and null is returned;
        /// no map entry remains for the path, even after an overwrite removed the old one.
        /// </summary>
        public static NativeDbUtility GetNewInstance(IDataLayerContext context, string path, bool overwrite, List<Object> tables, DataLayerErrorBlock errorHandler)
        {

            lock (locker)
            {


                try
                {
                    // The map is created lazily; on the first call there is nothing to look up, so
                    // control falls straight through to construction.
                    if (instances == null)
                    {
                        instances = new Dictionary<string, NativeDbUtility>();
                    }
                    else if (instances.ContainsKey(path))
                    {

                        if (overwrite)
                        {

                            NativeDbUtility oldInstance = instances[path];
                            // The old connection is closed before the new constructor runs
                            // File.Delete on the same path.
                            if (oldInstance.connection != null)
                                oldInstance.connection.Close();
                            instances.Remove(path);

                        }
                        else
                            return instances[path];

                    }

                    NativeDbUtility instance = new NativeDbUtility(context, path, overwrite, tables);
                    // Stored only after construction succeeded, so a failed open never leaves a
                    // half-built instance in the map.
                    instances[path] = instance;

                    return
                        instance;
                }
                catch (Exception e)
                {
                    errorHandler.Invoke(ReportPlusError.CreateError(e));
                    return null;
                }
            }
        }

        /// <summary>
        /// Each call returns a separate, uncached database. SQLite gives every ":memory:"
        /// connection its own empty database, so the constructor always creates the tables. Unlike
        /// GetNewInstance, construction exceptions here propagate to the caller.
        /// </summary>
        public static NativeDbUtility GetNewInMemoryInstance(IDataLayerContext context, List<Object> tables, DataLayerErrorBlock errorHandler)
        {
            return new NativeDbUtility(context, ":memory:", false, tables);
        }

        /// <summary>
        /// Branches on useMicrosoftSqlite, so it only works once the constructor has assigned that
        /// field.
        /// </summary>
        private void EnsureSqlite(IDataLayerContext context)
        {
            if (useMicrosoftSqlite)
                EnsureMicrosoftSqlite(context);
            else
                EnsureSQliteSqlite(context);

        }

        /// <summary>
        /// The connection type returned must match the parameter type that CreateParameter makes,
        /// since both branch on the same flag.
        /// </summary>
        private DbConnection CreateConnection(IDataLayerContext context, string path)
        {
            if (useMicrosoftSqlite)
                return CreateMicrosoftConnection(context, path);
            else
                return CreateSQliteConnection(context, path);


        }

        /// <summary>
        /// Decides whether the database is new: in-memory always is, overwrite deletes the file
        /// first, and otherwise it is new only when the file is missing. Only new databases get a
        /// CREATE TABLE for each metadata entry; existing files keep their tables untouched.
        /// </summary>
        NativeDbUtility(IDataLayerContext context, string path, bool overwrite, List<Object> tables)
        {
            // Must be set before EnsureSqlite and CreateConnection, which both branch on it. With
            // the legacy cache enabled, System.Data.SQLite is used instead.
            useMicrosoftSqlite = !context.Settings.General.IsLegacyCacheEnabled;
            EnsureSqlite(context);

            bool isNew = false;
            if (IsInMemoryDatabase(path))
            {
                isNew = true;
            }
            else if (overwrite)
            {
                // File.Delete does nothing when the file is absent, so overwrite also works the
                // first time a path is used.
                File.Delete(path);
                isNew = true;
            }
            else
                isNew = !File.Exists(path);


            this.filePath = path;
            this.connection = CreateConnection(context, path);
            try
            {
                this.connection.Open();
            }
            catch (Exception)
            {
                // The failed connection is closed before rethrowing, so GetNewInstance reports the
                // original exception.
                if (this.connection != null)
                {
                    this.connection.Close();
                    GC.Collect();
                }
                throw;
            }

            // The map is filled for existing files too, because every later query looks its table
            // up here by name; a duplicated table name keeps the last entry.
            this.metadatas = new Dictionary<string, DatasetMetadata>();
            // The foreach casts each element of the object list to DatasetMetadata, so any other
            // element type throws InvalidCastException.
            foreach (DatasetMetadata metadata in tables)
            {
                metadatas[metadata.TableName] = metadata;

                if (isNew)
                {
                    CreateTable(metadata);
                }
            }
        }

        private static bool IsInMemoryDatabase(string path)
        {
            return ":memory:" == path;
        }

        /// <summary>
        /// Columns get names only, with no declared types, so SQLite gives them no type affinity
        /// and stores each value with the storage class of the bound parameter. Example: fields Id
        /// (primary key) and Name give CREATE TABLE T(Id PRIMARY KEY, Name), with names passed
        /// through GetSafeSqliteIdentifier.
        /// </summary>
        private void CreateTable(DatasetMetadata metadata)
        {
            StringBuilder query = new StringBuilder();
            query.Append("CREATE TABLE ").Append(metadata.TableName).Append("(");
            int count = metadata.Fields.Count;
            for (int i = 0; i < count; i++)
            {
                DatasetField field = metadata.Fields[i];
                if (i > 0)
                    query.Append(", ");

                query.Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(field.Name));

                if (field.PrimaryKey)
                    query.Append(" PRIMARY KEY");
            }
            query.Append(")");

            this.ExecuteNonQuery(query.ToString());
        }

        /// <summary>
        /// Reads one column from the first row whose key equals keyValue; with no matching row the
        /// result is null. For Number fields a stored NULL reads back as NaN, which counts as
        /// found. When a value is found and lastAccessedField is given, that row's last-accessed
        /// column is set to now before the handler runs. If that update fails, errorHandler gets
        /// its error and the handler is skipped.
        /// </summary>
        public void GetFieldValueFromSingleRecord(string table, string keyFieldName, Object keyValue, string valueFieldName, string lastAccessedField, DataLayerDbGetFieldValueSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            ReportPlusError error = null;
            bool updateSuccess;
            Object result = null;
            try
            {
                // An unknown table throws KeyNotFoundException, which the catch turns into an
                // errorHandler call.
                DatasetMetadata metadata = metadatas[table];

                StringBuilder query = new StringBuilder();
                query.Append("SELECT ").Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(valueFieldName));

                query.Append(" FROM ").Append(metadata.TableName);
                query.Append(" WHERE ").Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(keyFieldName));
                query.Append(" = @keyValue");

                // A name not in the metadata yields null here, and the later field.Type access
                // throws, which also ends in errorHandler.
                DatasetField keyfield = GetField(metadata, keyFieldName);
                DatasetField valueField = GetField(metadata, valueFieldName);

                // Locking the connection serializes all commands on this instance. The
                // last-accessed update below runs after this lock is released and takes it again.
                lock (this.connection)
                {

                    using (DbCommand command = this.connection.CreateCommand())
                    {
                        command.CommandText = query.ToString();
                        command.Parameters.Add(GetParameterForField(keyfield, "@keyValue"));
                        command.Parameters[0].Value = GetParameterValue(keyfield, keyValue);


                        using (DbDataReader reader = command.ExecuteReader())
                        {

                            if (reader.Read())
                            {
                                result = GetFieldValue(valueField, reader, 0);
                            }
                        }
                    }
                }
                if (result != null && lastAccessedField != null)
                {
                    // The delegate captures the update's error so it can be reported after the try
                    // block, in place of the handler call.
                    updateSuccess = this.UpdateLastUpdatedAndAccessed(table, keyFieldName, keyValue, null, lastAccessedField, delegate (ReportPlusError e)
                    {
                        error = e;
                    });

                }
                else
                    updateSuccess = true;

            }
            catch (Exception e)
            {

                errorHandler.Invoke(ReportPlusError.CreateError(e));
                return;
            }

            if (updateSuccess)
                handler.Invoke(result);
            else
                errorHandler.Invoke(error);

        }

        /// <summary>
        /// Returns the non-key fields of the matched row as a name-to-value map, or null when no
        /// row matches. Columns come in GetSelectClause(metadata, false) order, so the reader index
        /// i advances only on non-primary-key fields. Example: fields Id (key), Name, Created
        /// select Name and Created; Name is read at column 0 and Created at column 1. Fields whose
        /// decoded value is null are left out of the map.
        /// </summary>
        public void GetSingleRecord(string table, string keyField, Object keyValue, string lastAccessedField, DataLayerDbRecordSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            ReportPlusError error = null;
            bool updateSuccess;
            Dictionary<string, object> result = null;
            try
            {
                DatasetMetadata metadata = metadatas[table];

                StringBuilder query = new StringBuilder();
                query.Append("SELECT ").Append(GetSelectClause(metadata, false));

                query.Append(" FROM ").Append(metadata.TableName);
                query.Append(" WHERE ").Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(keyField));
                query.Append(" = @keyValue");

                DatasetField field = GetField(metadata, keyField);

                lock (this.connection)
                {

                    using (DbCommand command = this.connection.CreateCommand())
                    {
                        command.CommandText = query.ToString();
                        command.Parameters.Add(GetParameterForField(field, "@keyValue"));
                        command.Parameters[0].Value = GetParameterValue(field, keyValue);


                        using (DbDataReader reader = command.ExecuteReader())
                        {

                            if (reader.Read())
                            {

                                result = new Dictionary<string, object>();
                                // The key is echoed from the argument rather than read from the
                                // row.
                                result[keyField] = keyValue;
                                int i = 0;
                                foreach (DatasetField field1 in metadata.Fields)
                                {
                                    if (!field1.PrimaryKey)
                                    {
                                        object value = GetFieldValue(field1, reader, i);
                                        if (value != null)
                                            result[field1.Name] = value;

                                        i++;
                                    }
                                }

                            }
                        }
                    }
                }
                if (result != null && lastAccessedField != null)
                {
                    updateSuccess = this.UpdateLastUpdatedAndAccessed(table, keyField, keyValue, null, lastAccessedField, delegate (ReportPlusError e)
                    {
                        error = e;
                    });

                }
                else
                    updateSuccess = true;

            }
            catch (Exception e)
            {
                // This is the only method that logs a query failure; it names the database file in
                // the message.
                logger.Error($"Error when querying {this.filePath} : {e}");
                errorHandler.Invoke(ReportPlusError.CreateError(e));
                return;
            }

            if (updateSuccess)
                handler.Invoke(result);
            else
                errorHandler.Invoke(error);

        }

        /// <summary>
        /// The handler runs only when the private overload returns true; on failure that overload
        /// has already called errorHandler.
        /// </summary>
        public void UpdateRecord(string table, string keyFieldName, string currentKeyValue, Dictionary<string, object> values, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (this.UpdateRecord(table, keyFieldName, currentKeyValue, values, lastUpdatedFieldName, lastAccessedFieldName, errorHandler))
                handler.Invoke();

        }

        private bool UpdateRecord(string table, string keyFieldName, string currentKeyValue, Dictionary<string, object> values, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerErrorBlock errorHandler)
        {
            try
            {
                DatasetMetadata metadata = metadatas[table];

                StringBuilder query = new StringBuilder();
                query.Append("UPDATE ").Append(table).Append(" SET ");
                int i = 0;
                // The keys are copied to a list once, so the SQL text and the parameter binding
                // below walk the same order and @value_i names line up.
                List<string> keys = values.Keys.ToList();
                foreach (String fieldName in keys)
                {
                    if (i > 0)
                        query.Append(", ");

                    query.Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(fieldName));
                    query.Append(" = @value_" + i);
                    i++;
                }

                if (lastUpdatedFieldName != null)
                {
                    // A comma is needed only if some column precedes it; with empty values and
                    // both timestamp names null, the SET list is empty and execution fails, which
                    // reaches errorHandler.
                    if (keys.Count > 0)
                        query.Append(", ");

                    query.Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(lastUpdatedFieldName));
                    query.Append(" = @lastUpdated");
                }

                if (lastAccessedFieldName != null)
                {
                    if (keys.Count > 0 || lastUpdatedFieldName != null)
                        query.Append(", ");

                    query.Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(lastAccessedFieldName));
                    query.Append(" = @lastAccessed");
                }

                query.Append(" WHERE ").Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(keyFieldName));
                query.Append(" = @keyValue");





                lock (this.connection)
                {
                    using (DbCommand command = this.connection.CreateCommand())
                    {
                        command.CommandText = query.ToString();
                        i = 0;
                        foreach (String fieldName in keys)
                        {
                            DatasetField field = GetField(metadata, fieldName);
                            DbParameter param = GetParameterForField(field, "@value_" + i);
                            command.Parameters.Add(param);

                            param.Value = GetParameterValue(field, values[fieldName]);
                            i++;
                        }

                        DatasetField keyField = GetField(metadata, keyFieldName);
                        DbParameter keyParam = GetParameterForField(keyField, "@keyValue");
                        command.Parameters.Add(keyParam);
                        // currentKeyValue lets the caller match the row by its old key while
                        // values carries a new one. When it is null, the key comes from values,
                        // and a missing entry throws KeyNotFoundException.
                        keyParam.Value = GetParameterValue(keyField, currentKeyValue ?? values[keyFieldName]);


                        // One timestamp is shared by both columns, so they hold the same value for
                        // the same update.
                        DateTime now = DateTime.UtcNow;
                        if (lastUpdatedFieldName != null)
                        {
                            DatasetField updateField = GetField(metadata, lastUpdatedFieldName);
                            DbParameter updateParam = GetParameterForField(updateField, "@lastUpdated");
                            command.Parameters.Add(updateParam);
                            updateParam.Value = GetParameterValue(updateField, now);
                        }

                        if (lastAccessedFieldName != null)
                        {
                            DatasetField updateField = GetField(metadata, lastAccessedFieldName);
                            DbParameter updateParam = GetParameterForField(updateField, "@lastAccessed");
                            command.Parameters.Add(updateParam);
                            updateParam.Value = GetParameterValue(updateField, now);
                        }
                        command.ExecuteNonQuery();

                    }
                }
            }
            catch (Exception e)
            {
                errorHandler.Invoke(ReportPlusError.CreateError(e));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Selects the key column itself for the given key; any non-null read means a row exists.
        /// Passing null for lastAccessedField means the check never touches timestamps.
        /// </summary>
        public void ExistsRecord(string table, string keyField, object keyValue, DataLayerDbExistsRecordSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.GetFieldValueFromSingleRecord(table, keyField, keyValue, keyField, null, delegate (Object value)
            {
                handler.Invoke(value != null);
            }, errorHandler);
        }

        public void InsertRecord(string table, Dictionary<string, object> values, string createdFieldName, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            try
            {
                DatasetMetadata metadata = metadatas[table];

                StringBuilder query = new StringBuilder();
                query.Append("INSERT INTO ").Append(table).Append("(");
                int i = 0;
                List<string> keys = values.Keys.ToList();
                foreach (String fieldName in keys)
                {
                    if (i > 0)
                        query.Append(", ");

                    query.Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(fieldName));
                    i++;
                }

                if (createdFieldName != null)
                    query.Append(", ").Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(createdFieldName));

                if (lastUpdatedFieldName != null)
                    query.Append(", ").Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(lastUpdatedFieldName));

                if (lastAccessedFieldName != null)
                    query.Append(", ").Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(lastAccessedFieldName));

                query.Append(") VALUES(");

                i = 0;
                foreach (String fieldName in keys)
                {
                    if (i > 0)
                        query.Append(", ");

                    query.Append("@value_" + i);
                    i++;
                }

                if (createdFieldName != null)
                    query.Append(", @created");

                if (lastUpdatedFieldName != null)
                    query.Append(", @lastUpdated");

                if (lastAccessedFieldName != null)
                    query.Append(", @lastAccessed");

                query.Append(")");

                lock (this.connection)
                {
                    using (DbCommand command = this.connection.CreateCommand())
                    {
                        command.CommandText = query.ToString();
                        i = 0;
                        foreach (String fieldName in keys)
                        {
                            DatasetField field = GetField(metadata, fieldName);
                            DbParameter param = GetParameterForField(field, "@value_" + i);
                            command.Parameters.Add(param);
                            param.Value = GetParameterValue(field, values[fieldName]);
                            i++;
                        }

                        // All three timestamp columns get this one value, so a fresh row has equal
                        // created, updated and accessed times.
                        DateTime now = DateTime.UtcNow;
                        if (createdFieldName != null)
                        {
                            DatasetField createdField = GetField(metadata, createdFieldName);
                            DbParameter createdParam = GetParameterForField(createdField, "@created");
                            command.Parameters.Add(createdParam);
                            createdParam.Value = GetParameterValue(createdField, now);
                        }

                        if (lastUpdatedFieldName != null)
                        {
                            DatasetField updateField = GetField(metadata, lastUpdatedFieldName);
                            DbParameter updateParam = GetParameterForField(updateField, "@lastUpdated");
                            command.Parameters.Add(updateParam);
                            updateParam.Value = GetParameterValue(updateField, now);
                        }

                        if (lastAccessedFieldName != null)
                        {
                            DatasetField updateField = GetField(metadata, lastAccessedFieldName);
                            DbParameter updateParam = GetParameterForField(updateField, "@lastAccessed");
                            command.Parameters.Add(updateParam);
                            updateParam.Value = GetParameterValue(updateField, now);
                        }

                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                errorHandler.Invoke(ReportPlusError.CreateError(e));
                return;
            }
            handler.Invoke();
        }

        /// <summary>
        /// Checks existence first, then updates the row matched by the key taken from values or
        /// inserts a new one, forwarding the same callbacks. values[keyField] is read before any
        /// try block, so a missing key throws to the caller instead of reaching errorHandler.
        /// </summary>
        public void InsertOrUpdateRecord(string table, string keyField, Dictionary<string, object> values, string createdField, string lastUpdatedField, string lastAccessField, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            Object keyValue = values[keyField];
            this.ExistsRecord(table, keyField, keyValue, delegate (bool exists)
            {
                if (exists)
                    this.UpdateRecord(table, keyField, null, values, lastUpdatedField, lastAccessField, handler, errorHandler);
                else
                    this.InsertRecord(table, values, createdField, lastUpdatedField, lastAccessField, handler, errorHandler);

            }, errorHandler);

        }

        /// <summary>
        /// Deletes all rows from each named table, then runs VACUUM to shrink the file. The first
        /// failure stops the loop, skips VACUUM and goes to errorHandler, leaving earlier tables
        /// already cleared. Each element is cast to String.
        /// </summary>
        public void ClearTables(List<object> tableNames, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {

            try
            {
                foreach (String table in tableNames)
                {
                    this.ExecuteNonQuery("DELETE FROM " + table);
                }
                ExecuteNonQuery("VACUUM");
            }
            catch (Exception e)
            {
                errorHandler.Invoke(ReportPlusError.CreateError(e));
                return;
            }

            handler.Invoke();
        }

        /// <summary>
        /// Deletes every row whose key equals keyValue; the handler receives the number of rows
        /// affected, which is 0 when none matched.
        /// </summary>
        public void DeleteRecords(string tableName, string keyField, object keyValue, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            int total = 0;

            try
            {
                DatasetMetadata metadata = metadatas[tableName];

                StringBuilder query = new StringBuilder();
                query.Append("DELETE FROM ").Append(tableName);
                query.Append(" WHERE ").Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(keyField)).Append(" = @keyValue");

                DatasetField field = GetField(metadata, keyField);

                lock (connection)
                {
                    using (DbCommand command = this.connection.CreateCommand())
                    {

                        command.CommandText = query.ToString();
                        command.Parameters.Add(GetParameterForField(field, "@keyValue"));
                        command.Parameters[0].Value = GetParameterValue(field, keyValue);
                        total = command.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception e)
            {
                errorHandler.Invoke(ReportPlusError.CreateError(e));
                return;
            }

            handler.Invoke(total);

        }

        /// <summary>
        /// Removes rows of table whose key does not appear in secondaryTableField of
        /// secondaryTable. Metadata is not consulted, so neither table needs to be registered here.
        /// By SQL NOT IN rules, a NULL in the subquery results makes the condition never true, so
        /// nothing is deleted.
        /// </summary>
        public void DeleteNotReferencedRecords(string table, string keyField, string secondaryTable, string secondaryTableField, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            try
            {
                StringBuilder query = new StringBuilder();
                query.Append("DELETE FROM ").Append(table).Append(" WHERE ");
                query.Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(keyField)).Append(" NOT IN (");

                query.Append("SELECT ").Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(secondaryTableField));
                query.Append(" FROM ").Append(secondaryTable).Append(")");

                this.ExecuteNonQuery(query.ToString());
            }
            catch (Exception e)
            {
                errorHandler.Invoke(ReportPlusError.CreateError(e));
                return;
            }
            handler.Invoke();
        }


        /// <summary>
        /// Passes the key as the only value, so the SET list writes the key onto itself and only
        /// the timestamp columns actually change.
        /// </summary>
        private bool UpdateLastUpdatedAndAccessed(string table, string keyFieldName, Object keyValue, string lastUpdatedFieldName, string lastAccessedFieldName, DataLayerErrorBlock errorHandler)
        {
            Dictionary<string, object> val = new Dictionary<string, object>();
            val[keyFieldName] = keyValue;
            return this.UpdateRecord(table, keyFieldName, null, val, lastUpdatedFieldName, lastAccessedFieldName, errorHandler);
        }

        /// <summary>
        /// Returns the provider's affected-row count; every command path in this class shares the
        /// lock taken here.
        /// </summary>
        private int ExecuteNonQuery(String str)
        {
            lock (this.connection)
            {
                using (DbCommand command = this.connection.CreateCommand())
                {
                    command.CommandText = str;
                    return command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name. Returns null when the name is absent; the
        /// first match wins if names repeat.
        /// </summary>
        private static DatasetField GetField(DatasetMetadata metadata, string fieldName)
        {
            return metadata.Fields.FirstOrDefault((f) => f.Name == fieldName);
        }

        /// <summary>
        /// Creates the parameter type of whichever provider this instance's connection belongs to.
        /// </summary>
        private DbParameter CreateParameter(string name, DbType type)
        {
            if (useMicrosoftSqlite)
                return new SqliteParameter(name, type);
            else
                return new SQLiteParameter(name, type);
        }

        //Use the underlying sql type for the parameter value
        private DbParameter GetParameterForField(DatasetField field, string parameterName)
        {
            // Dates map to Double because GetParameterValue turns them into seconds since 1970.
            // Every type other than Number and the three date types binds as String.
            switch (field.Type)
            {
                case DashboardDataType.Number:
                    return CreateParameter(parameterName, DbType.Double);
                case DashboardDataType.Date:
                case DashboardDataType.Time:
                case DashboardDataType.DateTime:
                    return CreateParameter(parameterName, DbType.Double);
                default:
                    return CreateParameter(parameterName, DbType.String);
            }
        }

        //We store strings as strings, and numbers as double (storing integers as real causes problems
        //Handle them appropriately when reading back from the db.
        private static object GetFieldValue(DatasetField field, DbDataReader reader, int col)
        {
            // Nullness is read before the type switch because GetDouble cannot read a NULL column.
            bool isNull = reader.IsDBNull(col);

            switch (field.Type)
            {
                case DashboardDataType.Number:
                    // A NULL number decodes to NaN, not null, so callers that test for null see a
                    // value.
                    return isNull ? double.NaN : reader.GetDouble(col);
                case DashboardDataType.Date:
                case DashboardDataType.Time:
                case DashboardDataType.DateTime:
                    if (isNull)
                        return null;

                    double sec = reader.GetDouble(col);
                    // Example: a stored 86400.5 decodes to 1970-01-02 00:00:00.5 UTC.
                    return date1970.AddSeconds(sec);

            }

            // Other types return the raw provider value as stored.
            return isNull ? null : reader[col];
        }

        /// <summary>
        /// Columns follow metadata.Fields order, which GetSingleRecord relies on for its reader
        /// indexes. includeKey false drops primary-key fields.
        /// </summary>
        private static string GetSelectClause(DatasetMetadata metadata, bool includeKey)
        {
            StringBuilder selectClause = new StringBuilder();
            foreach (DatasetField field in metadata.Fields)
            {
                if (includeKey || !field.PrimaryKey)
                {
                    if (selectClause.Length > 0)
                        selectClause.Append(", ");

                    selectClause.Append(NativeDataLayerUtility.GetSafeSqliteIdentifier(field.Name));
                }
            }
            return selectClause.ToString();
        }

        //Serialize dates as seconds since 1970 since neither .net sqlite provider serializes 100's of nanoseconds correctly
        private static object GetParameterValue(DatasetField field, Object value)
        {
            switch (field.Type)
            {
                case DashboardDataType.Date:
                case DashboardDataType.Time:
                case DashboardDataType.DateTime:
                    // The cast throws for null or non-DateTime values, so date fields always need
                    // a DateTime. Example: 1970-01-01 00:01:30 becomes 90.0.
                    DateTime dateValue = (DateTime)value;
                    return (dateValue - date1970).TotalSeconds;
            }

            // Null becomes DBNull.Value, which ADO.NET providers require to write SQL NULL.
            return (value != null) ? value : DBNull.Value;
        }




        /// <summary>
        /// Closes every cached instance's connection and empties the map, so the next
        /// GetNewInstance for any path builds a new instance. In-memory instances are not in the
        /// map and stay open.
        /// </summary>
        public static void SCloseAllConnections()
        {

            if (instances == null)
                return;

            foreach (NativeDbUtility instance in instances.Values)
            {
                if (instance.connection != null)
                    instance.connection.Close();
            }
            instances.Clear();


            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Despite being an instance method, this closes every cached instance in the process, not
        /// just this one.
        /// </summary>
        public void CloseAllConnections()
        {
            NativeDbUtility.SCloseAllConnections();
        }

        /// <summary>
        /// Attaches the file at path as schema "other", copies all rows of tableName from it into
        /// the table of the same name here, then detaches. Double quotes in path are doubled so it
        /// stays one quoted literal; with encryption on, the password is added as KEY with single
        /// quotes doubled. Returns false after reporting any failure, including a failed ATTACH.
        /// </summary>
        public bool CopyFrom(IDataLayerContext context, string path, string tableName, DataLayerErrorBlock errorHandler)
        {
            try
            {
                var query = string.Format("ATTACH DATABASE \"{0}\" as other", path.Replace("\"", "\"\""));

                if (LocalDbManager.IsDbEncryptionEnabled(context))
                {
                    string password = LocalDbManager.GetDbEncryptionPassword(context);
                    query += $" KEY '{password.Replace("'", "''")}'";
                }

                ExecuteNonQuery(query);
                // SELECT * copies columns by position, so both tables need the same columns in the
                // same order. If the insert fails, DETACH still runs, so the next ATTACH under
                // that name can succeed.
                try
                {
                    ExecuteNonQuery(string.Format("INSERT INTO {0} SELECT * FROM other.{0}", tableName));
                }
                finally
                {
                    ExecuteNonQuery("DETACH DATABASE other");
                }
                return true;

            }
            catch (Exception ex)
            {
                errorHandler(ReportPlusError.CreateError(ex));
                return false;
            }

        }

        /// <summary>
        /// Scans rows whose last-accessed seconds are older than now minus cacheMinAge, oldest
        /// first, passing each data value to o4o. The first row for which o4o returns true ends the
        /// scan, and its unique field value is returned; null means no row was accepted. Example:
        /// now = 1,000,000 seconds since 1970 and cacheMinAge 3600 selects rows with lastAccessed
        /// below 996,400.
        /// </summary>
        public object EvictLRUSelect(string table, string uniqueFieldName, string lastAccessedFieldName, string dataFieldName, long cacheMinAge, DataLayerObjectContinueBlock o4o)
        {
            DateTime evictDate = DateTime.UtcNow;
            double timeToEvictSeconds = (evictDate - date1970).TotalSeconds - cacheMinAge;
            lock (this.connection)
            {
                using (DbCommand command = this.connection.CreateCommand())
                {
                    command.CommandText = string.Format("SELECT {0}, {1} as data FROM {2} WHERE {3} < @evictTime ORDER BY {3} ASC",
                           uniqueFieldName, dataFieldName, table, lastAccessedFieldName);
                    DbParameter evictParam = CreateParameter("@evictTime", DbType.Double);
                    evictParam.Value = timeToEvictSeconds;
                    command.Parameters.Add(evictParam);

                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {

                            // The callback runs while the connection lock is held and the reader
                            // is still open.
                            if (o4o(reader[1]))
                                return reader[0];

                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Plain CREATE INDEX in SQLite throws when the index name already exists, so callers run
        /// this only once per database.
        /// </summary>
        public void CreateIndex(string indexName, string table, string indexedField)
        {
            ExecuteNonQuery(string.Format("CREATE INDEX {0} ON {1}({2})", indexName, table, indexedField));
        }

        /// <summary>
        /// Opened in the constructor and used as the lock object by every method that runs a
        /// command.
        /// </summary>
        DbConnection connection;

        /// <summary>
        /// Maps a table name to its metadata. Filled once in the constructor and read by the typed
        /// record methods to find fields.
        /// </summary>
        IDictionary<string, DatasetMetadata> metadatas;

        #region Microsoft Sqlite

        /// <summary>
        /// Process-wide: the native provider is set once for all instances, whichever one first
        /// takes this lock.
        /// </summary>
        static readonly object lockO = new object();
        static bool initialized = false;

        /// <summary>
        /// Per instance, but taken from settings at construction, so instances built under
        /// different settings can use different providers side by side.
        /// </summary>
        bool useMicrosoftSqlite;

        /// <summary>
        /// The check on initialized sits under lockO, so concurrent constructors register the
        /// provider only once.
        /// </summary>
        private static void EnsureMicrosoftSqlite(IDataLayerContext context)
        {
            lock (lockO)
            {
                if (!initialized)
                {
                    // The provider is the one of the SQLite3MC bundle, which Microsoft.Data.Sqlite
                    // initializes too: it opens plain and encrypted files alike, and connections
                    // opened before keep their handles (another native library would crash on them).
                    SQLitePCL.raw.SetProvider(new SQLite3Provider_sqlite3mc());
                    
                    initialized = true;
                }
            }
        }

        /// <summary>
        /// With pooling off, Close releases the native connection instead of returning it to a
        /// pool.
        /// </summary>
        public static DbConnection CreateMicrosoftConnection(IDataLayerContext context, string path)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = path;
            builder.Pooling = false;

            // Encrypt only when not in memory db
            if (LocalDbManager.IsDbEncryptionEnabled(context) && !IsInMemoryDatabase(path))
                builder.Password = LocalDbManager.GetDbEncryptionPassword(context);
            

            var cnnStr = builder.ToString();
            return new SqliteConnection(cnnStr);
        }


        #endregion


        #region  SQLite sqlite
        /// <summary>
        /// The System.Data.SQLite path needs no one-time setup, so this body is empty.
        /// </summary>
        private static void EnsureSQliteSqlite(IDataLayerContext context)
        {
        }

        /// <summary>
        /// No password is set on this path, so encryption settings do not affect the connections it
        /// creates.
        /// </summary>
        private static DbConnection CreateSQliteConnection(IDataLayerContext context, string path)
        {
            return new SQLiteConnection("Data Source=" + path);
        }
        #endregion


        /// <summary>
        /// Keyed by the path string exactly as passed, so different spellings of the same file get
        /// separate instances. Null until the first GetNewInstance call.
        /// </summary>
        static IDictionary<string, NativeDbUtility> instances;
        /// <summary>
        /// Used only in the error log message of GetSingleRecord.
        /// </summary>
        string filePath;
    }
}
