/*
 * Loads a dataset for a tabular request through the dataset cache in three asynchronous stages.
 * Transform works out the row limit and paging values and asks CacheKeyGenerator for a key. Only
 * in that callback does it continue with TransformWithCacheKey, whose task is attached to the
 * handle already returned. TransformWithCacheKey answers from the cache when it can. Otherwise
 * LoadData runs the provider load under the task executor, keyed by the cache key, so concurrent
 * requests for one key share a single load. The loaded dataset is stored in the cache, and callers
 * that did not run the load read it back from there.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transformations
{
    public class GetDataTransformation : IDatasetTransformation
    {
        internal List<Field> SelectedFields { get; set; }
        internal List<Field> Filters { get; set; }
        internal bool IgnoreMaxRows { get; set; }

        public virtual string TransformationName { get { return "GetDataTransformation"; } }

        public virtual Api.TaskHandle Transform(IDataLayerContext context, TabularDataServiceRequest request, TransformDataset transformDataset, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var taskHandle = new Api.TaskHandle();

            // The row limit stays null when IgnoreMaxRows is set or when neither limit is given.
            // MaxRows takes precedence over MaxCells, and a cell limit becomes one more row than
            // the cell count: MaxCells 500 with no MaxRows gives maxRows 501.
            int? maxRows = null;
            if (!IgnoreMaxRows)
            {
                if (!NativeNullableUtility.IsNullInt(request.MaxRows))
                {
                    maxRows = request.MaxRows;
                }
                else if (!NativeNullableUtility.IsNullInt(request.MaxCells))
                {
                    maxRows = NativeNullableUtility.UnwrapInt(request.MaxCells) + 1;
                }
            }

            // Paging values go to the key generator and later to the provider request; without a
            // widget request both are null.
            int? pagingPageSize = (request.WidgetRequest == null) ? (int?)null : request.WidgetRequest.PagingPageSize;
            int? pagingStartIndex = (request.WidgetRequest == null) ? (int?)null : request.WidgetRequest.PagingStartIndex;

            // Runs once the key is ready. It logs the key, records the resource's last
            // modification time on the shared cache settings, and attaches the remaining work to
            // taskHandle, which the caller already holds.
            var cacheKeyHandler = delegate (string cacheKey, DateTime? resourceLastModified)
            {
                request.RequestContext.ExecutionInfo.AddLogEntry("datasetCacheKey", cacheKey);
                request.CacheSettings.ResourceLastModified = resourceLastModified;

                taskHandle.InternalTask = TransformWithCacheKey(context, request, maxRows, cacheKey, handler, errorHandler);
            };

            CacheKeyGenerator.GetCacheKeyWithFilters(context, request.RequestContext, request.DataSource, request.DataSpec.DataSourceItem, request.RequestContext.DataSources, 
                SelectedFields, Filters, false, false, maxRows, pagingPageSize, pagingStartIndex, new DataLayerCacheKeySuccessBlock(cacheKeyHandler), errorHandler);

            return taskHandle;
        }

        private Api.TaskHandle TransformWithCacheKey(IDataLayerContext context, TabularDataServiceRequest request, int? maxRows, string cacheKey, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var tasksHandle = new Api.TaskHandle();
            var dataSourceItem = request.DataSpec.DataSourceItem;

            var requestContext = request.RequestContext;
            // Either flag bypasses the cache reads below, but LoadData still writes the loaded
            // dataset to the cache.
            var skipCache = request.CacheSettings.SkipCache || request.CacheSettings.SkipDatasetCache;

            var dataRequest = new ProviderDataRequest(requestContext, request.WidgetId, request.DataSource, dataSourceItem, request.CacheSettings, SelectedFields, Filters);
            dataRequest.MaxRows = maxRows;
            dataRequest.CacheKey = cacheKey;
            if (request.WidgetRequest != null)
            {
                dataRequest.PagingPageSize = request.WidgetRequest.PagingPageSize;
                dataRequest.PagingStartIndex = request.WidgetRequest.PagingStartIndex;
            }

            // A cache hit goes straight to the handler; a miss starts LoadData and attaches its
            // task to the returned handle.
            var cachedDatasetHandler = delegate (object cachedDataset)
            {
                if (cachedDataset != null)
                {
                    handler.Invoke(cachedDataset);
                    return;
                }
                tasksHandle.AddInternalTask(LoadData(context, request, dataRequest, cacheKey, skipCache, handler, errorHandler));
            };

            GetCachedDataset(context, request, cacheKey, skipCache, new DataLayerCachedTransformDatasetSuccessBlock(cachedDatasetHandler), errorHandler);

            return tasksHandle;
        }

        private static void GetCachedDataset(IDataLayerContext context, TabularDataServiceRequest request, string cacheKey, bool skipCache, DataLayerCachedTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Null acts as a cache miss, so callers take their load path without touching the
            // cache.
            if (skipCache)
            {
                handler(null);
                return;
            }
            context.Cache.DatasetCache.GetCachedDataset(cacheKey, request.CacheSettings.NotOlderThan, request.RequestContext.ExecutionInfo, handler, errorHandler);
        }

        private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("GetDataTransformation");

        private static Api.TaskHandle LoadData(IDataLayerContext context, TabularDataServiceRequest request, ProviderDataRequest dataRequest, string cacheKey, bool skipCache, DataLayerTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var startTimeExec = NativeDataLayerUtility.GetCurrentTime();
            // This is set only inside the operation block. It lets the completion callback tell
            // the caller that ran the load apart from one that only waited on another caller's
            // operation for the same key.
            bool isUniqueOperationExecutor = false;

            // The operation key combines the dataset cache category with the cache key, so work is
            // shared only between requests for the same dataset key.
            return context.TaskExecutor.Execute(EngineConstants.DatasetCacheCategory + ":" + cacheKey, delegate (TEUniqueOperationCompletionBlock finishCallback)
            {
                var executionInfo = request.RequestContext.ExecutionInfo;
                executionInfo.AddMetric("GetDataTransformation_wait", NativeDataLayerUtility.GetElapsedMilliseconds(startTimeExec));
                isUniqueOperationExecutor = true;

                // The cache is checked again inside the unique operation, because another load of
                // this key may have stored the dataset after the first check.
                var cachedDatasetHandler = delegate (object cachedDataset1)
                {
                    if (cachedDataset1 != null)
                    {
                        executionInfo.AddMetric("GetDataTransformation_cacheHitInUniqueOperation", 1d);
                        finishCallback(true, cachedDataset1);
                        return;
                    }

                    // At this point, we know we're the unique operation executor for the load of this dataset, so we're really gonna load it

                    var startTime = NativeDataLayerUtility.GetCurrentTime();

                    IDataLoader loader = context.Dataset.GetNewDataLoader(false, true, request.RequestContext.UserContext);

                    var dataLoaderSuccessHandler = delegate ()
                    {
                        IDataset loadedDataset = loader.GetDataset();

                        executionInfo.RowsLoaded = loader.GetRowCount();

                        var dlContext = context;

                        // Adds dataset to cache
                        dlContext.Cache.DatasetCache.AddDataset(cacheKey, loadedDataset, delegate (object storedDataset)
                        {
                            // Loading time is measured from startTime, so it covers the provider
                            // load and the cache write but not the earlier wait. finishCallback
                            // passes on the stored form returned by the cache, not loadedDataset.
                            executionInfo.LoadingTime = NativeDataLayerUtility.GetElapsedMilliseconds(startTime);
                            finishCallback(true, (TransformDataset)storedDataset);
                        }, delegate (ReportPlusError e)
                        {
                            finishCallback(false, e);
                        });
                    };

                    var dataLoaderErrorHandler = delegate (ReportPlusError e)
                    {
                        finishCallback(false, e);
                    };

                    request.DataProvider.LoadData(context, dataRequest, loader, new DataLayerSuccessBlock(dataLoaderSuccessHandler), new DataLayerErrorBlock(dataLoaderErrorHandler));
                };

                GetDataTransformation.GetCachedDataset(context, request, cacheKey, skipCache, new DataLayerCachedTransformDatasetSuccessBlock(cachedDatasetHandler), delegate (ReportPlusError e)
                {
                    finishCallback(false, e);
                });
            }, delegate (object datasetO)
            {
                // The caller that ran the load gets the object passed to finishCallback directly.
                if (isUniqueOperationExecutor)
                {
                    handler.Invoke(datasetO);
                    return;
                }
                // Other callers only waited, so they read the freshly stored dataset back from the
                // cache. A miss here is logged and reported as an error that asks for a retry.
                request.RequestContext.ExecutionInfo.AddMetric("GetDataTransformation_hitchride", 1d);

                var cachedDatasetHandler = delegate (object cachedDataset1)
                {
                    if (cachedDataset1 != null)
                    {
                        handler.Invoke(cachedDataset1);
                        return;
                    }
                    _logger.Error("The dataset was not found in the cache, as expected: {}", request.WidgetRequest != null ? request.WidgetRequest.ToJson() : request.WidgetId);
                    errorHandler.Invoke(new ReportPlusError("The dataset was not properly stored. This might be solved by retrying the request."));
                };

                // No age limit is passed, since the entry was just written by the shared load.
                context.Cache.DatasetCache.GetCachedDataset(cacheKey, null, request.RequestContext.ExecutionInfo, new DataLayerCachedTransformDatasetSuccessBlock(cachedDatasetHandler), errorHandler);
            }, delegate (object e)
            {
                // Failures reported through finishCallback(false, e) arrive here as the error
                // object.
                errorHandler.Invoke((ReportPlusError)e);
            });
        }
    }
}
