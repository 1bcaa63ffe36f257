using System;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Interface for the Quick Filter Cache Service used to save values as JSON in cache
    /// </summary>
    public interface IQuickFilterCacheService {
        /// <summary>
        /// Gets the cached value as Quick Filter Values Result by cacheKey
        /// </summary>
        /// <param name="cacheKey">The cache key to search</param>
        /// <param name="notOlderThan">This value sets the expire time from which we the cache values are consider</param>
        /// <param name="handler">Success block</param>
        /// <param name="errorHandler">Error block</param>
        void GetCachedValues(string cacheKey, DateTime? notOlderThan, DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Adds a value as Quick Filter Values Result in the cache
        /// </summary>
        /// <param name="cacheKey">The cache key to store the value</param>
        /// <param name="result">The value</param>
        /// <param name="handler">The success block</param>
        /// <param name="errorHandler">The error block</param>
        void AddValues(string cacheKey, ValuesResult result, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Clears the cache
        /// </summary>
        /// <param name="handler">The success block</param>
        /// <param name="errorHandler">The error block</param>
        void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
