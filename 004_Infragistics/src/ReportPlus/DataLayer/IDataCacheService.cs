using System;
using Newtonsoft.Json;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Interface for the Data Cache Service to store data values as JSON
    /// </summary>
    public interface IDataCacheService
    {
        /// <summary>
        /// Gets a data value from cache
        /// </summary>
        /// <param name="cacheKey">The value to search in the cache</param>
        /// <param name="notOlderThan">This value sets the expire time from which we the cache values are consider</param>
        /// <param name="handler">The implementation of this parameter must use the cached data as JSON</param>
        /// <param name="errorHandler">The error block</param>
        void GetCachedData(string cacheKey, DateTime? notOlderThan, DataLayerCachedDataSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Adds data value as JSON in the cache
        /// </summary>
        /// <param name="cacheKey">The value that represents the key for the cached value</param>
        /// <param name="data">The data formatted as JSON</param>
        /// <param name="handler">The success block</param>
        /// <param name="errorHandler">The error block</param>
        void AddData(string cacheKey, string data, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Clears the cache
        /// </summary>
        /// <param name="handler">The success block</param>
        /// <param name="errorHandler">The error block</param>
        void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
