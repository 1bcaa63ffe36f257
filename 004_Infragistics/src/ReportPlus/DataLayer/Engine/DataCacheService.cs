/*
 * Caches string data by key in a storage created on first use from the context's cache with
 * default options, and forwards lookups, writes and clearing to that storage.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Engine.Util;


namespace Infragistics.ReportPlus.DataLayer.Engine
{
   
    public class DataCacheService : IDataCacheService
    {
        ICacheStorage storage;
        IDataLayerContext context;

        public DataCacheService(IDataLayerContext ctx)
        {
            this.context = ctx;
        }

        /// <summary>
        /// Creates the storage under a lock on this instance so concurrent first calls end up
        /// sharing one storage; the return happens after the lock is released.
        /// </summary>
        ICacheStorage GetStorage()
        {
            NativeDataLayerUtility.Lock(this, new DataLayerLockBlock(() =>
            {
                if (storage == null)
                {
                    storage = context.Cache.NewCacheStorage(EngineConstants.DataCacheCategory, new CacheStorageOptions());
                }
            }));
            return storage;
        }


        public void GetCachedData(String cacheKey, DateTime? notOlderThan, DataLayerCachedDataSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            GetStorage().GetCachedData(cacheKey, notOlderThan, new DataLayerGetCachedDataSuccessBlock((data) => { handler(data); }), errorHandler);
        }
        
        public void AddData(string cacheKey, String data, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            GetStorage().StoreData(cacheKey, data, handler, errorHandler);
        }

        /// <summary>
        /// Clearing creates the storage first if it does not exist yet.
        /// </summary>
        public void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            this.GetStorage().ClearCache(handler, errorHandler);
        }
    }
}
