/*
 * Loads rows for the in-memory provider from the IInMemoryDataService held by the context.
 * LoadData asks the service for a row iterator. When the service calls back, LoadIteratorData runs
 * on the context's task executor. It narrows the columns to the requested fields, prepares the
 * loader, and copies each iterator row into the loader's row buffer through a DataRowWrapper. It
 * stops at MaxRows, then calls Finished and the success handler. The handle from LoadData is
 * returned at once, and the service call and the loading step are added to it as internal tasks.
 * GetSchema passes schema requests straight to the same service.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.InMemory
{
    public class InMemoryDataProvider : BaseFileDataProvider
    {
        public override string ProviderKey
        {
            get
            {
                return ProviderKeys.InMemoryProviderKey;
            }
        }
        public InMemoryDataProvider()
        {
        }

        /// <summary>
        /// Matches InMemoryMetadataProvider.InMemoryProviderId.
        /// </summary>
        public override string GetProviderId()
        {
            return "InMemory";
        }

        public override IMetadataProvider GetMetadataProvider()
        {
            return new InMemoryMetadataProvider();
        }

        public override TaskHandle LoadData(
            IDataLayerContext context,
            ProviderDataRequest request,
            IDataLoader loader,
            DataLayerSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {

            // Returned to the caller at once; the work started later in the callback is attached
            // to it with AddInternalTask.
            TaskHandle task = new TaskHandle();
            IInMemoryDataService inMemoryDataService = context.InMemoryData;
            // With no service registered, only the error callback runs and the returned handle has
            // no internal tasks.
            if (NativeDataLayerUtility.IsNull(inMemoryDataService))
            {
                errorHandler(new ReportPlusError("InMemoryDataProvider not registered"));
                return task;
            }
            task.AddInternalTask(inMemoryDataService.GetDataIterator(context, request.RequestContext.UserContext, request.DataSource,
                request.DataSourceItem,
                (o) =>
                {
                    // The service hands the iterator back as an object, so it is cast before being
                    // loaded.
                    IInMemoryDataIterator data = (IInMemoryDataIterator)o;
                    task.AddInternalTask(LoadIteratorData(context, loader, request, data, handler, errorHandler));
                },
                errorHandler));

            return task;
        }

        private TaskHandle LoadIteratorData(
            IDataLayerContext context,
            IDataLoader loader,
            ProviderDataRequest request,
            IInMemoryDataIterator dataIterator,
            DataLayerSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();
            // The schema is read before the null check, so a null iterator gives a null schema and
            // both cases reach the same error.
            List<TableSchemaColumn> schema = dataIterator == null ? null : dataIterator.Schema;
            // A null iterator or schema is reported through the error callback.
            if (NativeDataLayerUtility.IsNull(schema) || NativeDataLayerUtility.IsNull(dataIterator))
            {
                errorHandler(new ReportPlusError("In-memory data iterator or schema not available"));
                return task;
            }
            // Row copying runs on the executor, so the success or error callbacks may fire after
            // LoadIteratorData has returned.
            context.TaskExecutor.ExecuteAsync(
                new DataLayerAsyncBlock(
                    delegate ()
                    {
                        int[] indices = null;
                        List<TableSchemaColumn> columns;
                        int fieldsSelectedGetLength = 0;
                        // Columns are narrowed only when some fields are selected and fewer than
                        // the schema holds; selecting all 5 of 5 columns falls through to the full
                        // schema.
                        if (!NativeDataLayerUtility.IsNull(request.SelectedFields) && request.SelectedFields.Count != 0 && (schema.Count - request.SelectedFields.Count) > 0)
                        {
                            columns = new List<TableSchemaColumn>();
                            indices = new int[request.SelectedFields.Count];
                            for (int c = 0; c < request.SelectedFields.Count; c++)
                            {
                                // Selected names missing from the schema are skipped. For schema
                                // [A,B,C] and selection [C,X], indices becomes [2,0], columns [C]
                                // and the count 1, so the unused slot is never read.
                                String fieldName = request.SelectedFields[c].FieldName;
                                for (int i = 0; i < schema.Count; i++)
                                {
                                    // Matching is case-sensitive and takes the first column with
                                    // the name.
                                    if (schema[i].Name.Equals(fieldName))
                                    {
                                        indices[fieldsSelectedGetLength] = i;
                                        columns.Add(schema[i]);
                                        fieldsSelectedGetLength++;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            columns = schema;
                            fieldsSelectedGetLength = schema.Count;
                        }
                        // A null row from Prepare ends the work without calling Finished or the
                        // success handler.
                        IDataRow dataRow = loader.Prepare(columns, context, errorHandler);
                        if (dataRow == null) {
                            return;
                        }
                        // The wrapper writes values by position into the loader's row, in the
                        // order of columns.
                        Engine.DataRowWrapper dataRowWrapper = new Engine.DataRowWrapper(dataRow, columns);
                        int numRows = 0;
                        // A missing MaxRows becomes 0, meaning no limit. With MaxRows 100 the loop
                        // appends 100 rows; MoveNext is called before the limit test, so the
                        // iterator is moved once more before the loop ends.
                        int max = NativeDataLayerUtility.IsNullInt(request.MaxRows) ? 0 : NativeDataLayerUtility.UnwrapInt(request.MaxRows);
                        bool hasIndices = indices != null;
                        while (dataIterator.MoveNext() && (max == 0 || numRows < max))
                        {
                            CPList row = dataIterator.Current;
                            // Without selected fields, values are copied by position, and nulls go
                            // through setNullValue.
                            if (indices == null)
                            {
                                for (int j = 0; j < fieldsSelectedGetLength; j++)
                                {
                                    object objectVal = hasIndices ? row[indices[j]] : row[j];
                                    if (NativeDataLayerUtility.IsNull(objectVal))
                                    {
                                        dataRowWrapper.setNullValue(j);
                                    }
                                    else
                                    {
                                        dataRowWrapper.setValue(j, objectVal);
                                    }
                                }
                            }
                            else
                            {
                                // With selected fields, each value is read from its schema
                                // position in indices and written to its position in the narrowed
                                // columns.
                                for (int j2 = 0; j2 < fieldsSelectedGetLength; j2++)
                                {
                                    dataRowWrapper.setValue(j2, row[indices[j2]]);
                                }
                            }
                            // When AppendRow returns false, loading stops and neither Finished nor
                            // the success handler runs.
                            if (!(loader.AppendRow(errorHandler)))
                            {
                                return;
                            }
                            numRows++;
                        }
                        // Finished is called even when the task was cancelled; the success handler
                        // runs only if the task is not cancelled and Finished returned true.
                        bool finished = loader.Finished(false, errorHandler);
                        if (((!task.IsCancelled) & finished))
                        {
                            handler();
                        }
                        return;
                    }), errorHandler);
            return task;
        }

        public override List<string> GetSupportedContentTypes()
        {
            return null;
        }

        public override Boolean IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            // Because selection is reported as supported, requests may carry SelectedFields, which
            // LoadIteratorData uses to narrow the columns.
            return true;
        }

        public override TaskHandle GetSchema(IDataLayerContext context, ProviderSchemaRequest request,
            DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The data source is looked up from the item and the request's data sources before the
            // service check, and is then passed to the service.
            BaseDataSource dataSource = DashboardModelUtils.GetDataSource(request.DataSourceItem, new RequestContext { DataSources = request.DataSources });
            if (context.InMemoryData == null)
            {
                // Without a service, the error callback runs and a fresh, empty handle is
                // returned.
                errorHandler(new ReportPlusError("No in-memory data provider configured"));
                return new TaskHandle();
            }
            else
            {
                return context.InMemoryData.GetSchema(context, request.RequestContext.UserContext, dataSource, request.DataSourceItem, handler, errorHandler);
            }
        }
    }
}
