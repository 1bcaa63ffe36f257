/*
 * Stores and retrieves global filter value lists in an in-memory cache named GlobalFilter, which
 * each service instance creates for itself. Each operation forwards to that cache and reports
 * through the success and error callbacks passed in. Lookups pass notOlderThan through unchanged
 * and cast the stored object back to GlobalFilterValuesResult before calling the handler.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class GlobalFilterCacheService : IGlobalFilterCacheService
    {
        private InMemoryCacheStorage memoryCache;
        private IDataLayerContext context;

        public GlobalFilterCacheService(IDataLayerContext dlContext)
        {
            this.context = dlContext;
            this.memoryCache = new InMemoryCacheStorage("GlobalFilter");
        }

        public void AddValues(string cacheKey, GlobalFilterValuesResult result, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            memoryCache.StoreObject(cacheKey, result, handler, errorHandler);
        }

        public void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            memoryCache.ClearCache(handler, errorHandler);
        }

        public void GetCachedValues(string cacheKey, DateTime? notOlderThan, DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            memoryCache.GetCachedObject(cacheKey, notOlderThan, (object o) => 
            {
                handler((GlobalFilterValuesResult)o);
            }, errorHandler);
        }
    }
}
