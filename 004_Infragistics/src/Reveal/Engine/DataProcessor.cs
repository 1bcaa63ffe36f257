/*
 * Answers a tabular data request by first getting a dataset for the request's data source and then
 * querying it. The cache key comes first. The key is then used to find a stored dataset in the
 * engine data store, or to load one through the table data provider into a loader bound to that
 * key. Plain field requests run one query. Summarized requests run up to four aggregate queries
 * and, for pivot-style layouts, build the pivot table in memory from their results. Every result
 * and error goes back through callbacks, and several steps change the incoming request objects in
 * place (summarization spec, MaxRows, hidden values), so the order of these steps matters.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Infragistics.Reveal;
using Infragistics.ReportPlus.DataLayer.Api;


using Infragistics.Reveal.Providers;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Engine.Pivot;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.Core.Sql;
using Infragistics.Reveal.E2Adapter;
using Infragistics.ReportPlus.DataLayer.Connectors;

namespace Infragistics.Reveal.Engine
{
	/// <summary>
	/// Holds only the three injected dependencies, set once in the constructor; all per-request
	/// state lives in the request objects and in the closures passed between steps.
	/// </summary>
	internal class DataProcessor
	{
		private readonly ILogger logger;
		private readonly IDataLayerContext dataLayerContext;
		/// <summary>
		/// Used for four things: looking up cached datasets by key, creating the loader that stores
		/// a newly loaded dataset, re-reading a dataset this caller did not load, and running
		/// queries against a dataset.
		/// </summary>
		private readonly IEngineDataStore dataStore;

		internal DataProcessor(ILogger logger, IDataLayerContext dataLayerContext, IEngineDataStore dataStore)
		{
			this.logger = logger;
			this.dataLayerContext = dataLayerContext;
			this.dataStore = dataStore;
		}

		/// <summary>
		/// Returns a TaskHandle at once; in the empty case the handler has already been called
		/// synchronously and the handle has no inner task.
		/// </summary>
		internal TaskHandle ProcessDataRequest(TabularDataServiceRequest request, Action<ClientDataTable> handler, DataLayerErrorBlock errorHandler)
		{
			// Must run before the emptiness check, because a spec that does not summarize is
			// cleared here and the request is then judged by its visible fields.
			RemoveNOPSummarization(request);

			TabularDataSpec tds = request.DataSpec;
			// Empty means no summarization and no visible fields, or a summarization with no axes
			// and no visible values; the data source is never touched in that case.
			if ((tds.SummarizationSpec == null && DashboardModelUtils.GetVisibleFields(tds.Fields).Count == 0) ||
				(tds.SummarizationSpec != null && tds.SummarizationSpec.AxesCount == 0 && !tds.SummarizationSpec.HasVisibleValues()))
			{
				handler(ClientDataTable.Empty());
				return new TaskHandle();
			}

			return ProcessDataRequestWithEngine2_ImportData(request.RequestContext, request.DataSource, request.DataSpec.DataSourceItem, request.CacheSettings,
															dataset => ProcessDataRequestWithEngine2_Process(request, dataset, handler, errorHandler), errorHandler);
		}

		/// <summary>
		/// Mutates the request itself, so every later step sees the summarization spec as null.
		/// </summary>
		private static void RemoveNOPSummarization(TabularDataServiceRequest request)
		{
			SummarizationSpec spec = request.DataSpec.SummarizationSpec;
			if (spec != null && !DashboardModelUtils.IsSummarized(spec))
				request.DataSpec.SummarizationSpec = null;
		}

		/// <summary>
		/// Key generation is asynchronous, so the handle is returned empty and its InternalTask is
		/// filled once the key callback runs. That callback also stores the resource's
		/// last-modified value into the cache settings used by the load.
		/// </summary>
		private TaskHandle ProcessDataRequestWithEngine2_ImportData(RequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsi, RequestCacheSettings cacheSettings, Action<IDbDataset> handler, DataLayerErrorBlock errorHandler)
		{
			TaskHandle th = new TaskHandle();
			CacheKeyGenerator.GetCacheKeyWithFilters(dataLayerContext, requestContext, ds, dsi, requestContext.DataSources, null, null, false, false, null, null, null,
				(cacheKey, resourceLastModified) =>
				{
					requestContext.ExecutionInfo.AddLogEntry("datasetCacheKey", cacheKey);
					cacheSettings.ResourceLastModified = resourceLastModified;
					th.InternalTask = ProcessDataRequestWithEngine2_ImportData(dataLayerContext, requestContext, ds, dsi, cacheSettings, cacheKey, handler, errorHandler);
				}, errorHandler);
			return th;
		}

		/// <summary>
		/// The unit of work is named by the dataset cache category plus the cache key. The first
		/// delegate looks the key up in the data store. The second builds a loader bound to the key
		/// and loads through the provider, reporting success with the loaded dataset or failure
		/// with the error. The third receives the outcome together with whether this caller owns
		/// it.
		/// </summary>
		private TaskHandle ProcessDataRequestWithEngine2_ImportData(IDataLayerContext context, RequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsi, RequestCacheSettings cacheSettings,
			 string cacheKey, Action<IDbDataset> handler, DataLayerErrorBlock errorHandler)
		{
			long dataRequestStartTime = NativeDataLayerUtility.GetCurrentTime();

			return TaskExecutionUtility.Instance.Execute(context.TaskExecutor, EngineConstants.DatasetCacheCategory + ":" + cacheKey,
				(cacheCallback, runningUniqueOperation) =>
					dataStore.FindEntry(cacheKey, cacheSettings.NotOlderThan, requestContext.ExecutionInfo, entry =>
					{
						// The cache-hit flag is set only for a found entry, but the entry is
						// passed on even when null.
						if (entry != null)
							requestContext.ExecutionInfo.CalculatedDatasetCacheHit = true;
						
						cacheCallback.Invoke(entry);
					}, e =>
					{
						cacheCallback.Invoke(e);
					}),
				finishCallback =>
				{
					// The loader is created with the same cache key and the user context, tying
					// the loaded dataset to the key looked up above.
					IDataLoader loader = dataStore.CreateLoader(cacheKey, requestContext.UserContext);
					ProcessDataRequestWithEngine2_ImportData(context, requestContext, ds, dsi, cacheSettings, loader,
						() => finishCallback.Invoke(true, loader.GetDataset()), 
						e => finishCallback.Invoke(false, e));
				},
				(o, ownsResult) =>
				{
					// When this caller owns the result, the object is the dataset itself.
					// Otherwise the dataset is read back from the store with no age limit, and a
					// missing entry becomes an error.
					if (ownsResult)
					{
						handler.Invoke((IDbDataset)o);
					}
					else
					{
						dataStore.FindEntry(cacheKey, null, requestContext.ExecutionInfo, entry =>
						{
							if (entry == null)
							{
								//This should never happen, but just to be sure, report it so the request can be retried.
								logger.Error("The dataset was not found in the cache, as expected: {}", cacheKey);
								errorHandler.Invoke(new ReportPlusError("The dataset was not properly stored. This might be solved by retrying the request."));
							}
							else
								handler.Invoke(entry);
						}, errorHandler);
					}
				},
				e => errorHandler((ReportPlusError)e));
		}

		/// <summary>
		/// The provider is cast directly to ITableDataProvider, so a provider of another kind
		/// throws InvalidCastException here instead of reaching errorHandler.
		/// </summary>
		private static TaskHandle ProcessDataRequestWithEngine2_ImportData(IDataLayerContext context, RequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsi, RequestCacheSettings cacheSettings, 
			IDataLoader dataLoader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			ProviderDataRequest request = new ProviderDataRequest(requestContext, null, ds, dsi, cacheSettings, null, null);

			ITableDataProvider dataProvider = (ITableDataProvider) context.GetDataProvider(ds.Provider);
			return 
			 dataProvider.LoadData(context, request, dataLoader, handler, errorHandler);
		}

		/// <summary>
		/// A non-null summarization spec at this point really summarizes, since
		/// RemoveNOPSummarization already cleared the others.
		/// </summary>
		private void ProcessDataRequestWithEngine2_Process(TabularDataServiceRequest request, IDbDataset dataset, Action<ClientDataTable> handler, DataLayerErrorBlock errorHandler)
		{
			TabularDataSpec tds = request.DataSpec;
			if (tds.SummarizationSpec != null)
			{
				ProcessDataRequestWithEngine2_ProcessSummarization(request, dataset, handler, errorHandler);
			}
			else
			{
				ProcessDataRequestWithEngine2_RunQuery_DataTable(request, dataset, inMemoryDataTable =>
				{
					ClientDataTable resultDataTable = TabularDataService.CreateDataTable(dataLayerContext, request.RequestContext, inMemoryDataTable, tds, null);
					handler.Invoke(resultDataTable);
				}, errorHandler);
			}
		}

		/// <summary>
		/// Chooses between querying aggregates directly and building a pivot in memory, and
		/// prepares the main query plus optional total-row, total-column and grand-total-cell
		/// queries.
		/// </summary>
		private void ProcessDataRequestWithEngine2_ProcessSummarization(TabularDataServiceRequest originalRequest, IDbDataset dataset, Action<ClientDataTable> handler, DataLayerErrorBlock errorHandler)
		{
			SummarizationSpec summarization = originalRequest.DataSpec.SummarizationSpec;

			SummarizationSpec specForQueries;
			int? maxRowsForQueries = null; 
			// Example: one row field and one value, with no columns, grand totals, post-calculated
			// values or value filters, takes the direct path; adding a column field switches to
			// the pivot builder.
			bool usePivotBuilder = summarization.Columns.Count > 0 || summarization.HasGrandTotals() || summarization.HasPostCalculatedValues() || summarization.HasFilteringInValues();
			if (usePivotBuilder)
			{
				//If this is a pivot table, we need to remove the post calculations and apply them over a pivot table in memory (we need more than one query to do that)
				specForQueries = new SummarizationSpec(summarization);
				specForQueries.RemovePostCalculated();
				specForQueries.RemoveFilteringInValues();
			}
			else
			{
				// specForQueries aliases this object, so the request's own spec loses its hidden
				// values too.
				summarization.RemoveHiddenValues(); //This is critical to make the calculations correct. Values must be removed before calculating the columns.

				// Only the direct path gets a row limit. Example: MaxRows null, MaxCells 1000, 2
				// row fields plus 3 values gives 1000 / 5 = 200 rows.
				maxRowsForQueries = CalculateMaxRows(originalRequest.MaxRows, originalRequest.MaxCells, summarization.Rows.Count + summarization.Values.Count);
				specForQueries = summarization;
			}

			TabularDataSpec tdsForQueries = new TabularDataSpec(originalRequest.DataSpec);
			tdsForQueries.SummarizationSpec = specForQueries;

			SummarizationQueries summQueries = new SummarizationQueries();
			summQueries.SummarizationQuery = new DummyQuery(tdsForQueries, null, false);

			// Total queries are built only when the queried spec still has values; otherwise only
			// the main query runs.
			if (specForQueries.Values.Count > 0)
			{
				bool needGrandTotalRow = !summarization.HideGrandTotalRow && summarization.Rows.Count > 0;
				bool needGrandTotalColumn = false;
				if (summarization.Columns.Count > 0)
				{
					// A total column is also needed for sorting or filtering in values, even when
					// it is hidden.
					needGrandTotalColumn = !summarization.HideGrandTotalCol || summarization.HasSortingInValues() || summarization.HasFilteringInValues();
				}

				if (needGrandTotalRow)
				{
					TabularDataSpec tdsForGrandTotalCellsQuery = new TabularDataSpec(tdsForQueries);
					tdsForGrandTotalCellsQuery.SummarizationSpec = specForQueries.CopyRemovingAxes(true, true);
					// The total row holds the totals by the column fields; the grand total cells go
					// where it meets the total column, or make the total row without columns.
					summQueries.GrandTotalCellsQuery = needGrandTotalColumn || summarization.Columns.Count == 0 ? new DummyQuery(tdsForGrandTotalCellsQuery, null, false) : null;

					if (summarization.Columns.Count > 0)
					{
						TabularDataSpec tdsForTotalRowQuery = new TabularDataSpec(tdsForGrandTotalCellsQuery);
						tdsForTotalRowQuery.SummarizationSpec = specForQueries.CopyRemovingAxes(true, false);
						summQueries.TotalRowQuery = new DummyQuery(tdsForTotalRowQuery, null, false);
					}
				}

				// If we have a vertical grand total totals column, calculate the totals for it
				if (needGrandTotalColumn)
				{
					TabularDataSpec tdsForTotalColumnQuery = new TabularDataSpec(tdsForQueries);
					tdsForTotalColumnQuery.SummarizationSpec = specForQueries.CopyRemovingAxes(false, true);
					summQueries.TotalColumnQuery = new DummyQuery(tdsForTotalColumnQuery, null, false);
				}
			}

			// In the pivot path this sets MaxRows to null, so the original row limit does not cap
			// the aggregate queries; truncation is applied by cell count after the build.
			TabularDataServiceRequest summRequestBase = new TabularDataServiceRequest(originalRequest, tdsForQueries);
			summRequestBase.MaxRows = maxRowsForQueries;
			

			RequestContext requestContext = originalRequest.RequestContext;
			RunAllQueries(summRequestBase, summQueries, dataset, (dbResults, wasTruncated) =>
			{
				if (usePivotBuilder)
				{
					//Here we build pivot table from the aggregated results.

					long startTime = NativeDataLayerUtility.GetCurrentTime();

					// Built from the original data spec, not the query spec, so the
					// post-calculations and value filters removed from the queries are applied
					// here.
					PivotTableTransformation.BuildPivotTableFromAggregatedResults(dataLayerContext, requestContext, originalRequest.DataSpec, dbResults, inMemDataTable =>
					{
						requestContext.ExecutionInfo.AddMetric("pivotTableBuildTime", NativeDataLayerUtility.GetElapsedMilliseconds(startTime));

						// A null MaxCells is passed as 0.
						inMemDataTable.TruncateIfNeeded(NativeNullableUtility.UnwrapInt(originalRequest.MaxCells, 0));

						// The truncation flag comes from the built table, not from the main
						// query's wasTruncated.
						ClientDataTable resultDataTable = CreateDataTable(inMemDataTable.Truncated, inMemDataTable, originalRequest.DataSpec, requestContext);
						handler.Invoke(resultDataTable);
					}, errorHandler);

				}
				else
				{
					dbResults.Dataset.GetTabularData(dataLayerContext, requestContext, 0, inMemDataTable =>
					{
						ClientDataTable resultDataTable = CreateDataTable(wasTruncated, inMemDataTable, tdsForQueries, requestContext);
						handler.Invoke(resultDataTable);
					}, errorHandler);
				}
				},
				errorHandler);			
		}

		/// <summary>
		/// Date parts that landed in pivot cells are turned back into date-time values before the
		/// client table is built.
		/// </summary>
		private ClientDataTable CreateDataTable(bool truncated, InMemoryDataTable inMemDataTable, TabularDataSpec tds, IDataLayerRequestContext requestContext)
		{
			//We need to calculate the date times that might have come into the pivot table cells as a date parts
			PivotTableTransformation.PreparePivotTableDateTimeCells(dataLayerContext, tds, inMemDataTable);

			return ClientDataTableFactory.CreateDataTableWithCells(dataLayerContext, requestContext, TabularDataService.GetResultMetadata(inMemDataTable, tds), inMemDataTable.DataColumns, 
				inMemDataTable.RowCount, inMemDataTable.HasTotalsRow, truncated, (List<Field>)null);
		}

		/// <summary>
		/// Overwrites request.MaxRows when a limit can be derived. Example: MaxRows null, MaxCells
		/// 500, 4 fields gives 125; if both are null, MaxRows stays null.
		/// </summary>
		private void ProcessDataRequestWithEngine2_RunQuery_DataTable(TabularDataServiceRequest request, IDbDataset dataset, Action<InMemoryDataTable> handler, DataLayerErrorBlock errorHandler)
		{
			int? softLimit = CalculateMaxRows(request.MaxRows, request.MaxCells, request.DataSpec.Fields.Count);
			if (!NativeNullableUtility.IsNullInt(softLimit))
				request.MaxRows = softLimit;

			ProcessDataRequestWithEngine2_RunQuery(request, dataset, (imds, truncated) =>
			{
				// The table is read without a row cap and then rebuilt only to attach the
				// truncated flag.
				InMemoryDataTable resultDataTable = imds.GetTabularData(int.MaxValue);

				resultDataTable = new InMemoryDataTable(resultDataTable.DataColumns, resultDataTable.RowCount, resultDataTable.HasTotalsRow, truncated);
				handler(resultDataTable);
			}, errorHandler);
		}
		
		/// <summary>
		/// Reports the dataset and the loader's SoftMaxRowsExceeded value as the truncated flag.
		/// </summary>
		private void ProcessDataRequestWithEngine2_RunQuery(TabularDataServiceRequest request, IDbDataset dataset, Action<InMemoryDataset, bool> handler, DataLayerErrorBlock errorHandler)
		{
			List<TableSchemaColumn> tableSchema = new List<TableSchemaColumn>();

			BaseTableNode result;
			WidgetRequestToQueryTransformer transformer = new WidgetRequestToQueryTransformer(dataLayerContext, request.RequestContext, false);
			TabularDataSpec tds = request.DataSpec;

			List<Field> mergedFields = TabularQueryPlanner.MergeFieldLists(tds.Fields, request.BindingFields, dataLayerContext, request.RequestContext);

			int? softMaxRows;
			// Paging takes precedence over MaxRows, but only when both page size and start index
			// are set.
			if (!NativeNullableUtility.IsNullInt(request.WidgetRequest.PagingPageSize) && !NativeNullableUtility.IsNullInt(request.WidgetRequest.PagingStartIndex))
				softMaxRows = request.WidgetRequest.PagingPageSize;
			else
				softMaxRows = request.MaxRows;
			// The query asks for one extra row. Example: page size 50 gives a query limit of 51,
			// while the loader is sized back to 50 below.
			if (!NativeNullableUtility.IsNullInt(softMaxRows))
				softMaxRows = NativeNullableUtility.UnwrapInt(softMaxRows) + 1;

			int? offset = null;
			if (!NativeNullableUtility.IsNullInt(request.WidgetRequest.PagingPageSize) && !NativeNullableUtility.IsNullInt(request.WidgetRequest.PagingStartIndex))
				offset = request.WidgetRequest.PagingStartIndex;

			// Transformation exceptions become a ReportPlusError carrying only the message, and
			// the success handler is not called.
			try
			{
				if (tds.SummarizationSpec == null)
				{
					result = transformer.Transform(tds.Fields, mergedFields, tableSchema, softMaxRows, offset);
				}
				else
				{
					// This overload takes the row limit before the schema list, unlike the
					// field-list overload.
					result = transformer.Transform(tds.SummarizationSpec, tds.Fields, mergedFields, softMaxRows, tableSchema);
				}
			}
			catch (Exception e)
			{
				errorHandler(new ReportPlusError(e.Message));
				return;
			}

			
			// No limit gives a loader length of 0; otherwise the extra row added above is removed
			// again (51 becomes 50).
			int len = NativeNullableUtility.IsNullInt(softMaxRows) ? 0 : NativeNullableUtility.UnwrapInt(softMaxRows) - 1;
			InMemoryDataLoader loader = new InMemoryDataLoader(0, len);

			// When Prepare returns null, this method returns without calling either callback;
			// errorHandler was handed to Prepare.
			if (loader.Prepare(tableSchema, dataLayerContext, errorHandler) == null)
				return;


			dataStore.RunDataQuery(dataset, result, loader, tds.Fields, request.RequestContext, () =>
			{
				request.RequestContext.ExecutionInfo.RowsLoaded = loader.GetRowCount();
				InMemoryDataset imds = (InMemoryDataset)loader.GetDataset();
				handler.Invoke(imds, loader.SoftMaxRowsExceeded);
			}, errorHandler);
		}

		/// <summary>
		/// Runs the main and optional total queries and merges their outputs into one
		/// PivotTableDbResults.
		/// </summary>
		private void RunAllQueries(TabularDataServiceRequest requestBase, SummarizationQueries summQueries, IDbDataset dataset, Action<PivotTableDbResults, bool> handler, DataLayerErrorBlock errorHandler)
		{
			PivotTableDbResults results = new PivotTableDbResults();
			// A spec that does not summarize runs no queries; it yields a one-row dataset with a
			// single NaN number column, reported as not truncated.
			if (!DashboardModelUtils.IsSummarized(((DummyQuery) summQueries.SummarizationQuery).DataSpec.SummarizationSpec))
			{
				results.Dataset = new InMemoryDataset(new List<object>() { new DataColumn(new TableSchemaColumn("dummy", "dummy", DashboardDataType.Number), new double[] { double.NaN }) }, 1);
				handler(results, false);
				return;
			}
			// Single-element array that holds the main query's truncation flag, written by its
			// success callback.
			bool[] mainWasTruncated = new bool[1];

			// One slot per query: 0 main, 1 total row, 2 total column, 3 grand total cells. Each
			// entry calls its callback on success and on every failure path.
			ReportPlusError[] errors = new ReportPlusError[4];
			CPList runAllList = new CPList
			{
				new Action<System.Action>(callback => ProcessDataRequestWithEngine2_RunQuery(new TabularDataServiceRequest(requestBase, (TabularDataSpec) ((DummyQuery) summQueries.SummarizationQuery).DataSpec), dataset, (inMemoryDataTable, truncated) =>
				{
					results.Dataset = inMemoryDataTable;
					mainWasTruncated[0] = truncated;
					callback.Invoke();
				}, error =>
				{
					errors[0] = error;
					callback.Invoke();
				}))
			};

			SummarizationSpec summarization = requestBase.DataSpec.SummarizationSpec;
			if (summQueries.TotalRowQuery != null)
			{
				// Total-row results are keyed using the number of column fields.
				runAllList.Add(new Action<System.Action>(callback =>
						ProcessDataRequestWithEngine2_RunQuery(new TabularDataServiceRequest(requestBase, (TabularDataSpec) ((DummyQuery) summQueries.TotalRowQuery).DataSpec), dataset, (imds, _) =>
							PivotTableTransformation.LoadTotalDictionary(dataLayerContext, requestBase.RequestContext, imds, summarization.Columns.Count, o =>
							{ 
								results.TotalRowResult = (Dictionary<string, object>) o; 
								callback.Invoke();
							}, errror =>
							{
								errors[1] = errror;
								callback.Invoke();
							}), error =>
							{
								errors[1] = error;
								callback.Invoke();
							})));
			}
			if (summQueries.TotalColumnQuery != null)
			{
				// Total-column results are keyed using the number of row fields.
				runAllList.Add(new Action<System.Action>(callback =>
					ProcessDataRequestWithEngine2_RunQuery(new TabularDataServiceRequest(requestBase, (TabularDataSpec) ((DummyQuery) summQueries.TotalColumnQuery).DataSpec), dataset, (imds, _) =>
							PivotTableTransformation.LoadTotalDictionary(dataLayerContext, requestBase.RequestContext, imds, summarization.Rows.Count, o =>
							{
								results.TotalColumnResult = (Dictionary<string, object>)o;
								callback.Invoke();
							}, errror =>
							{
								errors[2] = errror;
								callback.Invoke();
							}), error =>
							{
								errors[2] = error;
								callback.Invoke();
							})));
			}
			if (summQueries.GrandTotalCellsQuery != null)
			{
				runAllList.Add(new Action<System.Action>(callback =>
					ProcessDataRequestWithEngine2_RunQuery(new TabularDataServiceRequest(requestBase, (TabularDataSpec) ((DummyQuery) summQueries.GrandTotalCellsQuery).DataSpec), dataset, (imds, _) =>
							PivotTableTransformation.LoadTotalList(dataLayerContext, requestBase.RequestContext, imds, o =>
							{
								results.GrandTotalCellsResult = (List<object>)o;
								callback.Invoke();
							}, error =>
							{
								errors[3] = error;
								callback.Invoke();
							}), error =>
							{
								errors[3] = error;
								callback.Invoke();
							})));
			}

			long startTime = NativeDataLayerUtility.GetCurrentTime();
			// After all entries finish, only the first error in slot order is reported and all
			// results are dropped; the timing metric is recorded only on success.
			TaskExecutionUtility.RunAll(runAllList, () =>
			{
				for (int i = 0; i < errors.Length; i++)
				{
					ReportPlusError error = errors[i];
					if (error != null)
					{
						errorHandler.Invoke(error);
						return;
					}
				}

				requestBase.RequestContext.ExecutionInfo.AddMetric("QueriesRunTime", NativeDataLayerUtility.GetElapsedMilliseconds(startTime));
				handler(results, mainWasTruncated[0]);
			});
		}
		
		

		/// <summary>
		/// MaxRows wins when set. Otherwise cells are divided by fields with integer division (1000
		/// / 3 = 333, and 2 / 3 = 0). A fieldCount of 0 gives null, avoiding a division by zero.
		/// </summary>
		private static int? CalculateMaxRows(int? maxRows, int? maxCells, int fieldCount)
		{
			if (!NativeNullableUtility.IsNullInt(maxRows))
				return NativeNullableUtility.UnwrapInt(maxRows);
			else if (!NativeNullableUtility.IsNullInt(maxCells) && fieldCount > 0)
				return NativeNullableUtility.UnwrapInt(maxCells) / fieldCount;

			return null;
		}

	}
}
