/*
 * Owns one instance each of the download, dataset, data, tabular-data, global-filter and
 * quick-filter caches and exposes them through properties. Start runs the migration lookups inline
 * for SDK contexts and on a background thread otherwise. ClearCache recreates every cache except
 * the quick filter. It then clears in a fixed chain: temp files, Excel files, tabular data,
 * downloads, datasets, data, and finally tabular data again. Each step's error handler records the
 * error and moves on. Only the final step reports the recorded error; after a clean run, it swaps
 * the tabular cache to in-memory storage and signals success.
 */
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;


namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class CachingService : ICachingService
    {
        public static readonly ILogger logger = LoggerFactory.Instance.GetLogger("CachingService");

        private IDownloadCacheService downloadCache;
        private IDatasetCacheService datasetCache;
        private IDataCacheService dataCache;
        private ITabularDataCacheService tabularDataCache;
        private IGlobalFilterCacheService globalFilterCache;
        private IQuickFilterCacheService quickFilterCache;
        protected IDataLayerContext context;
        /// <summary>
        /// Given to the tabular cache at construction and each time RecreateAllButFilterCaches
        /// runs.
        /// </summary>
        private IObjectCacheStorage objectCacheStorage;

        public CachingService(IDataLayerContext ctx, IObjectCacheStorage tabularCacheProvider)
        {
            this.context = ctx;
            this.objectCacheStorage = tabularCacheProvider;
            RecreateAllButFilterCaches();
            globalFilterCache = new GlobalFilterCacheService(context);
            // The quick-filter cache is created only here; ClearCache keeps the existing instance.
            quickFilterCache = new QuickFilterCacheService();
        }

        /// <summary>
        /// Replaces four caches with new instances. The dataset cache always gets a new in-memory
        /// storage.
        /// </summary>
        private void RecreateAllButFilterCaches()
        {
            downloadCache = new DownloadCacheService(context);
            datasetCache = new DatasetCacheService(context, new InMemoryCacheStorage(EngineConstants.DatasetCacheCategory));
            dataCache = new DataCacheService(context);
            tabularDataCache = new TabularDataCacheService(this.objectCacheStorage);
        }

        /// <summary>
        /// Always returns true; migration failures are only logged inside EnsureMigration.
        /// </summary>
        public bool Start()
        {
            // Ensure cache migration
            if (context.IsSDK)
            {
                CacheUtility.EnsureMigration(this);
            } else
            {
                NativeThreadUtility.ExecuteOnBackgroundThread("cache", new ExecutionBlock(() =>
                {
                    CacheUtility.EnsureMigration(this);
                }));
            }

            return true;
        }

        public IDatasetCacheService DatasetCache
        {
            get
            {
                return datasetCache;
            }
        }

        public IDownloadCacheService DownloadCache
        {
            get
            {
                return downloadCache;
            }
        }

        public IDataCacheService DataCache
        {
            get
            {
                return dataCache;
            }
        }

        public ITabularDataCacheService TabularDataCache
        {
            get
            {
                return tabularDataCache;
            }
        }

        public IGlobalFilterCacheService GlobalFilterCache
        {
            get
            {
                return globalFilterCache;
            }
        }

        public IQuickFilterCacheService QuickFilterCache
        {
            get
            {
                return quickFilterCache;
            }
        }

        public bool StorageSupportsInMemoryCopy
        {
            get
            {
                // CacheServiceBase reads this to decide whether its storage keeps an in-memory
                // copy.
                return DbCacheStorage.StorageSupportsInMemoryCopy(this.context);
            }
        }

        /// <summary>
        /// CacheServiceBase and DataCacheService obtain their storages through this virtual method,
        /// so a subclass can substitute another storage.
        /// </summary>
        public virtual ICacheStorage NewCacheStorage(string cacheName, CacheStorageOptions options)
        {
            return DbCacheStorage.GetNewInstance(context, cacheName, options);
        }
        
        public void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Holds the most recent step error. Later errors overwrite earlier ones, so only the
            // last one is reported.
            ReportPlusError lastError = null;
            // Connections are closed and caches recreated before any clearing, so every clear
            // below acts on the new instances.
            NativeDbUtility.SCloseAllConnections();
            RecreateAllButFilterCaches();
            globalFilterCache = new GlobalFilterCacheService(context);

            // Final step. If any earlier step failed, that error is reported instead of success
            // and the tabular cache is kept. An error from this last clear goes directly to
            // errorHandler.
            var tdClear = new DataLayerSuccessBlock(() =>
            {
                tabularDataCache.ClearCache(new DataLayerSuccessBlock(() =>
                {
                    if (lastError != null)
                    {
                        errorHandler(lastError);
                        return;
                    }

                    // After a clean run, the tabular cache moves from the injected storage to an
                    // in-memory one whose entries are copied by CacheObjectCloner.
                    tabularDataCache = new TabularDataCacheService(new InMemoryCacheStorage(TabularDataCacheService.TabularDataCacheCategory,
                        new CacheObjectCloner()));
                    handler();
                }), errorHandler);
            });

            // Every error handler below records the error and then runs the next success step, so
            // one failure does not stop the chain.
            var tdErrorHandler = new DataLayerErrorBlock((error) =>
            {
                lastError = error;
                tdClear();
            });

            var dataClear = new DataLayerSuccessBlock(() =>
            {
                dataCache.ClearCache(tdClear, tdErrorHandler);
            });

            var dataErrorHandler = new DataLayerErrorBlock((error) =>
            {
                lastError = error;
                dataClear();
            });

            var datasetClear = new DataLayerSuccessBlock(() =>
            {
                // Dataset connections are closed before the dataset cache is cleared.
                context.Dataset.CloseAllDatasetConnections();

                datasetCache.ClearCache(dataClear, dataErrorHandler);
            });

            var datasetErrorHandler = new DataLayerErrorBlock((error) =>
            {
                lastError = error;
                datasetClear();
            });

            var downloadClear = new DataLayerSuccessBlock(() =>
            {
                downloadCache.ClearCache(datasetClear, datasetErrorHandler);
            });

            var downloadErrorHandler = new DataLayerErrorBlock((error) =>
            {
                lastError = error;
                downloadClear();
            });

            var tabularClear = new DataLayerSuccessBlock(() =>
            {
                tabularDataCache.ClearCache(downloadClear, downloadErrorHandler);
            });

            var tabularErrorHandler = new DataLayerErrorBlock((error) =>
            {
                lastError = error;
                tabularClear();
            });

            var handleLastError = new DataLayerSuccessBlock(() =>
            {
                context.FileSystem.ClearCacheCategory(EngineConstants.ExcelCacheCategory, tabularClear, tabularErrorHandler);
            });

            // If clearing the temp category fails, the chain jumps to the tabular step, so the
            // Excel category is not cleared.
            var handleLastErrorError = new DataLayerErrorBlock((error) =>
            {
                lastError = error;
                tabularClear();
            });

            // The chain starts here; read the blocks above in reverse to follow the order.
            context.FileSystem.ClearCacheCategory(EngineConstants.TempCacheCategory, handleLastError, handleLastErrorError);
        }
    }
}
