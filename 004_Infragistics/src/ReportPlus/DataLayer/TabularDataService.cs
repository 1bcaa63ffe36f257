/*
 * Serves tabular widget data, quick-filter values, global-filter values and dataset statistics. It
 * routes each request through caches, query plans and asynchronous transformation chains. A widget
 * request goes to one of four handlers: an ad hoc builder, a remote-agent pass-through, a newer
 * local processing engine, or a planner. In the planner's case, the request transformations run
 * first, then the data transformations run in order, each feeding its output to the next. Results
 * are read from and stored in caches under keys that are built asynchronously. Concurrent requests
 * with the same key share one execution through the task executor, and callers that did not
 * produce the result receive copies of table results.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Sql;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.AdHoc;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
	/// <summary>
	/// Holds no per-instance state: apart from the static logger, every method works only on its
	/// arguments and the context passed in.
	/// </summary>
	internal class TabularDataService : ITabularDataService
	{
		/// <summary>
		/// Shared by all instances; used to trace each transformation step as RunTransformations
		/// starts it.
		/// </summary>
		private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("TabularDataService");

		/// <summary>
		/// Fallback cap on filter values when user settings give no positive MaxFilterSize.
		/// GetFieldValuesMaxRows adds 2 to it, so the default plan limit is 3002.
		/// </summary>
		private const int FILTER_LIMIT = 3000;

		public TabularDataService()
		{
		}

		/// <summary>
		/// Loads a data source item and stores the resulting dataset in the dataset cache. The
		/// cache key is built with empty filter lists plus the request's MaxRows and paging values.
		/// The load only starts once the key arrives, and its task is attached to the handle
		/// returned here.
		/// </summary>
		public TaskHandle PreLoadData(IDataLayerContext context, TabularDataServiceRequest request,
			DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			TaskHandle task = new TaskHandle();
			
			CacheKeyGenerator.GetCacheKeyWithFilters(context, request.RequestContext, request.DataSource, request.DataSpec.DataSourceItem, request.RequestContext.DataSources, new List<Field>(), new List<Field>(), false, false, request.MaxRows, request.WidgetRequest?.PagingPageSize, request.WidgetRequest?.PagingStartIndex, (string cacheKey, DateTime? resourceLastModified) =>
			{
				// Set before the load starts because the ProviderDataRequest built in
				// PreLoadDataForRequestWithCacheKey receives this same CacheSettings object.
				request.CacheSettings.ResourceLastModified = resourceLastModified;
				task.AddInternalTask(PreLoadDataForRequestWithCacheKey(context, request, cacheKey, handler, errorHandler));
				return;
			}, errorHandler);

			return task;
		}

		private static TaskHandle PreLoadDataForRequestWithCacheKey(IDataLayerContext context,
        TabularDataServiceRequest request,
        string cacheKey, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Timing starts before the loader is created, so LoadingTime covers the provider load
            // and the cache insert together.
            long startTime = NativeDataLayerUtility.GetCurrentTime();

            // A new loader is taken from the context dataset for each call; Assert stops the call
            // when none is returned.
            IDataLoader loader = context.Dataset.GetNewDataLoader(false, true, request.RequestContext.UserContext);
            NativeDataLayerUtility.Assert(loader != null, "Failed to get a data loader");
            ProviderDataRequest dataRequest = new ProviderDataRequest(request.RequestContext, request.WidgetId, request.DataSource, request.DataSpec.DataSourceItem, request.CacheSettings, null, null);

            return request.DataProvider.PreLoadData(context, dataRequest, loader, () =>
            {
                // The dataset and row count are read in the provider's completion callback, after
                // the loader has been filled.
                IDataset dataset = loader.GetDataset();
                request.RequestContext.ExecutionInfo.RowsLoaded = loader.GetRowCount();

                // cache transformed dataset
                context.Cache.DatasetCache.AddDataset(cacheKey, dataset, (cachedDataset) =>
                {
                    // Recorded only after AddDataset completes, so the success handler fires after
                    // the dataset is in the cache.
                    request.RequestContext.ExecutionInfo.LoadingTime = NativeDataLayerUtility.GetElapsedMilliseconds(startTime);
                    handler();
                }, errorHandler);
            }, errorHandler);
        }

		/// <summary>
		/// Adapts GetDataForRequest's object result into a response. When IsDatasetPreferred is
		/// set, the result is passed through as is. Otherwise it is treated as an IDataTable and
		/// wrapped in a DataTableResult. Both responses carry the request's MaxCells.
		/// </summary>
		public TaskHandle GetData(IDataLayerContext context, TabularDataServiceRequest request,
			DataLayerTabularServiceSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			return GetDataForRequest(context, request, (result) =>
			{
				if (request.IsDatasetPreferred)
				{
					handler(new TabularDataServiceResponse(request.WidgetId, result, request.MaxCells));
				}
				else
				{
					DataTableResult dataTableResult = new DataTableResult(request.WidgetId, (IDataTable)result, request.MaxCells);
					handler(new TabularDataServiceResponse(request.WidgetId, dataTableResult, request.MaxCells));
				}
			}, errorHandler);
		}

		/// <summary>
		/// Chooses the processing route for a widget request, in order: ad hoc hierarchy, remote
		/// agent, Engine 2, then planned transformations. The route's work is attached to
		/// compositeTask, so the caller gets one handle back for all of it.
		/// </summary>
		internal TaskHandle GetDataForRequest(IDataLayerContext context, TabularDataServiceRequest request,
			DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			TabularQueryPlan plan = null;

            TaskHandle compositeTask = new TaskHandle();

			// Requests that are already InternalAdHocTabularDataServiceRequest skip the ad hoc
			// check and continue down the normal path.
			if (!(request is InternalAdHocTabularDataServiceRequest)) 
            {
				// A summarization with either a date ad hoc hierarchy or a general ad hoc
				// hierarchy hands the whole request to AdHocBuilder, which receives this service
				// and returns its own handle.
				if (DashboardModelUtils.IsSummarizedWithDateAdHocHierarchy(request.DataSpec.SummarizationSpec) 
                        || DashboardModelUtils.IsSummarizedWithAdHocHierarchy(request.DataSpec.SummarizationSpec))
				{
					return AdHocBuilder.GetAdHocData(context, this, request, (IDataTable dataTable) =>
					{
						handler(dataTable);
					}, errorHandler);
				}
			}

			if (DataLayerService.IsRemoteAgentRequest(context, request.WidgetRequest))
			{
				// always push down to remote agent
				plan = new TabularQueryPlan();
				// A plan with a single RemoteAgentDataTransformation means RunTransformations
				// later runs exactly one step. The planner and Engine 2 are bypassed.
				plan.Transformations = new List<Object>();
				plan.Transformations.Add(new RemoteAgentDataTransformation());
			}
			else
			{
				// On true, Engine 2 has taken over and will set compositeTask.InternalTask once
				// its cache key arrives. The handle is returned even though the work may still be
				// pending.
				if (TryProcessDataRequestWithEngine2(compositeTask, context, request, handler, errorHandler))
				{
					// Engine 2.0 could optimize the processing for this request and created a logical request group
					return compositeTask;
				}

				// create a query plan
				TabularQueryPlanner planner = new TabularQueryPlanner();
				// A null plan ends the call with an empty handle; this method then calls neither
				// callback itself.
				plan = planner.Plan(context, request, errorHandler);
				if (plan == null)
				{
					return new TaskHandle();
				}

				// An EmptyResult plan is answered synchronously with an empty table; nothing is
				// cached and no transformation runs.
				if (plan.EmptyResult)
				{
					handler(ClientDataTable.Empty());
					return new TaskHandle();
				}
			}

			// Request transformations run first and yield r. The cache key is computed from the
			// original request, while the data is fetched with r after its ResourceLastModified is
			// set. The cast requires the last request transformation to return a
			// TabularDataServiceRequest.
			TaskHandle rawTask =PreProcessRequest(context, request, plan, (r) =>
			{
				CacheKeyGenerator.GetCacheKey(context, request, (cacheKey, resourceLastModified) =>
				{
					TabularDataServiceRequest newRequest = (TabularDataServiceRequest) r;
					newRequest.CacheSettings.ResourceLastModified = resourceLastModified;
					compositeTask.AddInternalTask(GetDataForRequestWithCacheKey(context, newRequest, plan, cacheKey, handler, errorHandler));
				}, errorHandler);
			}, errorHandler);
			// The pre-processing task and the later cache-keyed data task both hang off
			// compositeTask.
			compositeTask.AddInternalTask(rawTask);
			return compositeTask;
		}

		/// <summary>
		/// Returns false, having started nothing, unless every check passes. The checks require:
		/// new local processing enabled, a data spec, a data source with a provider, a data source
		/// item, a spec that is not transposed, no ServiceAdditionalTables, and a supported
		/// provider or a stored procedure.
		/// </summary>
		private static bool TryProcessDataRequestWithEngine2(TaskHandle th, IDataLayerContext context, TabularDataServiceRequest request,
			DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
            if (context.Settings.General.NewLocalProcessingEnabled == false)
			{
				return false;
			}

			TabularDataSpec dataSpec = request.DataSpec;
			if (dataSpec == null)
			{
				return false;
			}

			BaseDataSource dataSourceSnapshot = request.DataSource;
			if (dataSourceSnapshot == null || dataSourceSnapshot.Provider == null)
			{
				return false;
			}

			if (request.DataSpec.DataSourceItem == null)
			{
				return false;
			}

            if (dataSpec.IsTransposed)
            {
                return false;
            }

            if (dataSpec.ServiceAdditionalTables != null && dataSpec.ServiceAdditionalTables.Count > 0)
            {
                return false;
            }

			// The stored-procedure test is independent of the provider key. An item that
			// SqlBaseProvider reports as a stored procedure qualifies under any provider;
			// otherwise only the JSON, CSV, Excel and local MsSql keys qualify.
			if (dataSourceSnapshot.Provider != ProviderKeys.JsonProviderKey
				&& dataSourceSnapshot.Provider != ProviderKeys.CSVProviderKey
				&& dataSourceSnapshot.Provider != ProviderKeys.ExcelProviderKey
				&& dataSourceSnapshot.Provider != "LocalProcessingMsSqlProvider"
                && !SqlBaseProvider.IsStoredProcedure(request.DataSpec.DataSourceItem))
			{
				return false;
			}

			// True is returned right after the cache key is requested; the actual processing runs
			// in the callback, possibly after this method has returned.
			CacheKeyGenerator.GetCacheKey(context, request, (cacheKey, resourceLastModified) =>
			{
				request.CacheSettings.ResourceLastModified = resourceLastModified;
				ProcessDataRequestWithEngine2_RequestGroup(th, context, request, cacheKey, handler, errorHandler);
			}, errorHandler);

			return true;
		}

		/// <summary>
		/// Runs an Engine 2 request as a unique operation keyed by "TabularData:" plus the cache
		/// key. The first delegate checks the tabular cache. The second builds a DataProcessor over
		/// an SQLite store and caches its table. The third delivers the result to each requestor.
		/// </summary>
		private static void ProcessDataRequestWithEngine2_RequestGroup(TaskHandle th, IDataLayerContext context, TabularDataServiceRequest request, string cacheKey,
			DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			request.RequestContext.ExecutionInfo.AddLogEntry("dataCacheKey", cacheKey);
			// Either flag disables both the cache read and the cache write for this request.
			bool skipCache = request.CacheSettings.SkipCache || request.CacheSettings.SkipDataCache;
			long startTime = NativeDataLayerUtility.GetCurrentTime();
			// Assigning InternalTask ties the unique operation to the handle the caller already
			// holds from GetDataForRequest.
			th.InternalTask = TaskExecutionUtility.Instance.Execute(context.TaskExecutor, "TabularData:" + cacheKey, (Action<object> cacheCallback, bool runningUniqueOperation) =>
			{
				GetCachedTabularData(context, cacheKey, request.CacheSettings.NotOlderThan, skipCache,
					request.RequestContext.ExecutionInfo,
					(IDataTable cachedTabularData) =>
					{
						// Counts the case where a requestor taking part in a running unique
						// operation still found the table in the cache.
						if (runningUniqueOperation && cachedTabularData != null)
						{
							request.RequestContext.ExecutionInfo.AddMetric("TabularData_cacheHitInUniqueOperation", 1);
						}

						cacheCallback(cachedTabularData);
					},
					(e) => { cacheCallback(e); });
			}, (finishBlock) =>
			{
				// Measures from before Execute until this requestor starts computing, covering the
				// cache lookup and any wait.
				request.RequestContext.ExecutionInfo.AddMetric("TabularDataWait", NativeDataLayerUtility.GetElapsedMilliseconds(startTime));

				Infragistics.Reveal.Engine.DataProcessor dataProcessor = new Infragistics.Reveal.Engine.DataProcessor(LoggerFactory.Instance.GetLogger(nameof(Infragistics.Reveal.Engine.DataProcessor)), context,
					new Infragistics.Reveal.Engine.SqliteDataStore(context));

				dataProcessor.ProcessDataRequest(request, dataTable =>
				{
					// finishBlock is called only after the cache store completes; if the store
					// fails, the error replaces the table.
					StoreTabularDataInCache(context, request, cacheKey, skipCache, () => finishBlock(true, dataTable),
						e => finishBlock(false, e), dataTable);
				}, e => finishBlock(false, e));
			}, delegate (object o, bool ownsResult)
			{
				// this delegate is triggered for each requestor of this parallel unique operation, when the overall task is finished
				if (!ownsResult)
				{
					// Callers that did not produce the result get ClientDataTable.Copy of it, so
					// the owner keeps the original instance.
					request.RequestContext.ExecutionInfo.AddMetric("TabularData_hitchride", 1);

					o = ClientDataTable.Copy((IDataTable)o);
				}

				handler(o);
			}, e => errorHandler((ReportPlusError)e));
		}

		/// <summary>
		/// Engine 1 path: the same unique-operation pattern as Engine 2, but computation runs the
		/// plan's transformations. Depending on IsDatasetPreferred and the result type, it ends as
		/// a dataset, a cached table, or a dataset turned into a truncated, cached table.
		/// </summary>
		private static TaskHandle GetDataForRequestWithCacheKey(IDataLayerContext context,
			TabularDataServiceRequest request,
			TabularQueryPlan plan,
			string cacheKey, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			request.RequestContext.ExecutionInfo.AddLogEntry("dataCacheKey", cacheKey);
			// Captured by the delegates below. Only the computing delegate sets it, so the final
			// delegate can tell whether this requestor did the work.
			bool isUniqueOperationExecutor = false;

			bool skipCache = request.CacheSettings.SkipCache || request.CacheSettings.SkipDataCache;

			long startTime = NativeDataLayerUtility.GetCurrentTime();

			return TaskExecutionUtility.Instance.Execute(context.TaskExecutor, "TabularData:" + cacheKey, (Action<object> cacheCallback, bool runningUniqueOperation) =>
			{
				GetCachedTabularData(context, cacheKey, request.CacheSettings.NotOlderThan, skipCache,
					request.RequestContext.ExecutionInfo,
					(IDataTable cachedTabularData) =>
					{
						if (runningUniqueOperation && cachedTabularData != null)
						{
							request.RequestContext.ExecutionInfo.AddMetric("TabularData_cacheHitInUniqueOperation", 1);
						}

						cacheCallback(cachedTabularData);
					},
					(e) => { cacheCallback(e); });
			}, delegate (TEUniqueOperationCompletionBlock finishBlock)
			{
				request.RequestContext.ExecutionInfo.AddMetric("TabularDataWait", NativeDataLayerUtility.GetElapsedMilliseconds(startTime));

				isUniqueOperationExecutor = true;

				// The chain starts at index 0 with a null input dataset; each step receives the
				// previous step's output.
				RunTransformations(context, request, null, plan.Transformations, 0, (result) =>
				{
					if (request.IsDatasetPreferred)
					{
						// result is a dataset
						if (result is IDataTableResult)
						{
							IDataTableResult dataTableResult = (IDataTableResult)result;

							// In dataset mode a truncated table is rejected with an error instead
							// of being converted into a partial dataset.
							if (dataTableResult.Table.Truncated)
							{
								finishBlock(false,
									new ReportPlusError(
										"The resource usage of this request is too high. If possible, apply filters on the data in order to reduce the number of rows/columns in the result."));
								return;
							}

							// Dataset results are not written to the tabular cache; only the table
							// branches below call StoreTabularDataInCache.
							DataLayerService.ConvertTableToDataset(context, request.RequestContext, dataTableResult.Table, (dataset) => finishBlock(true, dataset), (e) => finishBlock(false, e));
						}
						else
						{
							finishBlock(true, (TransformDataset)result);
						}
					}
					else
					{
						if (result is IDataTableResult)
						{
							IDataTable resultTable = ((IDataTableResult)result).Table;
							StoreTabularDataInCache(context, request, cacheKey, skipCache, () => finishBlock(true, resultTable), (e) => finishBlock(false, e), resultTable);
						}
						else
						{
							// converting datasets to tables
							TransformDataset trDataset = (TransformDataset) result;
							// Rows are sized from the cell budget. For example, 4 fields with
							// MaxCells 10000 give 2500 rows. Zero fields give maxCells 0 and
							// numRows 0.
							int count = trDataset.Dataset.GetMetadata().Fields.Count;
							int maxCells = count == 0 ? 0 : NativeDataLayerUtility.UnwrapInt(request.MaxCells, 0);
							int numRows = count == 0 ? 0 : maxCells / count;

							// MaxRows caps the cell-derived count, e.g. 2500 and MaxRows 1000 give
							// 1000. When MaxCells was absent and numRows is 0, MaxRows is used as
							// is.
							if (request.MaxRows.HasValue)
							{
								int reqMaxRows = NativeDataLayerUtility.UnwrapInt(request.MaxRows);
								if (numRows <= 0)
								{
									numRows = reqMaxRows;
								}
								else
								{
									numRows = Math.Min(numRows, reqMaxRows);
								}
							}

							long startTimeDS2Tab = NativeDateUtility.GetCurrentTime();
							trDataset.Dataset.GetTabularData(context, request.RequestContext, numRows, (InMemoryDataTable) =>
							{
								request.RequestContext.ExecutionInfo.AddMetric("datasetToTabularDataTime", NativeDateUtility.GetElapsedMilliseconds(startTimeDS2Tab));

								ClientDataTable dataTable = CreateDataTable(context, request.RequestContext, InMemoryDataTable, request.DataSpec, trDataset.TransposedFields);
								// The built table is truncated to maxCells, the same budget that
								// sized the row count passed to GetTabularData.
								dataTable.TruncateIfNeeded(maxCells);
								StoreTabularDataInCache(context, request, cacheKey, skipCache, () => finishBlock(true, dataTable),
									(e) => finishBlock(false, e), dataTable);
							}, (e) => finishBlock(false, e));

						}
					}
				}, (e) => finishBlock(false, e));
			}, delegate (object o, bool ownsResult)
			{
				// this delegate is triggered for each requestor of this parallel unique operation, when the overall task is finished
				if (!isUniqueOperationExecutor)
				{
					// Counted for each requestor that received a result computed by another
					// requestor's run.
					request.RequestContext.ExecutionInfo.AddMetric("TabularData_hitchride", 1);
				}

				// Only ClientDataTable results are copied for non-owners; datasets are handed over
				// unchanged.
				if (!ownsResult && o is ClientDataTable)
				{
					handler(ClientDataTable.Copy((ClientDataTable)o));
				}
				else
				{
					handler(o);
				}
			}, (e) => errorHandler((ReportPlusError)e));
		}

		/// <summary>
		/// With skipCache the handler gets null synchronously, which callers treat as a miss.
		/// Otherwise the cache is queried with the NotOlderThan limit, the fetch time is recorded,
		/// and a non-null result marks DataCacheHit.
		/// </summary>
		private static void GetCachedTabularData(IDataLayerContext context, String cacheKey, DateTime? notOlderThan,
			bool skipCache, RequestExecutionInformation executionInfo, DataLayerCachedTabularDataSuccessBlock handler,
			DataLayerErrorBlock errorHandler)
		{
			if (skipCache)
			{
				// no cached tabular data
				handler(null);
			}
			else
			{
				long startTimeDataCache = NativeDataLayerUtility.GetCurrentTime();
				context.Cache.TabularDataCache.GetCachedTabularData(cacheKey, notOlderThan, (o) =>
				{
					executionInfo.AddMetric("dataCacheFetchTime", NativeDataLayerUtility.GetElapsedMilliseconds(startTimeDataCache));

					if (o != null)
					{
						executionInfo.DataCacheHit = true;
					}

					handler(o);
				}, errorHandler);
			}
		}

		/// <summary>
		/// With skipCache the handler runs at once without storing. Otherwise the handler runs only
		/// after AddData completes, and a storage error goes to errorHandler instead.
		/// </summary>
		private static void StoreTabularDataInCache(IDataLayerContext context, TabularDataServiceRequest request, String cacheKey, bool skipCache, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler,
			IDataTable dataTable)
		{
			if (skipCache)
			{
				handler();
			}
			else
			{
				long startTimeCache = NativeDateUtility.GetCurrentTime();

				context.Cache.TabularDataCache.AddData(cacheKey, dataTable, () =>
				{
					request.RequestContext.ExecutionInfo.AddMetric("cacheDataTableTime", NativeDateUtility.GetElapsedMilliseconds(startTimeCache));

					handler();
				}, errorHandler);
			}
		}

		/// <summary>
		/// Without request transformations, the handler receives the original request synchronously
		/// and an empty handle is returned.
		/// </summary>
		private static TaskHandle PreProcessRequest(IDataLayerContext context, TabularDataServiceRequest request, TabularQueryPlan plan,
			DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			if (plan.RequestTransformations != null && plan.RequestTransformations.Count > 0)
			{
				return RunRequestTransformations(context, request, plan.RequestTransformations, 0, handler, errorHandler);
			}

			TaskHandle task = new TaskHandle();
			handler(request);
			return task;
		}

		/// <summary>
		/// Builds a ClientDataTable from an in-memory table, passing the spec-derived metadata, row
		/// count, totals-row and truncation flags straight through. GetResultMetadata also rewrites
		/// or fills labels on imTable's columns along the way.
		/// </summary>
		public static ClientDataTable CreateDataTable(IDataLayerContext context,
			IDataLayerRequestContext requestContext, InMemoryDataTable imTable,
			TabularDataSpec spec, List<Field> transposedFields)
		{
			return ClientDataTableFactory.CreateDataTableWithCells(context, requestContext, GetResultMetadata(imTable, spec), imTable.DataColumns,
				imTable.RowCount, imTable.HasTotalsRow, imTable.Truncated, transposedFields);
		}

		/// <summary>
		/// Produces one TableColumn per result column. For a summarized spec, dimension columns
		/// come from the row fields and measure columns from the visible values. Otherwise each
		/// data column is matched by name to a spec field.
		/// </summary>
		public static List<TableColumn> GetResultMetadata(InMemoryDataTable data, TabularDataSpec spec)
		{
			SummarizationSpec summarizationSpec = spec.SummarizationSpec;
			// A transposed spec resolves fields against TransposedFields instead of Fields.
			List<Field> baseFields = spec.IsTransposed ? spec.TransposedFields : spec.Fields;

			if (DashboardModelUtils.IsSummarized(summarizationSpec))
			{
				List<TableColumn> metadata = new List<TableColumn>();
				var rows = summarizationSpec.Rows;
				var values = DashboardModelUtils.GetVisibleValues(summarizationSpec.Values);

                int numberOfFields = 0;
                if (!DashboardModelUtils.IsEmptySummarizationFieldsArray(rows))
				{
					int numRows = rows.Count;
					// first, the rows based on the group by or row fields column count

					int numHiddenAdHocLevels = DashboardModelUtils.GetAdhocFieldCount(summarizationSpec);

					// The first row field always gets a column. The next numHiddenAdHocLevels row
					// fields are skipped. For example, rows [A, B, C] with one hidden level yield
					// columns A and C.
					metadata.Add(GetColumnForSummarizationRow(rows[0], baseFields));
					numberOfFields = 1;
					for (int r = numHiddenAdHocLevels + 1; r < numRows; r++)
					{
						metadata.Add(GetColumnForSummarizationRow(rows[r], baseFields));
						numberOfFields += 1;
					}
				}

				if (!DashboardModelUtils.IsEmptySummarizationValuesArray(values))
				{
					// now populate the values based on the aggregation or values field column count
					int numValues = values.Count;
					int numDataColumns = data.ColumnCount;
					int tmpCount = 0;

					// Value columns fill the remaining data columns, cycling through the visible
					// values. With 1 dimension column, 5 data columns and values [X, Y], columns 1
					// to 4 use X, Y, X, Y.
					for (int v = numberOfFields; v < numDataColumns; v++)
					{
						SummarizationValueField valueField = values[tmpCount % numValues];
						metadata.Add(GetColumnForSummarizationValue(valueField, data.GetDataColumn(numberOfFields), baseFields));

						numberOfFields += 1; // for value fields, we need that to track the exact name of DataColumn (like PRODUCTID_Sum_PRODUCTID) in InMemoryDataTable
						tmpCount += 1;
					}
				}


				int metadataFieldCount = data.ColumnCount;

				for (int m = 0; m < metadataFieldCount; m++)
				{
					// Every data column's label is overwritten with the matching metadata label,
					// so the in-memory table and the metadata agree.
					data.GetDataColumn(m).label = metadata[m].Label;
				}
				// The remove function below is safe for this scenario when creating the "final" metadata between the SummarizationSpec and the raw InMemoryDataTable that is coming in
				// the "empty" summarization might bring back a column too much and that results in issues later on with the same Metadata not corresponding from client to server
				// by trimming the exact raw metadata fields list in the InMemoryDataTable, the final result is exact, no mismatches and the data is not off-bearing
				// by cell index later on in the visualization.
				if (metadata.Count > metadataFieldCount)
				{
					List<TableColumn> newMetadata = new List<TableColumn>();
					for (int i = 0; i < metadataFieldCount; i++)
					{
						newMetadata.Add(metadata[i]);
					}
					metadata = newMetadata;
				}

				return metadata;
			}
			else
			{
				// Flat path: one FieldTableColumn per data column, in data column order.
				List<TableColumn> tableMetadata = new List<TableColumn>();
				int tabColCount = data.ColumnCount;

				for (int c = 0; c < tabColCount; c++)
				{
					DataColumn resultColumn = data.GetDataColumn(c);

					// The spec field is found by the data column's name; no match leaves field
					// null.
					Field field = DashboardModelUtils.GetField(baseFields, resultColumn.name);

					FieldTableColumn column = new FieldTableColumn();
					column.Name = resultColumn.name;
					column.SourceField = field;

					// A missing column label is filled from the field label, then the field name,
					// then the column name.
					if (resultColumn.label == null)
					{
						if (field != null)
						{
							resultColumn.label = ((field.FieldLabel == null) ? field.FieldName : field.FieldLabel);
						}
						else
						{
							resultColumn.label = resultColumn.name;
						}
					}

					// When a spec field matches, its label and type take precedence over the
					// column's own label and type.
					if (field != null)
					{
						column.Label = ((field.FieldLabel == null) ? field.FieldName : field.FieldLabel);
						column.Type = field.FieldType;
					}
					else
					{
						column.Label = resultColumn.label;
						column.Type = resultColumn.type;
					}

					tableMetadata.Add(column);
				}

				return tableMetadata;
			}
		}

		/// <summary>
		/// Builds a dimension column named after the row field. A matching spec field supplies the
		/// display name and type; without a match the type is String and Label stays unset.
		/// </summary>
		private static PivotDimensionColumn GetColumnForSummarizationRow(SummarizationDimensionField rowField,
			List<Field> activeFields)
		{
			PivotDimensionColumn column = new PivotDimensionColumn();
			column.Name = rowField.FieldName;
			column.DimensionField = rowField;

			Field field = DashboardModelUtils.GetField(activeFields, rowField.FieldName);
			column.SourceField = field;

			if (field != null)
			{
				column.Label = DashboardModelUtils.GetFieldDisplayName(field);
				column.Type = field.FieldType;
			}
			else
			{
				// default to string
				column.Type = DashboardDataType.String;
			}

			return column;
		}

		/// <summary>
		/// Builds a measure column named after the actual result column, labelled with the column
		/// label or its name. The column keeps the value field and the column's total flag.
		/// </summary>
		private static PivotMeasureColumn GetColumnForSummarizationValue(SummarizationValueField valueField,
			DataColumn resultColumn,
			List<Field> activeFields)
		{
			PivotMeasureColumn column = new PivotMeasureColumn();
			column.Name = resultColumn.name;
			column.Label = resultColumn.label == null ? resultColumn.name : resultColumn.label;
			column.Type = resultColumn.type;

			column.ValueField = valueField;

			// Note: SourceField is usually the same as resultColumn, except for rank where we have
			// no good value for resultColumn, so we have to record the underlying field
			if (valueField.FieldName != null)
			{
				// Without a FieldName, SourceField stays unset.
				column.SourceField = DashboardModelUtils.GetField(activeFields, valueField.FieldName);
			}

			column.IsTotalColumn = resultColumn.IsTotalColumn;

			return column;
		}

        /// <summary>
        /// Returns quick-filter values. The QuickFilterCache is read first, and a miss computes the
        /// values and stores them before the handler runs. SkipCache bypasses both the read and the
        /// write.
        /// </summary>
        public TaskHandle GetFieldData(IDataLayerContext context, TabularDataServiceFieldDataRequest request,
			DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			if (request.CacheSettings.SkipCache)
			{
				return GetFieldDataInternal(context, request, handler, errorHandler);
			}

			TaskHandle task = new TaskHandle();
			CacheKeyGenerator.GetTabularQuickFilterCacheKey(context, request, (cacheKey, resourceLastModified) =>
			{
				request.CacheSettings.ResourceLastModified = resourceLastModified;

				context.Cache.QuickFilterCache.GetCachedValues(cacheKey, request.CacheSettings.NotOlderThan, (cachedValues) =>
				{
					if (cachedValues == null)
					{
						// InternalTask is assigned so that the handle returned below also covers
						// the computation started on a cache miss.
						task.InternalTask = GetFieldDataInternal(context, request, (fv) =>
						{
							// The handler runs only after the values are stored, so a storage
							// error reaches errorHandler instead.
							context.Cache.QuickFilterCache.AddValues(cacheKey, fv, () => { handler(fv); }, errorHandler);
						}, errorHandler);
					}
					else
					{
						request.RequestContext.ExecutionInfo.DataCacheHit = true;
						handler(cachedValues);
					}
				}, errorHandler);
			}, errorHandler);

            return task;
        }

        /// <summary>
        /// Computes distinct values for one field. The provider can load them directly, or the
        /// plan's transformations produce a dataset or a ready ValuesResult. Both paths trim to the
        /// plan's MaxRows through GetQuickFilterValuesResult.
        /// </summary>
        private static TaskHandle GetFieldDataInternal(IDataLayerContext context, TabularDataServiceFieldDataRequest request,
			DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			TabularFieldValuesQueryPlan plan = null;
			// Set by the returned handle's cancel action; the callbacks below check it and drop
			// results after cancellation.
			bool cancelled = false;

			if (DataLayerService.IsRemoteAgentRequest(context, request.OriginalRequest))
			{
				// always push down to remote agent
				plan = new TabularFieldValuesQueryPlan();
				plan.Transformations = new List<object>();
				plan.Transformations.Add(new RemoteAgentDataTransformation());
			}
			else
			{
				// create a query plan
				TabularQueryPlanner planner = new TabularQueryPlanner();
				// The planner receives the user or default cap plus 2.
				int maxRows = GetFieldValuesMaxRows(context, request.RequestContext);
				plan = planner.PlanQuickFilter(context, request, maxRows, errorHandler);
				if (plan == null)
				{
					return new TaskHandle();
				}
			}

			TaskHandle providerTask = null;
			if (plan.ResolvedByProvider)
			{
				// create a wrapped data-loader that will load distinct values
				InMemoryFieldDataLoader fieldLoader = new InMemoryFieldDataLoader();
				// The wrapper feeds the provider's rows into fieldLoader, whose collected Values
				// are read once loading completes.
				FieldWrappedDataLoader dataLoader = new FieldWrappedDataLoader(fieldLoader);
				// populate the data
				// load distinct values and store the result inside the fieldLoader
				providerTask = request.DataProvider.LoadDistinctValues(context, plan.ProviderRequest, dataLoader, () =>
				{
					if (!cancelled)
					{
						ValuesResult valuesResult = new ValuesResult();
						valuesResult.Values = QuickFilterResultBuilder.GetFilterValues(context,
							plan.Field,
							fieldLoader.Values);
						handler(GetQuickFilterValuesResult(valuesResult, plan.MaxRows, plan.Field.FieldType, false));
					}
				}, errorHandler);
			}
			else
			{
				// transform the data as needed
				RunTransformations(context, request, null, plan.Transformations, 0, (trDataset) =>
				{
					// When a transformation has already produced a ValuesResult, it is returned as
					// is; otherwise distinct values are read from the dataset.
					if (!cancelled)
					{
						// Handle the case when the request is entirely executed by one transformation that returns ValueResult
						if (trDataset is ValuesResult)
						{
							handler((ValuesResult)trDataset);
						}
						else
						{
							((TransformDataset)trDataset).Dataset.GetFieldDistinctValues(context, request.RequestContext,
								plan.Field.FieldName, plan.Field.FieldType, null, false, plan.MaxRows,
								(data) =>
								{
									ValuesResult valuesResult = new ValuesResult();
									valuesResult.Values = QuickFilterResultBuilder.GetFilterValuesFromData(context,
										plan.Field,
										data);
									handler(GetQuickFilterValuesResult(valuesResult, plan.MaxRows, plan.Field.FieldType, false));
								}, errorHandler);
						}
					}
				}, errorHandler);
			}

			// Cancelling sets the flag and, on the provider path, cancels the provider task; the
			// transformation path is stopped only through the flag.
			return new TaskHandle(() =>
			{
				cancelled = true;
				// cancel outstanding tasks
				if (providerTask != null)
				{
					providerTask.Cancel();
				}
			});
        }

        /// <summary>
        /// Returns global-filter values. Date parameters are loaded into the data source item
        /// first, then the cache key is built and the GlobalFilterCache is checked. A miss computes
        /// and stores the values before the handler runs. SkipCache goes straight to the internal
        /// computation.
        /// </summary>
        public TaskHandle GetGlobalFilterData(IDataLayerContext context, TabularDataServiceGlobalFilterRequest request,
			DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			if (request.CacheSettings.SkipCache)
			{
				return GetGlobalFilterDataInternal(context, request, handler, errorHandler);
			}

			TaskHandle task = new TaskHandle();
			// Load date parameters if required
			task.AddInternalTask(LoadDateParametersIfNeeded(request, context, () =>
			{
				CacheKeyGenerator.GetTabularGlobalFilterCacheKey(context, request, (cacheKey, resourceLastModified) =>
				{
					request.CacheSettings.ResourceLastModified = resourceLastModified;
					context.Cache.GlobalFilterCache.GetCachedValues(cacheKey, request.CacheSettings.NotOlderThan, (cachedValues) =>
					{
						if (cachedValues == null)
						{
							task.AddInternalTask(GetGlobalFilterDataInternal(context, request, (gfv) =>
							{
								context.Cache.GlobalFilterCache.AddValues(cacheKey, gfv, () => { handler(gfv); }, errorHandler);
							}, errorHandler));
						}
						else
						{
							handler(cachedValues);
						}
					}, errorHandler);
				}, errorHandler);
			}, errorHandler));
            return task;
        }

		/// <summary>
		/// Computes global-filter values. On the provider path, a GlobalFilterDataLoader collects
		/// values and labels. Otherwise transformations run on the request's data request and
		/// distinct values, with any additional selected fields, are built into possibly
		/// hierarchical filter values.
		/// </summary>
		private static TaskHandle GetGlobalFilterDataInternal(IDataLayerContext context, TabularDataServiceGlobalFilterRequest request,
			DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			TabularFieldValuesQueryPlan plan = null;
			bool cancelled = false;

			if (DataLayerService.IsRemoteAgentRequest(context, request.OriginalRequest))
			{
				// always push down to remote agent
				plan = new TabularFieldValuesQueryPlan();
				plan.Transformations = new List<object>();
				plan.Transformations.Add(new RemoteAgentDataTransformation());
			}
			else
			{
				// create a query plan
				TabularQueryPlanner planner = new TabularQueryPlanner();
				int maxRows = GetFieldValuesMaxRows(context, request.RequestContext);

				plan = planner.PlanGlobalFilter(context, request, maxRows, errorHandler);
				if (plan == null)
				{
					return new TaskHandle();
				}
			}

			TaskHandle providerTask = null;
			if (plan.ResolvedByProvider)
			{
				// Load values and labels of global filter field

				GlobalFilterDataLoader dataLoader = new GlobalFilterDataLoader(context, plan.Field, NativeDataLayerUtility.UnwrapInt(plan.ProviderRequest.MaxRows, 0) - 2);
				providerTask = request.DataProvider.LoadDistinctValues(context, plan.ProviderRequest, dataLoader, () =>
				{
					if (!cancelled)
					{
						handler(dataLoader.GetResult());
					}
				}, errorHandler);
			}
			else
			{
				// Transformations run on the request returned by GetDataRequest rather than on the
				// global-filter request itself.
				RunTransformations(context, request.GetDataRequest(), null, plan.Transformations, 0, (trDataset) =>
				{
					if (!cancelled)
					{
						// Handle the case when the request is entirely executed by one transformation that returns ValueResult
						if (trDataset is GlobalFilterValuesResult)
						{
							handler((GlobalFilterValuesResult)trDataset);
						}
						else
						{
							((TransformDataset)trDataset).Dataset.GetFieldDistinctValues(context, request.RequestContext,
								plan.Field.FieldName, plan.Field.FieldType, plan.AdditionalSelectedFields, !request.GlobalFilter.SortByLabel, plan.MaxRows,
								(data) =>
								{
									GlobalFilterValuesResult valuesResult = GetGlobalFilterValuesResult(
										GlobalFilterResultBuilder.LoadValues(context, data, plan.Field.FieldName, plan.Hierarchical, request.ExpansionPath),
										plan.MaxRows, plan.Field.FieldType, true);
									// Records which fields came back in the distinct-value data
									// alongside the values.
									valuesResult.IncludedFields = GlobalFilterResultBuilder.GetFieldNames(data.DataColumns);
									handler(valuesResult);
								}, errorHandler);
						}
					}
				}, errorHandler);
			}

			return new TaskHandle(() =>
			{
				cancelled = true;
				// cancel outstanding tasks
				if (providerTask != null)
				{
					providerTask.Cancel();
				}
			});
		}

        /// <summary>
        /// Fills in date range parameters before global-filter values are fetched. Non-tabular
        /// items and requests with no date global filter complete synchronously. Otherwise the
        /// provider's parameters are loaded, and the range is written only when they include the
        /// date filter parameters.
        /// </summary>
        private static TaskHandle LoadDateParametersIfNeeded(TabularDataServiceGlobalFilterRequest request, IDataLayerContext context, DataLayerBlock handler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();

            BaseDataSourceItem requestItem = request.GlobalFilter.DataSpec.DataSourceItem;
            if (!requestItem.HasTabularData)
            {
                // only tabular data
                handler();
                return task;
            }

            // Parameters are written on the ResourceItem when one exists, otherwise on the
            // request's own item.
            BaseDataSourceItem targetItem = requestItem.ResourceItem != null ? requestItem.ResourceItem : requestItem;
            DateGlobalFilter firstDateGlobalFilter = DashboardModelUtils.GetFirstDateGlobalFilter(request.GlobalFilters);
            if (firstDateGlobalFilter == null)
            {
                handler();
                return task;
            }

            BaseDataSource dataSource = DashboardModelUtils.GetDataSource(targetItem, request.RequestContext);
            IMetadataProvider metadataProvider = DataLayerService.GetMetadataProvider(context, dataSource.Provider);
            MetadataProviderParametersRequest metadataRequest = new MetadataProviderParametersRequest(dataSource, targetItem);
            task.AddInternalTask(metadataProvider.GetParameters(context, metadataRequest, (parameters) =>
            {
                if (DataLayerService.ContainsDateFilterParameters(parameters))
                {
                    // The range comes from the first date global filter only.
                    DateRange dateRange = FilterUtility.ComputeDateTimeRange(firstDateGlobalFilter, 0, true, context, request.RequestContext);

                    // This sets the values on the item object itself, so later steps that read it,
                    // such as cache-key generation, see the computed range.
                    targetItem.Parameters.SetObjectValue(EngineConstants.ParamDateFilterFrom, dateRange.From);
                    targetItem.Parameters.SetObjectValue(EngineConstants.ParamDateFilterTo, dateRange.To);
                }
                handler();
            }, errorHandler));

            return task;
        }

		/// <summary>
		/// Adds 2 to the user's positive MaxFilterSize, or to FILTER_LIMIT: a missing or zero
		/// setting gives 3002, a setting of 500 gives 502.
		/// </summary>
		private static int GetFieldValuesMaxRows(IDataLayerContext context, IDataLayerRequestContext requestContext)
		{
			int maxCount = NativeNullableUtility.UnwrapInt(GetMaxFilterSize(context, requestContext), 0);
			return (maxCount > 0 ? maxCount : FILTER_LIMIT) + 2;
		}

		/// <summary>
		/// Runs transformations[index] and recurses with the next index on success, so steps run
		/// strictly in order. Each step receives the previous result as a TransformDataset, and the
		/// last result goes to the handler.
		/// </summary>
		private static TaskHandle RunTransformations(IDataLayerContext context,
			TabularDataServiceRequest request,
			Engine.TransformDataset dataset, List<Object> transformations, int index,
			DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			// The list must hold at least index + 1 entries; callers start at 0, so the list must
			// be non-empty.
			IDatasetTransformation transformation = (IDatasetTransformation)transformations[index];

			TaskHandle task = new TaskHandle();

			long start = NativeDataLayerUtility.GetCurrentTime();
			TabularDataService.logger.Debug("Running transformation {} for widgetId: {}", transformation.TransformationName, request.WidgetId);

			task.AddInternalTask(transformation.Transform(context, request, dataset, (resultDataset) =>
			{
				// A cancelled handle drops the result, and later steps never start.
				if (task.IsCancelled)
				{
					return;
				}

				// One metric per step, named by the transformation with "Time" appended, measured
				// from this step's start.
				request.RequestContext.ExecutionInfo.AddMetric(transformation.TransformationName + @"Time", NativeDataLayerUtility.GetElapsedMilliseconds(start));

				int nextIndex = index + 1;
				if (nextIndex < transformations.Count)
				{
					task.AddInternalTask(RunTransformations(context, request, (TransformDataset)resultDataset, transformations, nextIndex,
						handler,
						errorHandler));
				}
				else
				{
					handler(resultDataset);
				}
			}, errorHandler));

			return task;
		}

		/// <summary>
		/// Chains request transformations in order, each receiving the request produced by the
		/// previous one, and passes the final request to the handler.
		/// </summary>
		private static TaskHandle RunRequestTransformations(
			IDataLayerContext context,
			TabularDataServiceRequest request, List<Object> transformations,
			int index, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			ITabularRequestTransformation transformation = (ITabularRequestTransformation)transformations[index];

			// Captured by the callbacks and the cancel action, so cancelling stops any further
			// steps and cancels whichever step is currently running.
			bool cancelled = false;
			TaskHandle currentTask = null;

			long start = NativeDataLayerUtility.GetCurrentTime();


			currentTask = transformation.Transform(context, request, (resultRequest) =>
				{
					if (cancelled)
					{
						return;
					}

					request.RequestContext.ExecutionInfo.AddMetric(transformation.TransformationName + @"Time", NativeDataLayerUtility.GetElapsedMilliseconds(start));

					int nextIndex = index + 1;
					if (nextIndex < transformations.Count)
					{
						// currentTask is replaced by the next step's handle so that a later cancel
						// reaches the step in flight.
						currentTask = RunRequestTransformations(context,
							(TabularDataServiceRequest)resultRequest,
							transformations, nextIndex, handler,
							errorHandler);
					}
					else
					{
						handler(resultRequest);
					}
				}, errorHandler);
			// A new handle wrapping the cancel action is returned instead of the first step's
			// task.
			return new TaskHandle(() =>
			{
				cancelled = true;

				if (currentTask != null)
				{
					currentTask.Cancel();
				}
			});
		}

		private static ValuesResult GetQuickFilterValuesResult(ValuesResult valuesResult, int? maxRows, DashboardDataType fieldType, bool isGlobalFilter)
		{
			return (ValuesResult)ProcessValuesResult(valuesResult, maxRows, fieldType, isGlobalFilter);
		}

		private static GlobalFilterValuesResult GetGlobalFilterValuesResult(List<GlobalFilterValue> valuesResultList, int? maxRows, DashboardDataType fieldType, bool isGlobalFilter)
		{
			return (GlobalFilterValuesResult)ProcessValuesResult(new GlobalFilterValuesResult() { Values = valuesResultList }, maxRows, fieldType, isGlobalFilter);
		}

		/// <summary>
		/// Trims a values list to the cap minus 2. For example, maxRows 3002 keeps the first 3000
		/// values and sets IsDataTruncated when more arrived; a null or non-positive maxRows means
		/// no trimming. The flag selects which result type the object is treated as.
		/// </summary>
		private static BaseDataResult ProcessValuesResult(BaseDataResult valuesResult, int? maxRows, DashboardDataType fieldType, bool isGlobalFilter)
		{
			int tmpMaxRows = NativeNullableUtility.UnwrapInt(maxRows, 0);
			int actualMaxRows = tmpMaxRows > 0 ? (tmpMaxRows - 2) : int.MaxValue;

			if (isGlobalFilter)
			{
				GlobalFilterValuesResult actualValues = (GlobalFilterValuesResult)valuesResult;

				List<GlobalFilterValue> trimmedList = new List<GlobalFilterValue>();
				if (actualValues.Values.Count > actualMaxRows)
				{
					for (int i = 0; i < actualMaxRows; i++)
					{
						trimmedList.Add(actualValues.Values[i]);
					}

					actualValues.Values = trimmedList;
					actualValues.IsDataTruncated = true;
				}
			}
			else
			{
				ValuesResult actualValues = (ValuesResult)valuesResult;

				List<FilterValue> trimmedList = new List<FilterValue>();
				if (actualValues.Values.Count > actualMaxRows)
				{
					for (int i = 0; i < actualMaxRows; i++)
					{
						trimmedList.Add(actualValues.Values[i]);
					}

					actualValues.Values = trimmedList;
					actualValues.IsDataTruncated = true;
				}
			}
			// ItemType is set in every case, whether or not trimming happened.
			valuesResult.ItemType = fieldType;
			return valuesResult;
		}

		/// <summary>
		/// Null when there is no settings service or no settings for the user; otherwise the user's
		/// MaxFilterSize, which may itself be null.
		/// </summary>
		private static int? GetMaxFilterSize(IDataLayerContext context, IDataLayerRequestContext requestContext)
		{
			IUserSettingsService userSettingsService = context.UserSettingsService;
			if (userSettingsService != null)
			{
				UserSettings userSettings = userSettingsService.GetUserSettings(requestContext.UserContext);
				if (userSettings != null)
				{
					return userSettings.MaxFilterSize;
				}
			}

			return null;
		}

		/// <summary>
		/// Validates the request, resolves a table provider and loads the data source item. After
		/// loading, it caches the dataset under a filter-free key and reports the loader's
		/// statistics. Missing providers or a non-table provider are reported through errorHandler
		/// with an empty handle.
		/// </summary>
		public TaskHandle GetDataStats(IDataLayerContext context, DataStatsRequest request, DataLayerStatsSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			NativeDataLayerUtility.Assert(request != null, "No DataStatsRequest provided");

			RequestContext requestContext = request.Context;
			BaseDataSource dataSource = request.DataSource;
			BaseDataSourceItem dataSourceItem = request.DataSourceItem;

			NativeDataLayerUtility.Assert(requestContext != null, "No RequestContext provided");
			NativeDataLayerUtility.Assert(dataSource != null, "No DataSource provided");
			NativeDataLayerUtility.Assert(dataSourceItem != null, "No DataSourceItem provided");

			if (dataSource == null)
			{
				errorHandler(new ReportPlusError("DataSource not found: " + dataSourceItem.DataSourceId));
				return new TaskHandle();
			}

			String providerKey = dataSource.Provider;
			IDataProvider provider = context.GetDataProvider(providerKey);
			if (provider == null)
			{
				errorHandler(new ReportPlusError("No data provider found: " + providerKey));
				return new TaskHandle();
			}

			if (!(provider is ITableDataProvider))
			{
				errorHandler(new ReportPlusError("DataProvider is not a table provider"));
				return new TaskHandle();
			}

			ITableDataProvider tableDataProvider = (ITableDataProvider)provider;

			// The first argument is true here, while PreLoadData passes false.
			IDataLoader loader = context.Dataset.GetNewDataLoader(true, true, request.Context.UserContext);
			NativeDataLayerUtility.Assert(loader != null, "Failed to get a data loader");

			ProviderDataRequest dataRequest = new ProviderDataRequest(request.Context, request.WidgetId, dataSource, dataSourceItem, request.CacheSettings, null, null);

			tableDataProvider.LoadData(context, dataRequest, loader, () =>
			{
				// cache the computed data-stats with the datakeys
				CacheKeyGenerator.GetCacheKeyWithFilters(context, request.Context, request.DataSource, dataSourceItem, request.Context.DataSources, null, null, false, false, null, null, null, (cacheKey, resourceLastModified) =>
				{
					// Statistics are reported only after the dataset has been added to the cache.
					context.Cache.DatasetCache.AddDataset(cacheKey, loader.GetDataset(), _ => { handler(loader.GetDatasetStats()); }, errorHandler);
				}, errorHandler);
			}, errorHandler);

			return new TaskHandle();
		}
	}
}
