/*
 * Asynchronous cache of objects kept under a string key; every operation reports completion
 * through its success handler or error handler instead of a return value.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine
{
    using Db;
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using System;

    /// <summary>
    /// 
    /// </summary>
    public interface IObjectCacheStorage
    {
        void GetCachedObject(String cacheKey, DateTime? createdAfter, DataLayerGetCachedObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

        void StoreObject(String cacheKey, Object data, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
