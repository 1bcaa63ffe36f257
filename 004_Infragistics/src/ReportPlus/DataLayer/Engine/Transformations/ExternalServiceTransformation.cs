/*
 * Sends the rows of a database-backed dataset to an external machine-learning service and returns
 * the service's output as a new in-memory dataset. It runs a raw-data query with a row cap, turns
 * the table into service input using the task's input fields, and passes that to the Azure ML
 * executor. When the service returns, it builds result columns from the source table and the
 * output. Cancellation is checked at both asynchronous callbacks.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.ML;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
    public class ExternalServiceTransformation : IDatasetTransformation
    {
        /// <summary>
        /// Row cap for the query sent to the service; a result that exceeds it is reported as an
        /// error, not truncated silently.
        /// </summary>
        const int MaxServiceCallInputRows = 5000;
        
        ServiceAdditionalTable _serviceSpec;
        /// <summary>
        /// Only Azure ML tasks have an executor; `ExecuteDataTask` rejects every other task type.
        /// </summary>
        AzureTaskExecutor _azureExecutor;
        
        public string TransformationName { get { return "ExternalService"; } }

        public ExternalServiceTransformation(ServiceAdditionalTable table)
        {
            _serviceSpec = table;
            _azureExecutor = new AzureTaskExecutor();
        }

        public DataProcessingTask DataProcessingTask { get { return _serviceSpec.DataProcessingTask; } }

        public string TableAlias { get { return _serviceSpec.Alias; } }

        /// <summary>
        /// The returned handle gets the service call attached later, as an internal task, once the
        /// query returns.
        /// </summary>
        public Api.TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, 
            TransformDataset transformDataset, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();

            // read the entire data set
            IDataset set = transformDataset.Dataset;

            // Only database datasets can produce the raw query used here; any other dataset ends
            // with an error.
            if (!(set is IDbDataset))
            {
                errorHandler.Invoke(new ReportPlusError("Invalid dataset in External transformation, expected db"));
                return task;
            }

            IDbDataset db = (IDbDataset) set;
            
            // Requests at most `MaxServiceCallInputRows` raw rows; the truncated flag shows when
            // more exist.
            IQuery query = db.GetQueryGenerator().GenerateRawDataQuery(MaxServiceCallInputRows, true, context, request.RequestContext);
            db.RunTabularDataQuery(context, request.RequestContext, query, MaxServiceCallInputRows, 
                table =>
                {
                    if (task.IsCancelled)
                    {
                        return;
                    }

                    // More rows than the cap causes a failure instead of sending partial data to
                    // the service.
                    if (table.Truncated)
                    {
                        errorHandler.Invoke(new ReportPlusError("Number of rows exceed the limit to call an external service: " + MaxServiceCallInputRows));
                        return;
                    }

                    DataProcessingTask dataTask = _serviceSpec.DataProcessingTask;
                    CPList inputData = MLProcessor.GetInputData(table.DataColumns, table.RowCount, table.HasTotalsRow, dataTask.InputFields, errorHandler);

                    // The handle then also covers the service call, so cancelling it reaches this
                    // call too.
                    task.AddInternalTask(ExecuteDataTask(context, 
                        dataTask, 
                        inputData, 
                        dataTask.Parameters, 
                        dataTask.OutputFields,
                        o => 
                        {
                            // A result that arrives after cancellation is dropped without calling
                            // either handler.
                            if (task.IsCancelled)
                            {
                                return;
                            }

                            CPList result = (CPList) o;
                            ProcessResult(context, table, dataTask, result, _serviceSpec.Alias, handler, errorHandler);
                        },
                        errorHandler));
                },
                errorHandler);
            return task;
        }

        /// <summary>
        /// Dispatches on the task's concrete type; an unsupported type reports the error and
        /// returns a new, empty handle.
        /// </summary>
        public Api.TaskHandle ExecuteDataTask(IDataLayerContext context, DataProcessingTask dataTask, CPList inputData, 
            NativeTypedDictionary parameters, List<DataProcessingOutputField> outputFields, DataLayerObjectSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            AzureMLDataProcessingTask azureTask = dataTask as AzureMLDataProcessingTask;
            if (azureTask != null)
            {
                return _azureExecutor.ExecuteDataTask(context, azureTask, inputData, parameters, outputFields, successHandler, errorHandler);
            }

            errorHandler.Invoke(new ReportPlusError("ML provider not supported"));
            return new TaskHandle();
        }

        void ProcessResult(IDataLayerContext context, InMemoryDataTable srcTable, DataProcessingTask dataTask,
            CPList lists, String tableAlias, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Only the first returned list sets the row count; an empty or null first list is
            // treated as an empty result.
            Object data = lists.Count == 0 ? null : lists[0];
            if (data == null)
            {
                errorHandler.Invoke(new ReportPlusError("Empty result from service"));
                return;
            }

            // The list is either numeric or object-backed; its size is the number of result rows.
            int numRows = data is DoubleArrayBackedList ? ((DoubleArrayBackedList) data).GetSize() : ((ObjectArrayBackedList) data).GetSize();

            // Uses the source row count minus any totals row; for example, 101 rows with a totals
            // row gives 100.
            int numColumns = srcTable.RowCount;
            if (srcTable.HasTotalsRow)
            {
                numColumns--;
            }

            List<object> resultCols = MLProcessor.GetResultDataColumns(context, srcTable.DataColumns, dataTask, lists, 
                tableAlias, numColumns, numRows, errorHandler);
            if (resultCols == null)
            {
                return;
            }
            
            // Creates a dataset from the result columns with no transposed fields.
            InMemoryDataset newDataset = new InMemoryDataset(resultCols, numRows);
            handler.Invoke(new TransformDataset(newDataset, null));
        }
    }
}
