using System;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Engine.Db;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Implementation of <see cref="IQuickFilterCacheService"/> using an in-memory storage that only keeps the latest cached object for each quick filter.
    /// </summary>
	public class QuickFilterCacheService : IQuickFilterCacheService
	{
		private InMemoryCacheStorage memoryCache;

		/// <summary>
		/// Constructor. Instantiates the in-memory cache using a categeory called QuickFilter.
		/// </summary>
		public QuickFilterCacheService()
		{
			// All quick-filter entries share the "QuickFilter" category, so ClearCache removes
			// every one of them.
			memoryCache = new InMemoryCacheStorage("QuickFilter");
        }

        /// <inheritdoc />
        public void AddValues(string cacheKey, ValuesResult result, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) 
		{
            memoryCache.StoreObject(cacheKey, result, handler, errorHandler);            
        }

        /// <inheritdoc />
        public void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
            memoryCache.ClearCache(handler, errorHandler);
		}

        /// <inheritdoc />
        public void GetCachedValues(string cacheKey, DateTime? notOlderThan, DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
            // The cached object is cast without a check, so only ValuesResult objects may be
            // stored under these keys.
            memoryCache.GetCachedObject(cacheKey, notOlderThan, (o) => handler((ValuesResult)o), errorHandler);
        }
	}
}
