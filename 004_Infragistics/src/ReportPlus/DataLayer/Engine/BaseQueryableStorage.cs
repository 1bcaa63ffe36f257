/*
 * Runs SQL through a DbConnection and turns the result either into per-column lists or into rows
 * pushed one at a time into a loader. The context constructor reads size limits from the user's
 * settings, but only the in-memory cell limit is used, and only by the column reader. Both readers
 * pass date, datetime and time cells to the subclass's ReadDateValue. Failures reach callers
 * through the error block, so a missing AddParameters override, whose default throws, is caught
 * inside the loader query and reported there.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public abstract class BaseQueryableStorage
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger(nameof(BaseQueryableStorage));
        /// <summary>
        /// Null when the parameterless constructor was used, and the null then turns off the
        /// per-column row limit in RunColumnsQuery.
        /// </summary>
        private readonly DatasetStorageParams datasetStorageParams;

        /// <summary>
        /// Leaves the storage limits null, so column reads are limited only by maxRowsToRead.
        /// </summary>
        protected BaseQueryableStorage()
        {
            
        }

        protected BaseQueryableStorage(IDataLayerContext context, IDataLayerUserContext userContext)
        {
            // A missing settings service or missing settings leaves all four limits null.
            var settings = context.UserSettingsService?.GetUserSettings(userContext);
            var datasetStorageParams = new DatasetStorageParams(settings?.MaxInMemoryCells, settings?.MaxStorageCells,
                settings?.MaxTotalStringsSize, settings?.MaxStringCellSize);
            this.datasetStorageParams = datasetStorageParams;
        }
        
        public virtual void RunLoaderQuery(
            IDataLayerRequestContext requestContext,
            string sql,
            CPDictionary parameters,
            List<DatasetField> fields,
            IDataLoader loader,
            IDataRow row,
            DataLayerSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {
            // Always throws, so subclasses that take this request-context entry point must
            // override it.
            throw new Exception("not implemented");
        }

        /// <summary>
        /// Called by both query methods for Date, DateTime and Time fields, and only for cells that
        /// are not DB null.
        /// </summary>
        protected abstract DateTime ReadDateValue(DbDataReader reader, int column);

        protected QueryResult RunColumnsQuery(DbConnection connection, string sql, List<DatasetField> fields, int maxRowsToRead, DataLayerErrorBlock errorHandler)
        {
            var numFields = fields.Count;
            // Splits the in-memory cell budget evenly across fields with integer division:
            // 1,000,000 cells over 4 fields allows 250,000 rows, and 10 cells over 3 fields allows
            // 3. It is null when no limit is configured.
            long? maxStorageCellsPerColumn = datasetStorageParams?.MaxInMemoryCells / numFields;
            var columns = new List<object>();
            
            // One list per field, in field order, so column index i matches reader column i;
            // numeric fields use a double-backed list, which is why nulls there become NaN.
            foreach (var field in fields)
            {
                if (field.Type == DashboardDataType.Number)
                {
                    columns.Add(new DoubleArrayBackedList());
                }
                else
                {
                    columns.Add(new ObjectArrayBackedList());
                }
            }

            var rowCount = 0;
            ReportPlusError rpError = null;
            try
            {
                
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // Allows 180 seconds before the command times out.
                    cmd.CommandTimeout = 180;
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            rowCount++;
                            // Going over the cell budget is an error, not a truncation: the whole
                            // result is dropped and null is returned.
                            if (maxStorageCellsPerColumn != null && rowCount > maxStorageCellsPerColumn)
                            {
                                rpError = new ReportPlusError(ReportPlusErrorCode.DataSizeLimitReached_PivotCellCount,
                                    "Exceeded limit of rows/cols for a pivot table.");
                                break;
                            }

                            // A maxRowsToRead of zero or less means no cap. With a cap of 100, the
                            // 101st row is read but not stored, and reading stops.
                            if (maxRowsToRead > 0 && rowCount > maxRowsToRead)
                            {
                                logger.Debug("row count ({}) is greater than the maximum number of rows requested ({})", rowCount, maxRowsToRead);
                                break;
                            }

                            for (var i = 0; i < numFields; i++)
                            {
                                var isNull = reader.IsDBNull(i);
                                var type = fields[i].Type;

                                if (type == DashboardDataType.Number)
                                {
                                    var list = (DoubleArrayBackedList) columns[i];
                                    if (isNull)
                                    {
                                        list.Add(double.NaN);
                                    }
                                    else
                                    {
                                        // Converts the boxed provider value rather than calling
                                        // GetDouble, so non-double numeric column types are
                                        // accepted here.
                                        var raw = NativeDataLayerUtility.ToDouble(reader.GetValue(i));
                                        list.Add(raw);
                                    }
                                }
                                else if (type == DashboardDataType.DateTime ||type == DashboardDataType.Date ||type == DashboardDataType.Time)
                                {
                                    var list = (ObjectArrayBackedList) columns[i];
                                    if (isNull)
                                    {
                                        list.Add(null);
                                    }
                                    else
                                    {
                                        list.Add(ReadDateValue(reader, i));
                                    }

                                }
                                else
                                {
                                    var list = (ObjectArrayBackedList) columns[i];
                                    if (isNull)
                                    {
                                        list.Add(null);
                                    }
                                    else
                                    {
                                        // Values of other types are stored exactly as the reader
                                        // returns them, without conversion.
                                        list.Add(reader[i]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast of a column list, discards the columns
                // already filled.
                rpError = ReportPlusError.CreateError(ex);
            }

            if (rpError != null)
            {
                if (errorHandler != null)
                {
                    errorHandler.Invoke(rpError);
                }

                return null;
            }
            
            // The flag is true only if the cap cut off rows. With a cap of 100, 150 rows give 100
            // stored rows and true; exactly 100 rows end the loop with rowCount 100, so the flag
            // is false.
            return new QueryResult(columns, maxRowsToRead > 0 && rowCount > maxRowsToRead);
        }
        
        protected void RunLoaderQuery(
            DbConnection connection,
            string sql,
            List<DatasetField> fields,
            IDataLoader loader,
            IDataRow row,
            DataLayerSuccessBlock handler, 
            DataLayerErrorBlock errorHandler)
        {
            // Passing null parameters skips AddParameters.
            RunLoaderQuery(connection, sql, null, fields, loader, row, handler, errorHandler);
        }
        
        protected void RunLoaderQuery(
            DbConnection connection,
            string sql,
            CPDictionary parameters, // will be null if no parameters are involved
            List<DatasetField> fields,
            IDataLoader loader,
            IDataRow row,
            DataLayerSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {
            // Starts true so that an empty result set still reaches loader.Finished.
            var finishedReadingResults = true;
            // Stays false unless Finished runs and returns true; in that case the error block
            // receives rpError instead of the success handler being called.
            var loaderFinished = false;
            ReportPlusError rpError = null;
            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // Only a non-empty dictionary reaches AddParameters. Its default throws, and
                    // the catch below turns that into an error callback.
                    if (parameters != null && parameters.Count > 0)
                        AddParameters(cmd, parameters);

                    using (var reader = cmd.ExecuteReader())
                    {
                        var numFields = fields.Count;

                        while (reader.Read())
                        {
                            for (var i = 0; i < numFields; i++)
                            {
                                // Null cells skip type conversion entirely.
                                if( reader.IsDBNull(i) )
                                {
                                    row.SetNullValue(i);
                                    continue;
                                }

                                DashboardDataType type = fields[i].Type;
                                if (type == DashboardDataType.Number)
                                {
                                    // Unlike RunColumnsQuery, this path relies on the provider
                                    // being able to return the column as a double.
                                    var raw = reader.GetDouble(i);
                                    row.SetNumericValue(i, Convert.ToDouble(raw));
                                }
                                else if (type == DashboardDataType.DateTime ||type == DashboardDataType.Date ||type == DashboardDataType.Time)
                                {
                                    DateTime raw = ReadDateValue(reader, i);
                                    row.SetDateValue(i, raw);
                                }
                                else
                                {
                                    // Any field that is not a number or a date is handed to the
                                    // row as its string form.
                                    var raw = reader[i].ToString();
                                    row.SetStringValue(i, raw);
                                }
                            }
                            // The same row object is filled again for every record before
                            // AppendRow is called. A false result stops reading and skips
                            // Finished, and any error the loader reports is captured in rpError
                            // through the local ErrorHandler.
                            finishedReadingResults = loader.AppendRow(ErrorHandler);

                            if (!finishedReadingResults)
                                break;
                        }
                    }

                    // Finished runs only when every row was appended, so a loader that stopped
                    // early leaves loaderFinished false.
                    if (finishedReadingResults)
                    {
                        loaderFinished = loader.Finished(false, ErrorHandler);
                    }

                    // Declared after its uses, which C# allows for local functions. It keeps only
                    // the last error the loader reported.
                    void ErrorHandler(ReportPlusError e)
                    {
                        rpError = e;
                    }
                }

                
            }
            catch (Exception ex)
            {
                // An exception reports the wrapped error and returns without calling either the
                // success handler or the later error path.
                errorHandler?.Invoke(ReportPlusError.CreateError(ex));
                return;
            }
            
            // The success handler runs only when the loader's Finished returned true.
            if (loaderFinished)
            {
                if (handler != null)
                {
                    handler();
                }
            }
            else
            {
                errorHandler.Invoke(rpError);
            }
        }

        /// <summary>
        /// Subclasses override this to bind the dictionary entries to the command.
        /// </summary>
        protected virtual void AddParameters(DbCommand cmd, CPDictionary parameters)
        {
            throw new Exception("AddParameters not implemented");
        }

        public virtual IDatasetIterator Iterator(DataLayerErrorBlock errorHandler)
        {
            // Reports an error through the error block instead of throwing, and returns null.
            errorHandler.Invoke(new ReportPlusError("Iterator not implemented for Queryable storage"));
            return null;
        }
    }
}
