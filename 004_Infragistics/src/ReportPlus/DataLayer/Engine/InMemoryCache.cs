/*
 * Keeps data-layer objects in a System.Runtime.Caching MemoryCache, wrapped in entries that record
 * when each was stored, so a reader can reject entries older than a given time. Reads, writes and
 * clears run under a lock on the storage object. When a cloner is supplied, objects pass through
 * it both on store and on read. Clearing swaps in a new MemoryCache with the same name and
 * disposes the old one. Results go to the success callbacks; the error handlers are accepted but
 * not called here.
 */
using System;
using System.Runtime.Caching;
using System.Collections.Specialized;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Db;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    internal class InMemoryCacheEntry
    {
        internal object Data { get; private set; }
        internal DateTime Created { get; private set; }
        public InMemoryCacheEntry(object data)
        {
            Data = data;
            // Local time from DateTime.Now; this is the value compared against createdAfter.
            Created = DateTime.Now;
        }
    }

    public class InMemoryCacheStorage : IObjectCacheStorage
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("InMemoryCache");

        private readonly string name;
        private readonly int cacheMemoryLimitMb;
        private readonly int pollingInterval;
        private readonly ICacheObjectCloner cloner;
        /// <summary>
        /// Used when the settings give no sliding expiration or give zero: one hour.
        /// </summary>
        private static readonly int DEFAULT_SLIDING_EXPIRATION = 3600; // seconds

        private readonly TimeSpan defaultSlidingExpirationTimeSpan;

        private MemoryCache cache;

        public InMemoryCacheStorage(string name) : this(name, null, null)
        {
        }

        public InMemoryCacheStorage(string name, ICacheObjectCloner cloner) : this(name, null, cloner)
        {
        }

        public InMemoryCacheStorage(string name, InMemoryCacheSettings cacheSettings) : this(name, cacheSettings, null)
        {
        }

        public InMemoryCacheStorage(string name, InMemoryCacheSettings cacheSettings, ICacheObjectCloner cloner)
        {
            this.name = name;
            this.cloner = cloner;
            // Missing settings or zero values mean no memory limit and the default polling
            // interval; a DefaultSlidingExpiration of 0 becomes 3600 seconds.
            this.cacheMemoryLimitMb = cacheSettings?.SizeLimitMb ?? 0;
            this.pollingInterval = cacheSettings?.PollingInterval ?? 0;
            this.cache = CreateMemoryCache(name, cacheMemoryLimitMb, pollingInterval);
            int seconds = cacheSettings?.DefaultSlidingExpiration ?? 0;
            if (seconds == 0)
            {
                seconds = DEFAULT_SLIDING_EXPIRATION;
            }
            this.defaultSlidingExpirationTimeSpan = TimeSpan.FromSeconds(seconds);
        }

        public void GetCachedObject(string cacheKey, DateTime? createdAfter, DataLayerGetCachedObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            object result = null;
            lock (this)
            {
                var cachedEntry = (InMemoryCacheEntry) cache.Get(cacheKey);
                if (cachedEntry != null)
                {
                    // The entry counts only when CompareCacheDates puts it at or after
                    // createdAfter; an older entry leaves result null, just like a miss.
                    if (createdAfter == null || DataLayerUtility.CompareCacheDates(cachedEntry.Created, createdAfter.Value) >= 0)
                    {
                        result = this.cloner != null ? this.cloner.Clone(cachedEntry.Data) : cachedEntry.Data;
                    }
                }
            }
            // The handler runs outside the lock and receives null for a missing or stale entry.
            handler(result);
        }

        public void StoreObject(string cacheKey, object data, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            lock (this)
            {
                object toStore = this.cloner != null ? this.cloner.Clone(data) : data;
                // Set replaces any entry with the same key, and each read within the window pushes
                // its expiry back by the sliding interval.
                cache.Set(cacheKey, new InMemoryCacheEntry(toStore), new CacheItemPolicy { SlidingExpiration = defaultSlidingExpirationTimeSpan });
            }
            logger.Debug("Cache '{}' size is now {}", name, cache.GetCount());
            handler();
        }

        public void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            lock (this)
            {
                logger.Info("Recreating cache {}", name);
                MemoryCache old = cache;
                // The replacement is created before the old cache is disposed, all inside the
                // lock, so no locked read or write can reach the disposed instance.
                this.cache = CreateMemoryCache(old.Name, cacheMemoryLimitMb, pollingInterval);
                old.Dispose();
            }
            handler();
        }

        private static MemoryCache CreateMemoryCache(string name, int cacheMemoryLimitMb, int pollingInterval)
        {
            var config = new NameValueCollection();
            // A zero limit leaves the key out, so MemoryCache applies its own default.
            if (cacheMemoryLimitMb != 0)
            {
                // Note this limit is only supported on Full .NET, not on .NET Core
                config["cacheMemoryLimitMegabytes"] = cacheMemoryLimitMb.ToString();
            }
            if (pollingInterval != 0) 
            {
                // The interval is given in seconds and passed as TimeSpan text, so 30 becomes
                // "00:00:30".
                config.Add("pollingInterval", TimeSpan.FromSeconds(pollingInterval).ToString());
            }
            logger.Info("Creating memory cache '{}'. Do not create many of these!", name);
            return new MemoryCache(name, config);
        }
    }
}
