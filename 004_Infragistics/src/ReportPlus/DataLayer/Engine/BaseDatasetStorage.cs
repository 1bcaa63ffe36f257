/*
 * Stores a dataset's rows in a database table and reads them back, leaving the SQL dialect,
 * connection setup and type names to a subclass. The constructor either builds metadata from a
 * schema, works out the load limits and creates the database, or opens an existing one and reads
 * the field list back from its metadata table. Loading runs in a fixed order: BeginLoading
 * prepares one parameterized insert and opens a transaction, then RowFinished binds and inserts
 * each row while checking the row and string limits, and EndLoading commits or rolls back and
 * reports any limit that was hit. Every command here runs on the connection field, which this
 * class never assigns itself. GetStats groups columns by type and marks category and ignored
 * columns from their distinct-value counts.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using DbType = System.Data.DbType;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// @ignore
    /// </summary>
    public abstract class BaseDatasetStorage : BaseQueryableStorage, IDbDatasetStorage
    {
        #region Fields

        /// <summary>
        /// Shared logger for cleanup failures and trimmed-string notices.
        /// </summary>
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("DatasetStorage");

        /// <summary>
        /// Read on every RowFinished call to choose how numeric values are stored.
        /// </summary>
        protected IDataLayerContext context;

        /// <summary>
        /// Schema given at construction; null when an existing file is opened, and CreateRow passes
        /// it on unchanged.
        /// </summary>
        protected List<TableSchemaColumn> columns;

        /// <summary>
        /// Source of the load limits; may be null, in which case no limit applies.
        /// </summary>
        protected readonly DatasetStorageParams datasetStorageParams;

        /// <summary>
        /// Built from the schema or loaded from the metadata table; its field order is the order of
        /// the value parameters and of the table columns.
        /// </summary>
        protected DatasetMetadata metadata;

        protected DbConnection connection;
        /// <summary>
        /// Replaced each time a batch commits, so RowFinished reattaches the current one to the
        /// insert before every execute.
        /// </summary>
        protected DbTransaction transaction;

        /// <summary>
        /// Prepared once per load and reused for every row: parameter 0 holds the row id and
        /// parameter i+1 holds field i.
        /// </summary>
        protected DbCommand insertCommand;

        /// <summary>
        /// Sets the number of value parameters and table columns, and is the divisor for maxRows.
        /// </summary>
        protected int fieldCount;

        /// <summary>
        /// Field types in metadata order, used to configure each value parameter.
        /// </summary>
        protected DashboardDataType[] fieldTypes;

        /// <summary>
        /// Rows inserted so far; it also serves as the row id of the next row.
        /// </summary>
        protected int rowCount;

        /// <summary>
        /// Rows per transaction; RowFinished only commits in batches when this is positive, so the
        /// default -1 keeps the whole load in one transaction.
        /// </summary>
        protected int transactionSize = -1;

        /// <summary>
        /// MaxStorageCells divided by fieldCount with integer division, e.g. 1000 cells over 3
        /// fields gives 333 rows; null means no row limit.
        /// </summary>
        private long? maxRows;

        /// <summary>
        /// Cap on the summed length of all strings stored during a load, counted after trimming.
        /// </summary>
        private long? maxTotalStringsSize;

        /// <summary>
        /// Per-value length cap; longer strings are cut to this length instead of failing the load.
        /// </summary>
        private int? maxStringSize;

        /// <summary>
        /// Running total compared against maxTotalStringsSize.
        /// </summary>
        private long totalStringSize;

        /// <summary>
        /// Stores a value indicating how much we insertion failed.
        /// 0 - success
        /// 1 - CellCount limit reached
        /// 2 - TotalStrings limit reached
        /// </summary>
        private int appendRowFailed;

        /// <summary>
        /// Only causes an informational log line when loading ends.
        /// </summary>
        private bool someStringsTrimmed;

        /// <summary>
        /// Unix epoch at midnight UTC, exposed as a public static.
        /// </summary>
        public static readonly DateTime date1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Transform applied to Number values before binding; chosen per row in RowFinished.
        /// </summary>
        private delegate object HandleNumber(object value);

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates or opens a storage at the provided path
        /// </summary>
        /// <param name="context">the DataLayerContext</param>
        /// <param name="path">the file path</param>
        /// <param name="p"></param>
        public BaseDatasetStorage(IDataLayerContext context, string path, DatasetStorageParams p) : this(context, null, path, p) { }

        /// <summary>
        /// Creates a storage for the provided schema at the given path.
        /// If the schema is nil, then it will try to open the storage at the given path
        /// </summary>
        /// <param name="context">the DataLayerContext</param>
        /// <param name="columns">the schema of the datasource</param>
        /// <param name="path">the file path</param>
        /// <param name="p"></param>
        public BaseDatasetStorage(IDataLayerContext context, List<TableSchemaColumn> columns, string path, DatasetStorageParams p)
        {
            this.context = context;
            this.columns = columns;

            Path = path;
            datasetStorageParams = p;

            // A schema means a new storage. CreateMetadata must run first because maxRows divides
            // by the fieldCount it sets; the fieldCount > 0 check keeps an empty schema from
            // dividing by zero and leaves maxRows null.
            if (columns != null)
            {
                CreateMetadata(columns);
                if (datasetStorageParams?.MaxStorageCells != null && fieldCount > 0)
                {
                    maxRows = datasetStorageParams.MaxStorageCells.Value / fieldCount;
                }
                // Missing params or unset values leave the string limits null, which disables
                // them.
                maxTotalStringsSize = datasetStorageParams?.MaxTotalStringsSize == null ? null : (long?)datasetStorageParams.MaxTotalStringsSize.Value;
                maxStringSize = datasetStorageParams?.MaxStringSize == null ? null : (int?)datasetStorageParams.MaxStringSize.Value;
                CreateDatabase();
            }
            else
            {
                // With no schema the limits stay null, so loads into a storage opened this way are
                // never capped.
                OpenDatabase();
                LoadMetadata();
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// File location given at construction, used in log messages.
        /// </summary>
        public string Path { get; private set; }

        #endregion Properties

        #region Abstract methods

        protected abstract void CreateDatabase();

        protected abstract void OpenDatabase();

        protected abstract string GetTableName();

        protected abstract string GetMetadataTableName();

        /// <summary>
        /// Turns a field name into the identifier written into generated SQL for table columns and
        /// stats queries.
        /// </summary>
        protected abstract string GetSafeIdentifier(string name);

        public abstract IQueryGenerator GetQueryGenerator();

        /// <summary>
        /// May return null; CreateDataTable and AppendField then declare the column without a type.
        /// </summary>
        protected abstract string GetTypeName(DashboardDataType type);

        protected abstract string GetRowIdTypeName();

        protected abstract DbType GetRowIdParameterType();

        protected abstract void ConfigureParameter(DbParameter parameter, DashboardDataType type);

        protected abstract string GetIntTypeName();

        /// <summary>
        /// Receives the raw value of Date, DateTime and Time fields, including null, because
        /// RowFinished does no null check for these types.
        /// </summary>
        protected abstract void SetDateParameterValue(DbParameter parameter, DashboardDataType type, object value);

        public abstract bool SupportsSecondaryLoaders();

        public abstract void KeepData();

        public abstract void CloseConnection();

        #endregion Abstract methods

        #region Public methods

        /// <summary>
        /// Must run before the first RowFinished call; the command is prepared before the
        /// transaction that each insert is attached to. errorHandler is not used here.
        /// </summary>
        public virtual void BeginLoading(DataLayerErrorBlock errorHandler)
        {
            PrepareInsertCommand();
            BeginTransaction();
        }

        protected virtual void BeginTransaction()
        {
            transaction = connection.BeginTransaction();
        }

        /// <summary>
        /// Also called from RowFinished as soon as a limit is hit. A nonzero appendRowFailed
        /// selects the error to report; 1 and 2 map to the cell-count and string limits, and any
        /// other value gets a generic error.
        /// </summary>
        public virtual bool EndLoading(DataLayerErrorBlock errorHandler)
        {
            if (appendRowFailed != 0)
            {
                ReportPlusError reportPlusError;
                if (appendRowFailed == 1)
                {
                    reportPlusError = new ReportPlusError(ReportPlusErrorCode.DataSizeLimitReached_CellCount, "Exceeded limit of rows/cols for a dataset. Contact support in order to increase this limit.");
                }
                else if (appendRowFailed == 2)
                {
                    reportPlusError = new ReportPlusError(ReportPlusErrorCode.DataSizeLimitReached_TotalStrings, "Exceeded limit of string data. Contact support in order to increase this limit.");
                }
                else
                {
                    reportPlusError = new ReportPlusError(ReportPlusErrorCode.Other, "Loading failed for an unknown issue. Contact support.");
                }
                try
                {
                    // Discards only the rows since the last commit, so rows already committed in
                    // earlier batches when transactionSize is positive stay stored.
                    transaction.Rollback();
                    insertCommand.Dispose();
                }
                catch (Exception ex)
                {
                    logger.Error("[cache] Error while cleaning up failed loading. File:{}, error: {}", Path, ex);
                }
                // Cleanup errors are only logged so that the limit error still reaches the caller.
                // errorHandler is called without a null check on this path, unlike the commit path
                // below.
                errorHandler(reportPlusError);
                return false;
            }

            if (someStringsTrimmed)
            {
                logger.Info("Some strings have been trimmed for dataset {}", Path);
            }
            try
            {
                CommitTransaction();
                insertCommand.Dispose();
            }
            catch (Exception e)
            {
                errorHandler?.Invoke(ReportPlusError.CreateError(e));
                return false;
            }
            return true;
        }

        private void CommitTransaction()
        {
            transaction.Commit();
        }

        /// <summary>
        /// The caller fills this row and passes it back to RowFinished.
        /// </summary>
        public virtual IDataRow CreateRow()
        {
            return new DataRow(columns);
        }

        /// <summary>
        /// Gets the Dataset's metadata stored at a previous time.
        /// </summary>
        /// <returns></returns>
        public virtual DatasetMetadata GetMetadata()
        {
            return metadata;
        }

        public virtual void Merge(IDbDatasetStorage storage)
        {
            throw new NotSupportedException();
        }

        public virtual void AttachDataset(IDbDataset storage, string alias) { }

        public virtual void DettachDataset(IDbDataset dataset, string alias) { }

        /// <summary>
        /// Used when the legacy cache setting is on; numbers are bound unchanged.
        /// </summary>
        private object HandleSQLiteNumber(object value)
        {
            // no modifications here
            return value;
        }

        /// <summary>
        /// Maps double or float NaN to null, which RowFinished binds as DBNull; all other values
        /// pass through.
        /// </summary>
        private object HandleMSSQLiteNumber(object value)
        {
            if ((value is double && double.IsNaN((double)value))
                || (value is float && float.IsNaN((float)value)))
            {
                return null;
            }
            return value;
        }

        /// <summary>
        /// Binds one filled row to the prepared insert and executes it. Returns false when a limit
        /// stopped the load; EndLoading has already rolled back and reported the error by then.
        /// </summary>
        public virtual bool RowFinished(IDataRow irow, DataLayerErrorBlock errorHandler)
        {
            DataRow row = (DataRow)irow;
            // The row's own field count drives the loop, and values go to parameters[j + 1], so a
            // row may not have more fields than the command has value parameters.
            int fieldCount = row.FieldCount;
            // The limit is checked before anything is bound. With maxRows 333, rows 0 to 332 are
            // inserted and the next call finds rowCount 333 and fails.
            if (maxRows != null && rowCount >= maxRows)
            {
                appendRowFailed = 1;
                EndLoading(errorHandler);
                return false;
            }

            DbParameterCollection parameters = insertCommand.Parameters;
            // The row id is the zero-based insert index.
            parameters[0].Value = rowCount;
            HandleNumber handleNumber;
            if (context.Settings.General.IsLegacyCacheEnabled)
            {
                handleNumber = HandleSQLiteNumber;
            }
            else
            {
                handleNumber = HandleMSSQLiteNumber;
            }
            for (int j = 0; j < fieldCount; j++)
            {
                object obj = row.dataArray[j];

                switch (row.dataType[j])
                {
                    case DashboardDataType.Number:
                        obj = handleNumber(obj);
                        parameters[j + 1].Value = obj == null ? (object)DBNull.Value : obj;
                        break;
                    case DashboardDataType.Date:
                    case DashboardDataType.DateTime:
                    case DashboardDataType.Time:
                        SetDateParameterValue(parameters[j + 1], row.dataType[j], obj);
                        break;
                    // Strings and any other type are stored as their ToString text.
                    default:
                        if (obj == null)
                        {
                            parameters[j + 1].Value = DBNull.Value;
                        }
                        else
                        {
                            var stringValue = obj.ToString();
                            // With maxStringSize 5, "abcdefgh" is stored as "abcde".
                            if (maxStringSize != null && stringValue.Length > maxStringSize)
                            {
                                stringValue = stringValue.Substring(0, (int)((long)maxStringSize));
                                someStringsTrimmed = true;
                            }

                            // The check uses >=, so reaching the cap exactly also fails: with a
                            // cap of 100 and a total of 95, a 5-character value fails the load.
                            // The row is then not inserted.
                            totalStringSize += stringValue.Length;
                            if (maxTotalStringsSize != null && totalStringSize >= maxTotalStringsSize)
                            {
                                appendRowFailed = 2;
                                EndLoading(errorHandler);
                                return false;
                            }

                            parameters[j + 1].Value = stringValue;
                        }
                        break;
                }
            }
            insertCommand.Transaction = transaction;
            insertCommand.ExecuteNonQuery();
            rowCount++;

            // With transactionSize 1000, a commit happens after rows 1000, 2000 and so on, and a
            // new transaction is opened right away for the next insert.
            if (transactionSize > 0 && rowCount % transactionSize == 0)
            {
                CommitTransaction();
                BeginTransaction();
            }
            return true;
        }

        /// <summary>
        /// Runs the query on this storage's connection. handler is called only for a non-null
        /// result, and exceptions are reported with their message, or their ToString text when the
        /// message is null.
        /// </summary>
        public virtual void RunColumnsQuery(IDataLayerRequestContext requestContext, string sql, List<DatasetField> fields, int maxRowsToRead,
            DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            try
            {
                QueryResult result = RunColumnsQuery(connection, sql, fields, maxRowsToRead, errorHandler);
                if (result != null)
                {
                    handler(result);
                }
            }
            catch (Exception e)
            {
                errorHandler(ReportPlusError.CreateError(e, e.Message ?? e.ToString()));
            }
        }

        public virtual void RunCqlLoaderQuery(IDataLayerRequestContext requestContext, string query, List<DatasetField> fields, IDataLoader loader, IDataRow row,
CPList datasetsAlias, Dictionary<string, object> datasetsByAlias, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Each alias in list order is attached and then gets its own name conversion applied
            // to the query. datasetsByAlias must hold every listed alias, otherwise the dictionary
            // indexer throws.
            for (int i = 0; i < datasetsAlias.Count; i++)
            {
                string alias = (string)datasetsAlias[i];
                IDbDataset dataset = (IDbDataset)datasetsByAlias[alias];
                AttachDataset(dataset, alias);
                query = ApplyTableNameConversion(query, alias, dataset);
            }

            // Both the success and the error callback detach every alias before forwarding, so
            // datasets stay attached only while the query runs.
            this.RunLoaderQuery(requestContext, query, fields, loader, row, () =>
            {
                DetachAll(datasetsAlias, datasetsByAlias);
                handler();
            }, (error) =>
            {
                DetachAll(datasetsAlias, datasetsByAlias);
                errorHandler(error);
            });
        }

        private void DetachAll(CPList datasetsAlias, Dictionary<string, object> datasetsByAlias)
        {
            for (int i = 0; i < datasetsAlias.Count; i++)
            {
                string alias = (string)datasetsAlias[i];
                IDbDataset dataset = (IDbDataset)datasetsByAlias[alias];
                DettachDataset(dataset, alias);
            }
        }

        /// <summary>
        /// The default leaves the query unchanged.
        /// </summary>
        protected virtual string ApplyTableNameConversion(string query, string alias, IDbDataset dataset)
        {
            return query;
        }

        /// <summary>
        /// Routes the parameterized query to the overload that takes this storage's connection.
        /// </summary>
        public override void RunLoaderQuery(IDataLayerRequestContext requestContext, string sql, CPDictionary parameters, List<DatasetField> fields, IDataLoader loader, IDataRow row, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            RunLoaderQuery(connection, sql, parameters, fields, loader, row, handler, errorHandler);
        }

        public void RunLoaderQuery(IDataLayerRequestContext requestContext, string sql, List<DatasetField> fields, IDataLoader loader, IDataRow row,
           DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Uses the same path with null query parameters.
            base.RunLoaderQuery(connection, sql, null, fields, loader, row, handler, errorHandler);
        }

        /// <summary>
        /// Creates one stats object per schema column in schema order; that list is what the result
        /// returns. The typed sublists only group the objects for the batched fill calls.
        /// </summary>
        public virtual DatasetStats GetStats(List<TableSchemaColumn> schema)
        {
            var list = new List<object>();

            foreach (TableSchemaColumn column in schema)
            {
                BaseColumnStats stats;
                switch (column.Type)
                {
                    case DashboardDataType.Date:
                    case DashboardDataType.DateTime:
                    case DashboardDataType.Time:
                        stats = new ColumnDateStats();
                        break;
                    case DashboardDataType.Number:
                        stats = new ColumnNumericStats();
                        break;
                    case DashboardDataType.String:
                    default:
                        stats = new ColumnStringStats();
                        break;
                }
                stats.column = column;
                list.Add(stats);
            }
            var dateStats = new List<ColumnDateStats>();
            var numStats = new List<ColumnNumericStats>();
            var strStats = new List<ColumnStringStats>();

            // This pass repeats the first switch, so each cast matches the stats type created for
            // that column.
            foreach (BaseColumnStats stats in list)
            {
                switch (stats.column.Type)
                {
                    case DashboardDataType.Date:
                    case DashboardDataType.DateTime:
                    case DashboardDataType.Time:
                        dateStats.Add((ColumnDateStats)stats);
                        break;
                    case DashboardDataType.Number:
                        numStats.Add((ColumnNumericStats)stats);
                        break;
                    case DashboardDataType.String:
                    default:
                        strStats.Add((ColumnStringStats)stats);
                        break;
                }
            }

            if (dateStats.Count > 0)
            {
                FillMultipleDateColumnStats(dateStats);
            }
            if (numStats.Count > 0)
            {
                FillMultipleNumericColumnStats(numStats);
                foreach (ColumnNumericStats stats in numStats)
                {
                    // A numeric column counts as a category when it has 20 or fewer distinct
                    // values; 20 qualifies, 21 does not.
                    stats.isCategoryColumn = stats.distinctValuesCount <= 20;
                }
            }
            if (strStats.Count > 0)
            {
                FillMultipleStringColumnStats(strStats);
                foreach (ColumnStringStats stats in strStats)
                {
                    // String columns with more than 20 distinct values are marked ignored.
                    if (stats.distinctValuesCount > 20)
                    {
                        stats.isIgnored = true;
                    }
                }
            }

            return new DatasetStats(schema)
            {
                ColumnCount = schema.Count,
                ColumnStats = list
            };
        }

        #endregion Public methods

        #region Private methods

        protected virtual void PrepareInsertCommand()
        {
            var sb = new StringBuilder();
            sb.Append("INSERT INTO ").Append(GetTableName()).Append(" VALUES(@_rp_rowid");
            for (int i = 0; i < fieldCount; i++)
            {
                sb.Append(", @value_" + i);
            }
            sb.Append(")");

            insertCommand = connection.CreateCommand();

            insertCommand.CommandText = sb.ToString();
            var parameter = insertCommand.CreateParameter();
            parameter.ParameterName = "@_rp_rowid";
            parameter.DbType = GetRowIdParameterType();
            // The parameters are added in the same order as the indexes RowFinished uses.
            insertCommand.Parameters.Add(parameter);
            for (int i = 0; i < fieldCount; i++)
            {
                var paramName = "@value_" + i;

                DashboardDataType type = fieldTypes[i];
                parameter = insertCommand.CreateParameter();
                parameter.ParameterName = paramName;

                ConfigureParameter(parameter, type);
                insertCommand.Parameters.Add(parameter);
            }
            // Called only after every parameter's type has been configured.
            insertCommand.Prepare();
        }

        /// <summary>
        /// Returns true on completion; a failing statement throws instead of returning false.
        /// </summary>
        protected virtual bool ExecuteNonQuery(string str)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = str;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Adds the type name only when it is non-null.
        /// </summary>
        private StringBuilder AppendField(StringBuilder str, string fieldName, string typeName)
        {
            str.Append(fieldName);
            if (typeName != null)
            {
                str.Append(" ").Append(typeName);
            }

            return str;
        }

        /// <summary>
        /// Creates the metadata table, then inserts one row per field with a single command whose
        /// parameters are rebuilt for each field. The field index is what LoadMetadata sorts by.
        /// fieldType holds the enum value, which LoadMetadata reads back as an int and casts.
        /// DateFormat is not stored, so it is not restored on load.
        /// </summary>
        protected virtual bool CreateMetadataTable()
        {
            var table = GetMetadataTableName();
            var str = new StringBuilder();
            str.Append("CREATE TABLE ").Append(table).Append("(");
            AppendField(str, "fieldIndex", GetIntTypeName()).Append(", ");
            AppendField(str, "fieldId", GetTypeName(DashboardDataType.String)).Append(", ");
            AppendField(str, "fieldLabel", GetTypeName(DashboardDataType.String)).Append(", ");
            AppendField(str, "fieldType", GetIntTypeName()).Append(", ");
            AppendField(str, "fieldExpression", GetTypeName(DashboardDataType.String)).Append(")");

            if (!ExecuteNonQuery(str.ToString()))
            {
                return false;
            }

            string insert = "INSERT INTO " + table + "(fieldIndex, fieldId, fieldLabel, fieldType, fieldExpression) VALUES " +
             "(@fieldIndex, @fieldId, @fieldLabel, @fieldType, @fieldExpression)";
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = insert;
                // Only the expression parameter gets an explicit type, so it stays typed as a
                // string even when its value is DBNull.
                var fieldTypeDbType = DbType.String;
                for (int i = 0; i < fieldCount; i++)
                {
                    DatasetField field = metadata.Fields[i];

                    var param = cmd.CreateParameter();
                    param.ParameterName = "@fieldIndex";
                    param.Value = i;
                    cmd.Parameters.Add(param);

                    param = cmd.CreateParameter();
                    param.ParameterName = "@fieldId";
                    param.Value = field.Name;
                    cmd.Parameters.Add(param);

                    param = cmd.CreateParameter();
                    param.ParameterName = "@fieldLabel";
                    param.Value = field.Label == null ? (object)DBNull.Value : field.Label;
                    cmd.Parameters.Add(param);

                    param = cmd.CreateParameter();
                    param.ParameterName = "@fieldType";
                    param.Value = field.Type;
                    cmd.Parameters.Add(param);

                    param = cmd.CreateParameter();
                    param.ParameterName = "@fieldExpression";
                    param.DbType = fieldTypeDbType;
                    param.Value = field.Expression == null ? (object)DBNull.Value : field.Expression;
                    cmd.Parameters.Add(param);
                    cmd.ExecuteNonQuery();
                    // Cleared so the next field can add parameters with the same names again.
                    cmd.Parameters.Clear();
                }
                cmd.Dispose();
                return true;
            }
        }

        /// <summary>
        /// Field i takes the name, type, date format and label of schema column i, in schema order.
        /// </summary>
        private void CreateMetadata(List<TableSchemaColumn> schema)
        {
            metadata = new DatasetMetadata();
            fieldCount = schema.Count;
            fieldTypes = new DashboardDataType[fieldCount];
            for (int cacheIndex = 0; cacheIndex < fieldCount; cacheIndex++)
            {
                TableSchemaColumn schemaColumn = schema[cacheIndex];
                var field = new DatasetField(schemaColumn.Name, schemaColumn.Type);
                field.DateFormat = schemaColumn.DateFormat;
                field.Label = schemaColumn.Label;

                metadata.AddField(field);
                fieldTypes[cacheIndex] = schemaColumn.Type;
            }
        }

        /// <summary>
        /// Rebuilds metadata from the stored rows in fieldIndex order. The reader's ordinals 0 to 3
        /// follow the SELECT list, and NULL labels or expressions become null. fieldCount and
        /// fieldTypes are then recomputed from the loaded fields.
        /// </summary>
        protected virtual void LoadMetadata()
        {
            metadata = new DatasetMetadata();

            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "SELECT fieldId, fieldLabel, fieldType, fieldExpression FROM " + GetMetadataTableName() + " ORDER BY fieldIndex ASC";
                using (var reader = cmd.ExecuteReader())
                {
                    int count = reader.FieldCount;
                    while (reader.Read())
                    {
                        var name = reader.GetString(0);
                        var label = reader.IsDBNull(1) ? null : reader.GetString(1);
                        var typeid = reader.GetInt32(2);
                        var expression = reader.IsDBNull(3) ? null : reader.GetString(3);

                        var field = new DatasetField(name, (DashboardDataType)typeid);
                        field.Label = label;
                        field.Expression = expression;

                        metadata.AddField(field);
                    }
                    reader.Close();
                }
                cmd.Dispose();
            }
            fieldCount = metadata.Fields.Count;
            fieldTypes = new DashboardDataType[fieldCount];
            for (int cacheIndex = 0; cacheIndex < fieldCount; cacheIndex++)
            {
                fieldTypes[cacheIndex] = metadata.Fields[cacheIndex].Type;
            }
        }

        /// <summary>
        /// Produces "CREATE TABLE &lt;table&gt;(_rp_rowid &lt;rowid type&gt;, &lt;safe name&gt;
        /// &lt;type&gt;, ...)", dropping any type the subclass returns as null. The column order
        /// matches the positional insert.
        /// </summary>
        protected virtual bool CreateDataTable()
        {
            var str = new StringBuilder();
            str.Append("CREATE TABLE " + GetTableName() + "(");
            str.Append("_rp_rowid");
            string rowIdType = GetRowIdTypeName();
            if (rowIdType != null)
            {
                str.Append(" ");
                str.Append(rowIdType);
            }
            for (int i = 0; i < fieldCount; i++)
            {
                DatasetField field = metadata.Fields[i];
                str.Append(", ");
                str.Append(GetSafeIdentifier(field.Name));
                var typename = GetTypeName(field.Type);
                if (typename != null)
                {
                    str.Append(" ");
                    str.Append(typename);
                }
            }
            str.Append(")");

            return ExecuteNonQuery(str.ToString());
        }

        /// <summary>
        /// For date columns a and b it builds "SELECT MIN(a), MAX(a), MIN(b), MAX(b) FROM
        /// &lt;table&gt;" and records two result fields per column. It is virtual, so subclasses
        /// may override it.
        /// </summary>
        public virtual void FillMultipleDateColumnStats(List<ColumnDateStats> multipleStats)
        {
            var str = new StringBuilder("SELECT ");
            bool isFirst = true;

            var emptyFieldResults = new List<DatasetField>();

            foreach (ColumnDateStats stats in multipleStats)
            {
                if (isFirst) { isFirst = false; }
                else
                {
                    str.Append(", ");
                }
                str.Append("MIN(");
                str.Append(GetSafeIdentifier(stats.column.Name));
                str.Append("), MAX(");
                str.Append(GetSafeIdentifier(stats.column.Name));
                str.Append(")");

                emptyFieldResults.Add(new DatasetField("min", DashboardDataType.Date));
                emptyFieldResults.Add(new DatasetField("max", DashboardDataType.Date));
            }
            str.Append(" FROM ").Append(GetTableName());
        }

        /// <summary>
        /// Builds one COUNT(DISTINCT column) per numeric column in a single SELECT, with one result
        /// field per column.
        /// </summary>
        public virtual void FillMultipleNumericColumnStats(List<ColumnNumericStats> multipleStats)
        {
            var str = new StringBuilder("SELECT ");
            bool isFirst = true;

            var emptyFieldResults = new List<DatasetField>();

            foreach (ColumnNumericStats stats in multipleStats)
            {
                if (isFirst) { isFirst = false; }
                else
                {
                    str.Append(", ");
                }
                str.Append("COUNT(DISTINCT ");
                str.Append(GetSafeIdentifier(stats.column.Name));
                str.Append(")");

                emptyFieldResults.Add(new DatasetField("count", DashboardDataType.Number));
            }
            str.Append(" FROM ").Append(GetTableName());
        }

        /// <summary>
        /// The same query shape as the numeric version, but this method is not virtual.
        /// </summary>
        public void FillMultipleStringColumnStats(List<ColumnStringStats> multipleStats)
        {
            var str = new StringBuilder("SELECT ");
            bool isFirst = true;

            var emptyFieldResults = new List<DatasetField>();

            foreach (ColumnStringStats stats in multipleStats)
            {
                if (isFirst) { isFirst = false; }
                else
                {
                    str.Append(", ");
                }
                str.Append("COUNT(DISTINCT ");
                str.Append(GetSafeIdentifier(stats.column.Name));
                str.Append(")");

                emptyFieldResults.Add(new DatasetField("count", DashboardDataType.Number));
            }
            str.Append(" FROM ").Append(GetTableName());
        }

        #endregion Private methods
    }
}
