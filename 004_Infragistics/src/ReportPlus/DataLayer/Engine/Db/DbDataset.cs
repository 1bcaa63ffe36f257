/*
 * Adapts a database-backed storage object to IDbDataset. Metadata, query generation, the file
 * path, data retention and iteration are delegated to storage, while query results are turned into
 * in-memory structures. Raw-data and distinct-value requests build an IQuery through the storage's
 * generator and run it through RunTabularDataQuery, which yields an InMemoryDataTable. RunQuery
 * instead wraps its result as an InMemoryDataset inside a TransformDataset. Both run through
 * InternalRunColumnsQuery, which uses the storage's query-object entry point when available and
 * otherwise passes the SQL text of a SqlQuery.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
    /// <summary>
    /// The storage given to the constructor serves every operation and is never replaced.
    /// </summary>
    public class DbDataset : IDbDataset
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("DbDataset");

        private IDbDatasetStorage storage;

        public DbDataset(IDbDatasetStorage ds)
        {
            this.storage = ds;
        }

        public String CacheKey { get; set; }

        /// <summary>
        /// Reports false, which sets this dataset apart from in-memory datasets.
        /// </summary>
        public Boolean IsMemoryDataset()
        {
            return false;
        }

        public DatasetMetadata GetMetadata()
        {
            return this.storage.GetMetadata();
        }

        public IQueryGenerator GetQueryGenerator()
        {
            return this.storage.GetQueryGenerator();
        }

        public String GetFilePath()
        {
            return this.storage.Path;
        }

        /// <summary>
        /// The row limit sent to the generator is maxRows plus one when maxRows is positive, and 0
        /// otherwise, while RunTabularDataQuery still receives maxRows itself. For maxRows 100 the
        /// query asks for 101 rows and the result handling is told 100.
        /// </summary>
        public void GetTabularData(IDataLayerContext context,
                                   IDataLayerRequestContext requestContext,
                                   int maxRows,
                                   DataLayerInMemoryTableSuccessBlock handler,
                                   DataLayerErrorBlock errorHandler)
        {
            IQuery query = this.GetQueryGenerator().GenerateRawDataQuery(
                maxRows > 0 ?
                    maxRows + 1 : 0, // add one to the maxRows limit in order to tell (in the RunTabularDataQuery method) if the results were truncated
                false,
                context,
                requestContext);

            RunTabularDataQuery(context, requestContext, query, maxRows, handler, errorHandler);
        }

        /// <summary>
        /// The limit reaches the query generator through maxRows, so RunTabularDataQuery is given 0
        /// here. When the generator returns null, this method calls neither handler; the generator
        /// itself received errorHandler.
        /// </summary>
        public void GetFieldDistinctValues(IDataLayerContext context,
                                           IDataLayerRequestContext requestContext,
                                           String fieldName,
                                           DashboardDataType fieldType,
                                           List<String> additionalSelectedFields,
                                           Boolean keepOriginalOrdering,
                                           int? maxRows,
                                           DataLayerInMemoryTableSuccessBlock handler,
                                           DataLayerErrorBlock errorHandler)
        {
            IQuery query = this.GetQueryGenerator().GenerateDistinctValuesQuery(fieldName, fieldType, additionalSelectedFields, keepOriginalOrdering, maxRows, null, context, requestContext, errorHandler);
            if (query != null)
            {
                RunTabularDataQuery(context, requestContext, query, 0, handler, errorHandler);
            }
        }

        /// <summary>
        /// Runs an arbitrary query and wraps the result as a TransformDataset. An in-memory result
        /// is rebuilt as an InMemoryDataset and keeps its totals. A column result is converted
        /// column by column and carries no totals.
        /// </summary>
        public void RunQuery(IDataLayerContext context,
                             IDataLayerRequestContext requestContext,
                             IQuery query,
                             DataLayerTransformDatasetSuccessBlock handler,
                             DataLayerErrorBlock errorHandler)
        {
            InternalRunColumnsQuery(requestContext, query, 0, (queryResultObject) => {
                if (queryResultObject is InMemoryQueryResult)
                {
                    InMemoryQueryResult inMemoryQueryResult = (InMemoryQueryResult)queryResultObject;
                    InMemoryDataTable inMemoryTable = inMemoryQueryResult.Table;
                    IDataset newDataset = new InMemoryDataset(inMemoryTable.DataColumns, inMemoryTable.RowCount);
                    handler(new TransformDataset(newDataset, null, inMemoryQueryResult.Totals));
                    return;
                }

                // The column count comes from the result, while each column's type comes from the
                // query's result field at the same index.
                List<object> columns = ((QueryResult)queryResultObject).Result;
                int numOfColumns = columns.Count;
                List<TableSchemaColumn> schema = DatasetMetadata.GetSchemaFromDatasetFields(query.ResultFields);
                List<object> inMemoryDataColumns = new List<object>();
                int rowCount = 0;
                for (int idx = 0; idx < numOfColumns; idx++)
                {
                    TableSchemaColumn schemaColumn = schema[idx];
                    object obj = columns[idx];
                    // Number columns need a double array and all other types need an object array.
                    // A column of the wrong kind is logged and replaced by a default-valued array
                    // of the same length. For example, a number column delivered as an object list
                    // of 5 items becomes new double[5] of zeros, losing the values but keeping
                    // rows aligned.
                    if (schemaColumn.Type == DashboardDataType.Number)
                    {
                        double[] values;
                        if (obj is DoubleArrayBackedList)
                        {
                            values = ((DoubleArrayBackedList)obj).GetBackingArray();
                        }
                        else
                        {
                            var objectValues = ((ObjectArrayBackedList)obj);
                            if (objectValues.GetSize() > 0)
                            {
                                logger.Error("Column was expected to be of type numeric but instead an object was found. {}", idx);
                            }
                            values = new double[objectValues.GetSize()];
                        }
                        inMemoryDataColumns.Add(new DataColumn(schemaColumn, values));
                        // The row count is taken from the first column with a nonzero length,
                        // because later columns overwrite it only while it is still 0.
                        if (rowCount == 0) 
                        {
                            rowCount = values.Length;
                        }
                    }
                    else
                    {
                        object[] values;
                        if (obj is ObjectArrayBackedList)
                        {
                            values = ((ObjectArrayBackedList)obj).GetBackingArray();
                        }
                        else
                        {
                            var doubleValues = ((DoubleArrayBackedList)obj);
                            var got = doubleValues.GetSize();
                            if (got > 0)
                            {
                                logger.Error("Column was expected to be of type date(time)/string but instead a number was found. {}", idx);
                            }
                            values = new object[got];
                        }
                        inMemoryDataColumns.Add(new DataColumn(schemaColumn, values));
                        if (rowCount == 0)
                        {
                            rowCount = values.Length;
                        }
                    }
                }
                InMemoryDataset inMemoryResult = new InMemoryDataset(inMemoryDataColumns, rowCount);
                handler(new TransformDataset(inMemoryResult, null));
            }, errorHandler);
        }

        /// <summary>
        /// Converts a column result into an InMemoryDataTable. maxRows is handed to storage
        /// together with the query, and the Truncated flag of the storage's result is copied onto
        /// the table.
        /// </summary>
        public void RunTabularDataQuery(IDataLayerContext context,
                                        IDataLayerRequestContext requestContext,
                                        IQuery query,
                                        int maxRows,
                                        DataLayerInMemoryTableSuccessBlock handler,
                                        DataLayerErrorBlock errorHandler)
        {
            InternalRunColumnsQuery(requestContext, query, maxRows, (queryResultObject) => {
                if (queryResultObject is InMemoryQueryResult)
                {
                    handler(((InMemoryQueryResult)queryResultObject).Table);
                    return;
                }

                QueryResult queryResult = (QueryResult)queryResultObject;
                List<object> columns = queryResult == null ? null : queryResult.Result;
                // A null result or a null column list ends the call without calling handler or
                // errorHandler.
                if (columns == null)
                {
                    return;
                }
                List<TableSchemaColumn> schema = DatasetMetadata.GetSchemaFromDatasetFields(query.ResultFields);
                // Unlike RunQuery, the column count here comes from the schema, and each column is
                // cast directly to the list type its schema type implies, with no fallback for a
                // mismatch. The row count is the size of column 0.
                int numOfColumns = schema.Count;
                List<object> inMemoryDataColumns = new List<object>();
                int rowCount = 0;
                for (int idx = 0; idx < numOfColumns; idx++)
                {
                    TableSchemaColumn schemaColumn = schema[idx];
                    if (schemaColumn.Type == DashboardDataType.Number)
                    {
                        var column = (DoubleArrayBackedList)columns[idx];
                        if (idx == 0)
                        {
                            rowCount = column.GetSize();
                        }
                        inMemoryDataColumns.Add(new DataColumn(schemaColumn, column.GetBackingArray()));
                    }
                    else
                    {
                        var column = (ObjectArrayBackedList)columns[idx];
                        if (idx == 0)
                        {
                            rowCount = column.GetSize();
                        }
                        inMemoryDataColumns.Add(new DataColumn(schemaColumn, column.GetBackingArray()));
                    }
                }

                handler(new InMemoryDataTable(inMemoryDataColumns, rowCount, false, queryResult.Truncated));
            }, errorHandler);
        }

        /// <summary>
        /// Storages implementing IDbDatasetQueryStorage take the IQuery object itself. Other
        /// storages take only the SQL text, so the query must then be a SqlQuery or the cast
        /// throws.
        /// </summary>
        private void InternalRunColumnsQuery(IDataLayerRequestContext requestContext,
                                           IQuery query,
                                           int maxRows,
                                           DataLayerObjectSuccessBlock block,
                                           DataLayerErrorBlock errorHandler)
        {
            if (this.storage is IDbDatasetQueryStorage)
            {
                // If we started using the new query generators
                ((IDbDatasetQueryStorage)this.storage).RunColumnsQuery(requestContext, query, maxRows, block, errorHandler);
                return;
            }
            
            var sqlQuery = (SqlQuery)query;
            this.storage.RunColumnsQuery(requestContext, sqlQuery.Query, query.ResultFields, maxRows, block, errorHandler);
        }

        /// <summary>
        /// Requests a raw-data query with a row limit of 0, the same value GetTabularData sends
        /// when maxRows is not positive, and streams its rows into loader.
        /// </summary>
        public void CopyToLoader(IDataLayerContext context,
                                 IDataLayerRequestContext requestContext,
                                 IDataLoader loader,
                                 DataLayerSuccessBlock handler,
                                 DataLayerErrorBlock errorHandler)
        {
            IQuery query = this.GetQueryGenerator().GenerateRawDataQuery(0, false, context, requestContext);
            RunLoaderQuery(context, requestContext, query, null, loader, handler, errorHandler);
        }

        /// <summary>
        /// Requires a SqlQuery, because only its SQL text reaches storage. A row already prepared
        /// on the loader is reused; otherwise one is prepared from the query's result schema. A
        /// null row ends the call without calling handler, since Prepare was given errorHandler.
        /// </summary>
        public void RunLoaderQuery(IDataLayerContext context,
                                   IDataLayerRequestContext requestContext,
                                   IQuery query,
                                   CPDictionary parameters,
                                   IDataLoader loader,
                                   DataLayerSuccessBlock handler,
                                   DataLayerErrorBlock errorHandler)
        {
            var sqlQuery = (SqlQuery)query;
            IDataRow row = loader.PreparedRow;
            if (row == null)
            {
                List<TableSchemaColumn> schema = DatasetMetadata.GetSchemaFromDatasetFields(query.ResultFields);
                row = loader.Prepare(schema, context, errorHandler);
                if (row == null)
                {
                    return;
                }
            }
            this.storage.RunLoaderQuery(requestContext, sqlQuery.Query, parameters, query.ResultFields, loader, row, handler, errorHandler);
        }

        /// <summary>
        /// This method and Iterator pass straight to storage without adding anything.
        /// </summary>
        public void KeepData()
        {
            this.storage.KeepData();
        }

        public IDatasetIterator Iterator(DataLayerErrorBlock errorHandler)
        {
            return this.storage.Iterator(errorHandler);
        }
    }


}
