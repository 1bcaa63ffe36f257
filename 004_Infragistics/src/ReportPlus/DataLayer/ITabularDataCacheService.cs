using System;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Interface for Tabular Cache Service.
    /// </summary>
    public interface ITabularDataCacheService
    {
        /// <summary>
        /// Gets Tabular data from cache.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="notOlderThan">This value sets the expire time from which we the cache values are consider</param>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void GetCachedTabularData(string cacheKey, DateTime? notOlderThan, DataLayerCachedTabularDataSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Adds tabular Data in the cache.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="tabularData">The tabular data to store.</param>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void AddData(string cacheKey, IDataTable tabularData, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Clears the cache for current Workbook.
        /// </summary>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
