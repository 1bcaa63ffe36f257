/*
 * Keeps a dataset in an SQLite file, using System.Data.SQLite when the legacy cache setting is on
 * and Microsoft.Data.Sqlite otherwise, and gives the base storage class its SQLite names,
 * parameter types and date conversions. Dates are stored as seconds since date1970: whole seconds
 * in Int64 when NewLocalProcessingEnabled is off, fractional seconds in doubles when it is on, and
 * writers and readers must agree on the mode. A file created here is deleted when its connection
 * closes unless KeepData was called first. Iterator hands out at most one SqliteDatasetIterator at
 * a time under a lock on the connection, and CloseConnection releases it. Other files can be
 * attached for merging or joint queries.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using SQLitePCL;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;
using System.Linq;
using Microsoft.Data.Sqlite;
using Infragistics.ReportPlus.DataLayer.Engine.Db;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Storage of complete datasets. It stores subsequent calls to AppendRows of received rows from a server in an SQLite database.
    /// It contains methods for executing SELECT queries on the database, especially useful in the dashboard viewer when we need to display
    /// only portions of our available data.
    /// </summary>
    public class SqliteDatasetStorage: BaseDatasetStorage
    {
        /// <summary>
        /// Set only by CreateDatabase; when true, OpenDatabase subscribes the handler that deletes
        /// the file on close.
        /// </summary>
        private bool fileCreated = false;
        /// <summary>
        /// Set by KeepData; when true, the file survives the connection closing.
        /// </summary>
        private bool keepData = false;

        public SqliteDatasetStorage(IDataLayerContext context, string path, DatasetStorageParams datasetStorageParams)
            : base(context, path, datasetStorageParams)
        {
        }

        public SqliteDatasetStorage(IDataLayerContext context, List<TableSchemaColumn> columns, string path, DatasetStorageParams datasetStorageParams)
            : base(context, columns, path, datasetStorageParams)
        { }

        protected override string GetTableName()
        {
            return "dataset";
        }

        protected override string GetMetadataTableName()
        {
            return "metadata";
        }

        protected override string GetSafeIdentifier(string name)
        {
            return NativeDataLayerUtility.GetSafeSqliteIdentifier(name);
        }
        public override IQueryGenerator GetQueryGenerator()
        {
            return new SqliteQueryGenerator(GetMetadata());
        }

        protected override DbType GetRowIdParameterType()
        {
            return DbType.Int64;
        }

        protected override string GetTypeName(DashboardDataType type)
        {
            return null;
        }

        protected override string GetRowIdTypeName()
        {
            return null;
        }

        public override bool SupportsSecondaryLoaders()
        {
            return true;
        }

        /// <summary>
        /// Date, DateTime and Time parameters get the same type that SetDateParameterValue
        /// produces: Double with new local processing, Int64 without it.
        /// </summary>
        protected override void ConfigureParameter(DbParameter parameter, DashboardDataType type)
        {
            switch (type)
            {
                case DashboardDataType.Number:
                    parameter.DbType = DbType.Double;
                    break;
                case DashboardDataType.Date:
                case DashboardDataType.DateTime:
                case DashboardDataType.Time:
                    parameter.DbType = context.Settings.General.NewLocalProcessingEnabled ? DbType.Double : DbType.Int64;
                    break;
                default:
                    parameter.DbType = DbType.String;
                    break;
            }
        }

        protected override string GetIntTypeName()
        {
            return null;
        }

        /// <summary>
        /// Without new local processing, a long is taken as whole seconds already and a DateTime is
        /// cut to whole seconds. With it, a DateTime keeps millisecond precision and a long is cast
        /// to double. Any other value, null included, becomes DBNull.
        /// </summary>
        protected override void SetDateParameterValue(DbParameter parameter, DashboardDataType type, object value)
        {
            if (!context.Settings.General.NewLocalProcessingEnabled)
            {
                if (value is long)
                    parameter.Value = (long)value;
                else if (value is DateTime)
                    parameter.Value = DateTimeValueSecondsResolution(value);
                else
                    parameter.Value = DBNull.Value;
            }
            else
            {
                if (value is DateTime)
                    parameter.Value = DateTimeValueSubSecondsResolution(value);
                else if (value is long)
                    parameter.Value = (double)(long)value;
                else
                    parameter.Value = DBNull.Value;
            }
        }

        /// <summary>
        /// A tick is 100 ns, so 10,000,000 ticks make a second. Example: 90.7 s after date1970 is
        /// 907,000,000 ticks, giving 90.
        /// </summary>
        internal static long DateTimeValueSecondsResolution(object value)
        {
            return DataLayerUtility.IntegerDivisionRoundingTowardsNegInf(((DateTime)value).Ticks - date1970.Ticks, 10000000L); 
        }
        /// <summary>
        /// Divides ticks by 10,000 to get whole milliseconds, then by 1000 to get seconds with a
        /// millisecond fraction. Example: 1.5 s after date1970 is 15,000,000 ticks, giving 1500 and
        /// then 1.5.
        /// </summary>
        internal static double DateTimeValueSubSecondsResolution(object value)
        {
            return DataLayerUtility.IntegerDivisionRoundingTowardsNegInf(((DateTime)value).Ticks - date1970.Ticks, 10000) / (double)1000;
        }

        protected override DateTime ReadDateValue(DbDataReader reader, int column)
        {
            return DateTime(reader, column, context.Settings.General.NewLocalProcessingEnabled);
        }

        /// <summary>
        /// Reverses the two encodings. With tsSubsecond the column is read as a double of seconds
        /// and added as milliseconds (1.5 gives 1500 ms); otherwise it is read as an Int64 of whole
        /// seconds.
        /// </summary>
        internal static DateTime DateTime(DbDataReader reader, int column, bool tsSubsecond)
        {
            if (tsSubsecond)
            {
                var v = reader.GetDouble(column);
                return date1970.AddMilliseconds(v * 1000); 
            } else
            {
                var v = reader.GetInt64(column);
                return date1970.AddSeconds((double)v);
            }
        }

        /// <summary>
        /// Path and alias sit inside double quotes in the SQL text, so any double quote in them is
        /// doubled. With encryption enabled, the password is appended as a KEY clause in single
        /// quotes, with its single quotes doubled.
        /// </summary>
        private void AttachDataset(string alias, String otherPath)
        {
            var safePath = otherPath?.Replace("\"", "\"\"");
            var safeAlias = alias?.Replace("\"", "\"\"");
            if (LocalDbManager.IsDbEncryptionEnabled(context))
            {
                var stringCommand = $"ATTACH DATABASE \"{safePath}\" as \"{safeAlias}\"";
                string encryptionPassword = LocalDbManager.GetDbEncryptionPassword(context);
                stringCommand += $" KEY '{encryptionPassword.Replace("'", "''")}'";
                this.ExecuteNonQuery(stringCommand);
            }
            else
            {
                this.ExecuteNonQuery($"ATTACH DATABASE \"{safePath}\" as \"{safeAlias}\"");
            }
        }

        /// <summary>
        /// Works only with another SqliteDatasetStorage; any other storage type fails the cast. The
        /// other file is attached as other and all its rows are copied with SELECT *, which needs
        /// both tables to have the same columns in the same order. The file is then detached and
        /// its row count added to this one's.
        /// </summary>
        public override void Merge(IDbDatasetStorage dataset)
        {
            var other = (SqliteDatasetStorage)dataset;
            var otherPath = other.Path;
            AttachDataset("other", otherPath);
            ExecuteNonQuery("INSERT INTO dataset SELECT * FROM other.dataset");
            ExecuteNonQuery("DETACH DATABASE other");
            rowCount += other.rowCount;
        }

        /// <summary>
        /// Attaches the file of an IDbDataset under the caller's alias so queries can name its
        /// tables; DettachDataset with the same alias undoes it.
        /// </summary>
        public override void AttachDataset(IDbDataset dataset, string alias)
        {
            var otherPath = dataset.GetFilePath();
            AttachDataset(alias, otherPath);
        }

        public override void DettachDataset(IDbDataset dataset, string alias)
        {
            this.ExecuteNonQuery("DETACH DATABASE \"" + alias?.Replace("\"", "\"\"") + "\"");
        }

        /// <summary>
        /// fileCreated is set before OpenDatabase so the new connection gets the delete-on-close
        /// handler. Only the legacy mode creates the empty file before opening; the other mode
        /// creates nothing here.
        /// </summary>
        protected override void CreateDatabase()
        {
            fileCreated = true;

            if (context.Settings.General.IsLegacyCacheEnabled)
            {
                SQLiteConnection.CreateFile(Path);
                logger.Debug("Created {}", Path);
            }

            OpenDatabase();

            CreateDataTable();
            CreateMetadataTable();
        }

        protected override void OpenDatabase()
        {
            if(context.Settings.General.IsLegacyCacheEnabled){
                var connectionString = "Data Source=" + Path + ";Synchronous=Off;Journal Mode=Off";
                connection = new SQLiteConnection(connectionString);
                if(LocalDbManager.IsDbEncryptionEnabled(context)){
                    throw new Exception("Encryption isn't supported when using the legacy cache provider.");
                }
            } else {
                connection = NativeDbUtility.CreateMicrosoftConnection(context, Path);
            }
            if(fileCreated)
                connection.StateChange += Connection_StateChange;
            connection.Open();
            // The time-zone function and the STDEV and VARIANCE aggregates are registered
            // globally through System.Data.SQLite; the Microsoft provider path uses
            // RegisterUserDefinedFunctions instead.
            SQLiteFunction.RegisterFunction(typeof(ApplyTimeZoneFunction));
            SQLiteFunction.RegisterFunction(typeof(StDevFunction));
            SQLiteFunction.RegisterFunction(typeof(VarianceFunction));

            if(!context.Settings.General.IsLegacyCacheEnabled){
                // Required pragmas to ensure sustained performance after batching with a large lunch of records
                // https://blog.devart.com/increasing-sqlite-performance.html#Batching_large_numbers_of_records
                // Synchronous: Full: the normal setting has the SQLite database engine to execute a FSYNC operation at crash-critical moments. FULL ensures consistency against OS and hardware crashes.
                // Synchronous: Off: the database engine continues without SYNC operations when FSYNC fails while writing data to disk.
                this.ExecuteNonQuery("PRAGMA synchronous = Off");

                // Journal Mode: Delete
                // Journal Mode: DELETE is the normal behavior
                // Journal Mode: Write-Ahead Log (WAL)
                // Journal Mode: PERSIST
                // Journal Mode: Off - Disable the rollback journal completely. This enables faster but dangerous operation
                // This one: Bypass the rollback journal altogether. This mode is recommended for bulk data operations. But should be used with caution. Failed or interrupted transaction can corrupt the database.
                this.ExecuteNonQuery("PRAGMA journal_mode = Off");

                if(LocalDbManager.IsDbEncryptionEnabled(context)){
                    this.ExecuteNonQuery("PRAGMA cipher_page_size = 4096");
                }
                // Must stay in this branch, because it casts the connection to the Microsoft
                // provider's SqliteConnection.
                RegisterUserDefinedFunctions();
            }
        }

        /// <summary>
        /// Adds to this connection the stdev and variance aggregates, plus scalar sqrt, sign,
        /// power, log (natural) and log10. The scalars map straight onto System.Math on doubles, so
        /// sqrt of a negative gives NaN and log of 0 gives negative infinity.
        /// </summary>
        private void RegisterUserDefinedFunctions () {
            var mssqlConnection = ((SqliteConnection)connection);
            RegisterStdDev(mssqlConnection);
            // Mean of sum of squares of differences algorithm from Welford from:
            // https://stackoverflow.com/questions/895929/how-do-i-determine-the-standard-deviation-stddev-of-a-set-of-values
            mssqlConnection.CreateAggregate<double?, ResultAccumulator,double>("variance", new ResultAccumulator(),  (context, cell) =>
            {
                // Empty values come as NULL and are left out, as SQL aggregates leave them out.
                if (cell == null)
                    return context;
                double value = cell.Value;
                // ResultAccumulator is a struct, so each group of each call starts from its own
                // copy of the seed.
                context.Add(value);
                return context;
            }, (context) => {
                // Returns 0 for the samples we don't have enough data, here will be the place to change that behavior.
                if (context.Count < 2) {
                    context.Count = 0;
                    context.Mean = 0;
                    context.SquareOfDistances = 0;
                    return 0;
                }
                // Sample variance, dividing by n - 1. Example: the values 2, 4 and 6 leave Count 3
                // and SquareOfDistances 8, giving 8 / 2 = 4.
                var result = context.SquareOfDistances / (context.Count - 1);
                // Cleanup the context so that the next group can use it
                context.Count = 0;
                context.Mean = 0;
                context.SquareOfDistances = 0;
                return result;
            } );

            mssqlConnection.CreateFunction<double, double>("sqrt", (input) => Math.Sqrt(input));
            mssqlConnection.CreateFunction<double, int>("sign", (input) => Math.Sign(input));
            mssqlConnection.CreateFunction<double, double, double>("power", (input, power) => Math.Pow(input, power));
            mssqlConnection.CreateFunction<double, double>("log", (input) => Math.Log(input));
            mssqlConnection.CreateFunction<double, double>("log10", (input) => Math.Log10(input));
        }

        /// <summary>
        /// Static, so it can be registered on any Microsoft provider connection, not just this
        /// storage's. It accumulates like the variance aggregate and returns the square root of the
        /// sample variance. For 2, 4 and 6 that is sqrt(4) = 2; a single value or none gives 0.
        /// </summary>
        internal static void RegisterStdDev(SqliteConnection mssqlConnection) {
            // Standard deviation using Welford's algoritm from:
            // https://stackoverflow.com/questions/895929/how-do-i-determine-the-standard-deviation-stddev-of-a-set-of-values
            mssqlConnection.CreateAggregate<double?, ResultAccumulator,double>("stdev", new ResultAccumulator(),  (context, cell) =>
            {
                // Empty values come as NULL and are left out, as SQL aggregates leave them out.
                if (cell == null)
                    return context;
                double value = cell.Value;
                context.Add(value);
                return context;
            }, (context) => {
                // Returns 0 for the samples we don't have enough data, here will be the place to change that behavior.
                if (context.Count < 2) {
                    context.Count = 0;
                    context.Mean = 0;
                    context.SquareOfDistances = 0;
                    return 0;
                }
                var value = Math.Sqrt(context.SquareOfDistances / (context.Count - 1));
                // Cleanup the context so that the next group can use it
                context.Count = 0;
                context.Mean = 0;
                context.SquareOfDistances = 0;
                return value;
            } );
        }

        /// <summary>
        /// Only the change to Closed matters. The file is deleted unless KeepData was called, and a
        /// failed delete is logged rather than thrown, so closing still completes.
        /// </summary>
        private void Connection_StateChange (object sender, StateChangeEventArgs e)
        {
            if(e.CurrentState == ConnectionState.Closed){
                if(!keepData && fileCreated){
                    try {
                        logger.Debug("Attempt to dispose {}", Path);
                        File.Delete(Path);
                    } catch(Exception ex){
                        logger.Error("[cache] Error while cleaning up sqlite storage. File:{}, error: {}",Path, ex);
                    }
                } else {
                    logger.Debug("Keeping {}", Path);
                }
            }
        }

        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("SqliteDatasetStorage");

        /// <summary>
        /// Takes the same lock as Iterator, so the field is not replaced while its reader is being
        /// closed. The reader is closed before the connection, and closing the connection may
        /// delete the file through Connection_StateChange.
        /// </summary>
        public override void CloseConnection () {
            lock(connection){
                if(iterator != null)
                {
                    iterator.CleanUp();
                    iterator = null;
                }
            }
            this.connection.Close();
        }

        /// <summary>
        /// Gives the base class an error handler for a failed load. It closes the connection and
        /// deletes the file before passing the error on to the caller's handler, and cleanup
        /// failures are only logged.
        /// </summary>
        public override bool EndLoading (DataLayerErrorBlock errorHandler)
        {
            return base.EndLoading(new DataLayerErrorBlock((ReportPlusError e)=>{
                try {
                    this.connection.Close();
                    File.Delete(Path);
                } catch(Exception ex){
                    logger.Error("[cache] Error while cleaning up failed loading. File:{}, error: {}",Path, ex);
                }
                errorHandler(e);
            }));
        }

        /// <summary>
        /// Must be called before the connection closes to keep a created file; nothing in this
        /// class clears the flag.
        /// </summary>
        public override void KeepData ()
        {
            this.keepData = true;
        }

        /// <summary>
        /// Holds at most one open iterator per storage and is read and replaced under
        /// lock(connection). Only a failed Iterator call and CloseConnection reset it, so reading
        /// to the end does not free it for another call.
        /// </summary>
        private SqliteDatasetIterator iterator = null;

        /// <summary>
        /// When an iterator already exists or the query fails, the error goes to errorHandler (if
        /// it is not null) and null is returned. Otherwise returns an iterator over every row,
        /// limited to the columns in the column list.
        /// </summary>
        public override IDatasetIterator Iterator(DataLayerErrorBlock errorHandler)
        {
            var success = false;
            ReportPlusError error = null;

            lock(connection){
                if (iterator != null)
                {
                    error = new ReportPlusError("Attempt to create another iterator");
                }
                else
                {
                    iterator = new SqliteDatasetIterator(context.Settings.General.NewLocalProcessingEnabled);
                }
            }

            if (error != null)
            {
                if (errorHandler != null)
                    errorHandler(error);
                return null;
            }

            // Builds a comma-separated list of safe column names; for example, columns A and B
            // give A, B in their safe form. With no columns the query has no select list and
            // fails, taking the error path.
            string columnStr = "";
            for (int i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                if (i > 0)
                    columnStr += ", ";
                columnStr += GetSafeIdentifier(column.Name);
            }

            try
            {
                var cmd = iterator.command = connection.CreateCommand();
                cmd.CommandText = "select " + columnStr + " from " + GetTableName();
                // DbCommand timeout, in seconds.
                cmd.CommandTimeout = 180;
                iterator.reader = cmd.ExecuteReader();
                success = true;
            }
            catch (Exception ex)
            {
                error = ReportPlusError.CreateError(ex);
            }
            finally
            {
                // On failure the half-built iterator is cleaned up and the field is reset under
                // the lock, so a later call can try again.
                if (!success)
                {
                    iterator.CleanUp();
                    lock(connection){
                        iterator = null;
                    }
                }
            }

            if (!success)
            {
                if (errorHandler != null)
                    errorHandler(error);
                return null;
            }

            return iterator;
        }

        public static void PrepareForCacheClear()
        {
        }

        /// <summary>
        /// Binds each entry under its key as the parameter name. Null becomes DBNull and a DateTime
        /// becomes fractional seconds since date1970 whichever mode is set; other values are bound
        /// unchanged, with no DbType set here.
        /// </summary>
        protected override void AddParameters(DbCommand cmd, CPDictionary parameters)
        {
            foreach (var p in parameters)
            {
                var value = p.Value;
                object finalValue;
                if (value == null)
                    finalValue = DBNull.Value;
                else if (value is DateTime)
                {
                    finalValue = DateTimeValueSubSecondsResolution(value);
                } else
                {
                    finalValue = value;
                }                       
                var parameter = cmd.CreateParameter();
                parameter.ParameterName = p.Key;
                parameter.Value = finalValue;
                cmd.Parameters.Add(parameter);
            }
        }
    }

    /// <summary>
    /// Running state for the stdev and variance aggregates of both providers. Being a struct, it is
    /// copied by value, so each caller must store back the copy it changed.
    /// </summary>
    internal struct ResultAccumulator
    {
        public int Count;
        public double Mean;
        public double SquareOfDistances;

        public ResultAccumulator()
        {
            Count = 0;
            Mean = 0;
            SquareOfDistances = 0;
        }

        /// <summary>Adds a value to the count, mean and sum of squared distances (Welford).</summary>
        public void Add(double value)
        {
            Count++;
            // Example: adding 2 then 4, the second call has delta 2, Mean becomes 3 and
            // SquareOfDistances grows by 2 × (4 − 3) = 2.
            var delta = value - Mean;
            Mean += delta / Count;
            SquareOfDistances += delta * (value - Mean);
        }
    }
}
