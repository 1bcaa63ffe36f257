using System;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Interface for the Download Cache Service.
    /// </summary>
    public interface IDownloadCacheService
    {
        /// <summary>
        /// Gets a downloaded resource from cache.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="notOlderThan">The lower value of cache down to be valid.</param>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void GetCachedResource(string cacheKey, DateTime? notOlderThan, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Adds a resource in cache.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="resourceInfo">Object that contains all information about the downloaded resource.</param>
        /// <param name="streamableResource">Streamable resource that its header's information to be stored in cache</param>
        /// <param name="executionInformation"> Object that saves information about timestamps of every task and wait time of events of a single unit of work.</param>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void AddResource(string cacheKey, ResourceInfo resourceInfo, NativeStreamableResource streamableResource, RequestExecutionInformation executionInformation, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Clears cache for current workbook.
        /// </summary>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Gets the cache date for a downloaded file.
        /// </summary>
        /// <param name="cacheKey">The cache key.</param>
        /// <param name="handler">The success code block.</param>
        /// <param name="errorHandler">The error code block.</param>
        void GetCachedResourceDate(string cacheKey, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
