using System;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Interface for the Global Filter Cache Service used to save values as JSON in cache
    /// </summary>
    public interface IGlobalFilterCacheService {
        /// <summary>
        /// Gets the cached value as Global Filter Values Result by cacheKey
        /// </summary>
        /// <param name="cacheKey">The cache key to search</param>
        /// <param name="notOlderThan">This value sets the expire time from which we the cache values are consider</param>
        /// <param name="handler">Success block</param>
        /// <param name="errorHandler">Error block</param>
        void GetCachedValues(string cacheKey, DateTime? notOlderThan, DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Adds a value as Global Filter Values Result in the cache
        /// </summary>
        /// <param name="cacheKey">The cache key to store the value</param>
        /// <param name="result">The value</param>
        /// <param name="handler">The success block</param>
        /// <param name="errorHandler">The error block</param>
        void AddValues(string cacheKey, GlobalFilterValuesResult result, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Clears the cache
        /// </summary>
        /// <param name="handler">The success block</param>
        /// <param name="errorHandler">The error block</param>
        void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
