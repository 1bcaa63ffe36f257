/*
 * Stores data tables in an injected object cache and reads them back, under the caller's cache
 * key. Reads cast the cached object to IDataTable before calling the handler, while writes and
 * clears pass straight through to the storage.
 */
using System;

using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Implementation of <see cref="ITabularDataCacheService"/> using an object cache storage.
    /// </summary>
    public class TabularDataCacheService : ITabularDataCacheService
    {
        /// <summary>
        /// Public name of the tabular data cache category.
        /// </summary>
        public static readonly String TabularDataCacheCategory = "tabulardata";

        private readonly IObjectCacheStorage objectStorage;

        /// <summary>
        /// Instantiates a TabularDataCacheService that uses the given cache storage.
        /// </summary>
        /// <param name="objectCacheStorage">The cache storage.</param>
        public TabularDataCacheService(IObjectCacheStorage objectCacheStorage)
        {
            this.objectStorage = objectCacheStorage;
        }


        /// <inheritdoc/>
        public void GetCachedTabularData(string cacheKey, DateTime? notOlderThan, DataLayerCachedTabularDataSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // notOlderThan is handed to the storage unchanged; a stored object that is not an
            // IDataTable makes the cast below throw InvalidCastException inside the callback.
            objectStorage.GetCachedObject(cacheKey, notOlderThan, (cachedObject) =>
            {
                IDataTable cachedTable = (IDataTable)cachedObject;
                handler(cachedTable);
            }, errorHandler);
        }

        ///<inheritdoc/>
        public void AddData(string cacheKey, IDataTable tabularData, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The handler is wrapped so that it runs once the storage reports success.
            objectStorage.StoreObject(cacheKey, tabularData, () =>
            {
                handler();
            }, errorHandler);
        }

        /// <inheritdoc/>
        public void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            objectStorage.ClearCache(handler, errorHandler);
        }
    }
}
