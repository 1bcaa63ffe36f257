/*
 * Resolves cached objects read-through. A lookup is tried first; on a miss, a refresh runs as a
 * task-executor operation keyed by the cache key. Inside that operation the cache is checked
 * again, then the refresh block computes the value, which is stored before it is reported. Cache
 * settings can turn every lookup into a miss. EnsureMigration issues one throwaway lookup with key
 * "test" against each of six caches of a caching service and only logs errors.
 */
using System;
using System.Runtime.Caching;
using Infragistics.ReportPlus.DataLayer.Engine.Db;

using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
	public class CacheUtility
	{
		/// <summary>
		/// A non-null cached value goes straight to successBlock. Otherwise the executor
		/// operation's outcome reaches successBlock or errorHandler. The completion block carries
		/// (true, value) or (false, error).
		/// </summary>
		public void GetCachedObject(IObjectCacheStorage cache, ITaskExecutionService taskExecutor, RequestCacheSettings cacheSettings, String key, TEUniqueOperationBlock refreshOperationBlock, ObjectBlock successBlock, DataLayerErrorBlock errorHandler)
		{
			GetCachedObject(cache, key, cacheSettings, new DataLayerGetCachedObjectSuccessBlock( (object o1) => {
                if (NativeDataLayerUtility.IsNotNull(o1))
                {
                    successBlock(o1);
                    return;
                }
                // Runs on a miss. The operation is identified by the key, and its completion feeds
                // the success and object-error blocks passed after it.
                taskExecutor.Execute(key, new TEUniqueOperationBlock( (TEUniqueOperationCompletionBlock block) => {
                    // Reads the cache again inside the operation, so a value stored after the
                    // first miss is used without refreshing.
                    GetCachedObject(cache, key, cacheSettings, new DataLayerGetCachedObjectSuccessBlock((object o2) => {
                        if (NativeDataLayerUtility.IsNotNull(o2))
                        {
                            block(true, o2);
                            return;
                        }

                        refreshOperationBlock(new TEUniqueOperationCompletionBlock((bool success, object resultOrError) =>
                        {
                            if (success)
                            {
                                // A refreshed value is reported only after it is stored. If the
                                // store fails, the result becomes an error even though the refresh
                                // succeeded.
                                cache.StoreObject(key, resultOrError, new DataLayerSuccessBlock( () => {
                                    block(success, resultOrError);
                                    return; }), new DataLayerErrorBlock( (ReportPlusError storeError) => {
                                        block(false, storeError);
                                        return;
                                    }));
                                return;
                            }
                            // A failed refresh skips the store and passes its error straight
                            // through.
                            block(success, resultOrError);
                            return;
                        }));
                        return;
                    }), new DataLayerErrorBlock( (ReportPlusError lookupError) => {
                        block(false, lookupError);
                        return;
                    }));
                    return;
                }), successBlock, new ObjectBlock( (object e) => {
                    // The executor's failure value arrives as an object and is cast back to
                    // ReportPlusError.
                    errorHandler((ReportPlusError)e);
                    return; }));
                return;
            }), errorHandler);
		}

		/// <summary>
		/// With SkipCache set, every lookup reports a miss with null, so the refresh always runs.
		/// Otherwise NotOlderThan is passed to the storage as the freshness bound.
		/// </summary>
		private void GetCachedObject(IObjectCacheStorage cache, string key, RequestCacheSettings cacheSettings, DataLayerGetCachedObjectSuccessBlock successBlock, DataLayerErrorBlock errorBlock)
		{
			if (cacheSettings.SkipCache)
			{
				successBlock(null);
				return;
			}
			cache.GetCachedObject(key, cacheSettings.NotOlderThan, successBlock, errorBlock);
		}

        /// <summary>
        /// The success blocks are empty, so results are discarded; errors from any cache are only
        /// logged.
        /// </summary>
        public static void EnsureMigration(ICachingService cachingService)
        {
            DataLayerErrorBlock errorHandler = new DataLayerErrorBlock((error) =>
            {
                LoggerFactory.Instance.GetLogger("CacheUtility")
                    .Error("Error while ensuring migration: {}", error);
            });
            cachingService.DownloadCache.GetCachedResource("test", null, new DataLayerResourceSuccessBlock((item, target) => { }), errorHandler);
            cachingService.DatasetCache.GetCachedDataset("test", null, new RequestExecutionInformation(), new DataLayerCachedTransformDatasetSuccessBlock((item) => { }), errorHandler);
            cachingService.DataCache.GetCachedData("test", null, new DataLayerCachedDataSuccessBlock((item) => { }), errorHandler);
            cachingService.TabularDataCache.GetCachedTabularData("test", null, new DataLayerCachedTabularDataSuccessBlock((item) => { }), errorHandler);
            cachingService.GlobalFilterCache.GetCachedValues("test", null, new DataLayerGlobalFilterSuccessBlock((item) => { }), errorHandler);
            cachingService.QuickFilterCache.GetCachedValues("test", null, new DataLayerQuickFilterSuccessBlock((item) => { }), errorHandler);
        }

		public static CacheUtility Instance
		{
			get
			{
				return _instance;
			}
		}

		/// <summary>
		/// Created eagerly at class initialization. The class keeps no per-call state, so callers
		/// share this one instance.
		/// </summary>
		private static readonly CacheUtility _instance = new CacheUtility();
	}
}
