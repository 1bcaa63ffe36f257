/*
 * Contract for a keyed string cache. Entries are read by key, optionally limited by a creation
 * time, and written by key. The store can be cleared, marked stale, and evicted by least recent
 * use. Results come back through success and error blocks.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer {
    public interface ICacheStorage {
        void GetCachedData(string cacheKey, DateTime? createdAfter, DataLayerGetCachedDataSuccessBlock handler, DataLayerErrorBlock errorHandler);
        void GetLastUpdateCachedData(string cacheKey, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
        void StoreData(string cacheKey, string data, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        void CloseAllConnections();
        /// <summary>
        /// Unlike the other members, this one reports through its bool return and a continue block,
        /// not through a success and error pair.
        /// </summary>
        bool EvictLRU(long cacheMinAge, DataLayerObjectContinueBlock p);
        void SetStale(string cacheKey, DataLayerErrorBlock errorBlock);

    }
}
