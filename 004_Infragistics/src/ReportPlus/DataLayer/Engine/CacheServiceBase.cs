/*
 * Base for caches whose entries live in a storage obtained from the context's cache, with payload
 * files kept under a directory chosen by the subclass. Each StoreData call first queues an
 * asynchronous maintenance pass. Then, under the database lock, it marks the key stale and stores
 * the new data, and it reports any storage error once the lock is released. Maintenance runs under
 * a separate eviction lock. It measures the directory and, while the size exceeds the limit, calls
 * the storage's EvictLRU with the minimum age, deleting each evicted entry's file and counting the
 * bytes freed. Subclasses supply the directory, size limit, minimum age, entry-to-path mapping and
 * a hook that runs before each deletion.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /**
     * Basic cache service with support for database cache storage, LRU eviction and caching timeout
     */
    public abstract class CacheServiceBase
    {
        protected readonly IDataLayerContext context;
        /// <summary>
        /// Serializes maintenance passes so only one measures and trims the directory at a time. It
        /// is separate from _dbLock, so sizing the directory does not block storage calls.
        /// </summary>
        readonly object _evictionLock = new object();
        /// <summary>
        /// Held around the storage calls made in this class: writes, each eviction round and
        /// closing connections.
        /// </summary>
        protected readonly object _dbLock = new object();
        protected readonly string _cacheCategory;
        protected readonly ILogger logger;
        /// <summary>
        /// Created lazily by GetDbStorage and reused afterward. It stays null until the first store
        /// or eviction round.
        /// </summary>
        private ICacheStorage storage;

        protected CacheServiceBase(IDataLayerContext context, string cacheCategory)
        {
            this.context = context;
            this._cacheCategory = cacheCategory;
            this.logger = LoggerFactory.Instance.GetLogger(cacheCategory + "CacheService");
        }

        /// <summary>
        /// Builds the storage on the first call with the subclass's directory, adding an in-memory
        /// copy when the context's cache reports support for it; later calls return the same
        /// instance. No lock is taken here, so the callers in this class call it while holding
        /// _dbLock.
        /// </summary>
        protected ICacheStorage GetDbStorage()
        {
            if (storage == null)
            {
                CacheStorageOptions options = new CacheStorageOptions();
                if (context.Cache.StorageSupportsInMemoryCopy)
                {
                    options.InMemoryCopy = true;
                }
                options.FileDir = FileDir;
                storage = context.Cache.NewCacheStorage(_cacheCategory, options);
            }
            return storage;
        }

        protected void StoreData(string cacheKey, string data, DataLayerSuccessBlock successHandler,
            DataLayerErrorBlock errorHandler)
        {
            // Maintenance runs on the task executor without being awaited, so it may finish before
            // or after this write.
            StartCacheMaintenance();
            ReportPlusError err = null;
            // ensure correct overwrite in case of cache timeout caching for files!
            NativeDataLayerUtility.Lock(_dbLock, new DataLayerLockBlock(() =>
            {
                // Both storage calls report into err, so the outcome can be checked between them
                // and reported after the lock is released.
                DataLayerErrorBlock handler = new DataLayerErrorBlock((error) => { err = error; });

                ICacheStorage storage = GetDbStorage();
                storage.SetStale(cacheKey, handler);
                if (err != null)
                {
                    // we must bail out, otherwise we might get confused when there
                    // is more than one entry with the same key.
                    return;
                }
                // The success block is empty, so success is judged only by no error having been
                // captured.
                storage.StoreData(cacheKey, data, new DataLayerSuccessBlock(() => { }), handler);
            }));
            logger.Debug("Stored data for {}", cacheKey);
            // Exactly one handler is called, and it runs outside _dbLock.
            if (err == null)
            {
                successHandler();
            }
            else
            {
                errorHandler(err);
            }
        }

        protected abstract string FileDir { get; }

        protected abstract long CacheSizeLimit { get; }

        protected abstract long CacheMinAge { get; }

        protected abstract void WillRemoveFile(string path);

        /// <summary>
        /// Hands CacheMaintenance to the context's task executor and returns without waiting.
        /// </summary>
        private void StartCacheMaintenance()
        {
            context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(() => { CacheMaintenance(); }),
                null);
        }

        private void CacheMaintenance()
        {
            NativeDataLayerUtility.Lock(_evictionLock, new DataLayerLockBlock(() =>
            {
                long start = NativeDateUtility.GetCurrentTime();

                long beforeTime = NativeDateUtility.GetCurrentTime();
                // The whole directory is measured, so any file in it counts toward the limit.
                long currentSize = NativeFileUtility.GetDirectorySize(FileDir);
                long timeTaken = NativeDateUtility.GetElapsedMilliseconds(beforeTime);
                logger.Debug("Cache size is {}. Took {}. ", currentSize, timeTaken);

                // delta is the remaining headroom. For example, a 100 MB limit with 120 MB on disk
                // gives -20 MB, so eviction starts; deleting a 15 MB file brings delta to -5 MB,
                // so the loop continues.
                long delta = CacheSizeLimit - currentSize;
                if (delta >= 0) return;

                // We need to remove stuff
                long deletedTotal = 0;
                bool didRemove = false;

                do
                {
                    // _dbLock is taken once per eviction round, so writers can get in between
                    // rounds.
                    NativeDataLayerUtility.Lock(_dbLock, new DataLayerLockBlock(() =>
                    {
                        // The callback returns whether an entry's file is gone. EvictLRU's result
                        // decides whether another round runs.
                        didRemove = GetDbStorage().EvictLRU(CacheMinAge,
                            new DataLayerObjectContinueBlock((entry) =>
                            {
                                String fName = FilePathFromCacheEntry(entry);
                                if (!NativeFileUtility.FileExists(fName))
                                {
                                    return true; // claim to have removed
                                }
                                long size = NativeFileUtility.GetFileSize(fName);
                                // The subclass hook runs before the delete, even if the delete
                                // then fails.
                                WillRemoveFile(fName);
                                if (NativeFileUtility.DeleteFile(fName))
                                {
                                    deletedTotal += size;
                                    // Only successful deletes reduce the shortfall and add to the
                                    // total.
                                    delta += size;
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }));
                    }));
                } while (didRemove && delta < 0);

                // Reached when the last eviction round returned false, which ends the loop
                // regardless of the remaining excess.
                if (!didRemove)
                {
                    logger.Info(
                        "Could not remove any more files to remove and make necessary room. There may be errors (check previous log entries)");
                }

                logger.Info("Cleaned up {} bytes for cache in {} millis", deletedTotal,
                    NativeDateUtility.GetElapsedMilliseconds(start));
            }));
        }

        protected abstract String FilePathFromCacheEntry(Object entry);

        /// <summary>
        /// Takes _dbLock so connections are not closed during a write or an eviction round. Does
        /// nothing if the storage was never created.
        /// </summary>
        public void CloseAllConnections()
        {
            NativeDataLayerUtility.Lock(_dbLock, new DataLayerLockBlock(() =>
            {
                if (storage != null)
                {
                    storage.CloseAllConnections();
                }
            }));
        }
    }
}
