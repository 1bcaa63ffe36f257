using System;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Interface for Dataset Cache Service.
    /// </summary>
    public interface IDatasetCacheService {
        /// <summary>
        /// This function will initialize the cache to load existent datasets saved in previous sessions.
        /// </summary>
        void initialize();
        /// <summary>
        /// Gets the cached dataset from memory or file.
        /// </summary>
        /// <param name="cacheKey">The unique key for the dataset.</param>
        /// <param name="notOlderThan">This value sets the expire time from which we the cache values are consider</param>
        /// <param name="executionInformation"> Object that saves information about timestamps of every task and wait time of events of a single unit of work.</param>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void GetCachedDataset(string cacheKey, DateTime? notOlderThan, RequestExecutionInformation executionInformation, DataLayerCachedTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Adds the dataset in the cache.
        /// </summary>
        /// <param name="cacheKey">The unique key for the dataset.</param>
        /// <param name="dataset">The IDataset.</param>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void AddDataset(string cacheKey, IDataset dataset, DataLayerCachedTransformDatasetSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Clears the cache for current Workbook.
        /// </summary>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Clears the cache from memory.
        /// </summary>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void ClearMemoryCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Sever connections to all the saved data sets on disk.
        /// </summary>
        void CloseAllConnections();
    }
}
