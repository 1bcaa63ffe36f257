/*
 * Groups the cache services for downloads, datasets, JSON data, tabular data, global filters and
 * quick filters behind one object. It also exposes Start, a cache-wide ClearCache, and a factory
 * for named ICacheStorage instances built from options.
 */
namespace Infragistics.ReportPlus.DataLayer {
    public interface ICachingService {
        IDownloadCacheService DownloadCache { get; }
        IDatasetCacheService DatasetCache { get; }
        IDataCacheService DataCache { get; }
        ITabularDataCacheService TabularDataCache { get; }
        IGlobalFilterCacheService GlobalFilterCache { get; }
        IQuickFilterCacheService QuickFilterCache { get; }
        bool StorageSupportsInMemoryCopy { get; }
        ICacheStorage NewCacheStorage(string cacheName, CacheStorageOptions options);
        bool Start();
        void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
