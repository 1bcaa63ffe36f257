/*
 * Base class for data-layer requests. It holds the cache settings, which are either passed in
 * directly or derived from a JSON dictionary, and leaves data source lookup, request context and
 * serialization to subclasses.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public abstract class BaseDataLayerRequest : IDataLayerDataSourceRequest, IJSONSerializable
    {
        public RequestCacheSettings CacheSettings { get; set; }

        protected BaseDataLayerRequest(RequestCacheSettings cacheConfig)
        {
            CacheSettings = cacheConfig;
        }

        protected BaseDataLayerRequest(Dictionary<string, object> json)
        {
            bool forceRefresh = JsonUtility.LoadBool(json, "forceRefresh");
            // The offset passed to the date helper is 0 minutes when forceRefresh is true and -60
            // otherwise, so the not-older-than bound sits at one of those two offsets from now.
            CacheSettings = RequestCacheSettings.CreateNotOlderThanSettings(NativeDataLayerUtility.GetDateTimeWithMinutesFromNow(forceRefresh ? 0 : -1 * 60));
        }

        public abstract DashboardModel.BaseDataSource GetResourceOrMainDataSource();

        public abstract BaseRequestContext GetBaseRequestContext();

        public abstract Dictionary<string, object> ToJson();
    }
}
