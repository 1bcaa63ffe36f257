/*
 * Defines the requests used to browse a data source's metadata: its root, the children of an item,
 * an item's parameters and their values, extra metadata for a parameter, and the metadata of a
 * resource item. All but the resource request share one base class. That base holds the data
 * source, a fresh request context, and cache settings derived from a forceRefresh flag. Each
 * subclass adds its own inputs and appends them to the base JSON.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    /// <summary>
    /// Request context of the metadata browsing calls; the backend sets the user context.
    /// </summary>
    public class MetadataProviderRequestContext : BaseRequestContext
    {
    }

    /// <summary>
    /// Base of the metadata browsing requests made against one data source. The backend may
    /// replace DataSource (sent by id only) with the full data source before the provider runs.
    /// </summary>
    public abstract class MetadataProviderBaseDSRequest : IDataLayerDataSourceRequest
    {
        public BaseDataSource DataSource { get; set; }
        public MetadataProviderRequestContext Context { get; set; }
        public RequestCacheSettings CacheSettings { get; set; }

        /// <summary>
        /// Uses the default cache window, the same as passing forceRefresh false.
        /// </summary>
        protected MetadataProviderBaseDSRequest(BaseDataSource ds)
            : this(ds, false)
        {
        }

        /// <summary>
        /// forceRefresh asks for data not older than now; otherwise data up to 60 minutes old is
        /// accepted, as for the other data layer requests.
        /// </summary>
        protected MetadataProviderBaseDSRequest(BaseDataSource ds, bool forceRefresh)
        {
            DataSource = ds;
            Context = new MetadataProviderRequestContext();
            // The offset is 0 or -60 minutes. Called at 10:00, forceRefresh true asks for data not
            // older than 10:00, and false asks for data not older than 09:00.
            CacheSettings = RequestCacheSettings.CreateNotOlderThanSettings(NativeDataLayerUtility.GetDateTimeWithMinutesFromNow(forceRefresh ? 0 : -1 * 60));
        }

        /// <summary>
        /// Both accessors return the stored fields, as the data source interface requires, so a
        /// DataSource swapped in by the backend is what later callers see.
        /// </summary>
        public BaseDataSource GetResourceOrMainDataSource()
        {
            return DataSource;
        }

        public BaseRequestContext GetBaseRequestContext()
        {
            return Context;
        }

        /// <summary>
        /// Only DataSource goes into the JSON; Context and CacheSettings are not serialized, and
        /// subclasses append their own inputs to this dictionary.
        /// </summary>
        public virtual Dictionary<string, object> ToJson()
        {
            var json = new Dictionary<string, object>();
            JsonUtility.SaveJsonObject(json, "DataSource", DataSource);
            return json;
        }
    }

    public class MetadataProviderRootRequest : MetadataProviderBaseDSRequest
    {
        public MetadataProviderRootRequest(BaseDataSource ds)
            : base(ds)
        {
        }
    }

    public class MetadataProviderChildrenRequest : MetadataProviderBaseDSRequest
    {
        public MetadataItem ParentItem { get; set; }

        /// <summary>
        /// Defaults forceRefresh to false; use the three-argument overload to ask for children not
        /// older than now.
        /// </summary>
        public MetadataProviderChildrenRequest(BaseDataSource ds, MetadataItem parentItem)
            : this(ds, parentItem, false)
        {
        }

        public MetadataProviderChildrenRequest(BaseDataSource ds, MetadataItem parentItem, bool forceRefresh)
            : base(ds, forceRefresh)
        {
            ParentItem = parentItem;
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveJsonObject(json, "ParentItem", ParentItem);
            return json;
        }
    }

    public class MetadataProviderParametersRequest : MetadataProviderBaseDSRequest
    {
        public BaseDataSourceItem DataSourceItem { get; set; }

        /// <summary>
        /// Has no forceRefresh option, so parameter lookups always accept data up to 60 minutes
        /// old.
        /// </summary>
        public MetadataProviderParametersRequest(BaseDataSource ds, BaseDataSourceItem dsItem)
            : base(ds)
        {
            DataSourceItem = dsItem;
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveJsonObject(json, "DataSourceItem", DataSourceItem);
            return json;
        }
    }

    /// <summary>
    /// Same inputs and JSON as MetadataProviderParametersRequest; only the type tells the two
    /// requests apart.
    /// </summary>
    public class MetadataProviderParameterValuesRequest : MetadataProviderBaseDSRequest
    {
        public BaseDataSourceItem DataSourceItem { get; set; }

        public MetadataProviderParameterValuesRequest(BaseDataSource ds, BaseDataSourceItem dsItem)
            : base(ds)
        {
            DataSourceItem = dsItem;
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveJsonObject(json, "DataSourceItem", DataSourceItem);
            return json;
        }
    }

    public class MetadataProviderAdditionalMetadataRequest : MetadataProviderBaseDSRequest
    {
        public AuthenticationInfo AuthenticationInfo { get; set; }
        public string ParameterName { get; set; }

        public MetadataProviderAdditionalMetadataRequest(BaseDataSource ds, AuthenticationInfo authenticationInfo, string parameterName)
            : base(ds)
        {
            AuthenticationInfo = authenticationInfo;
            ParameterName = parameterName;
        }

        /// <summary>
        /// Only ParameterName is appended; AuthenticationInfo is kept on the object but left out of
        /// the JSON.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveObject(json, "ParameterName", ParameterName);
            return json;
        }
    }

    /// <summary>
    /// Asks a content provider for the metadata item of a resource (file) item.
    /// </summary>
    public class MetadataProviderResourceRequest
    {
        public ResourceItemMetadata ResourceItemMetadata { get; set; }
        public BaseDataSource DataSource { get; set; }

        /// <summary>
        /// Not derived from the base request, so it has no context or cache settings, and
        /// DataSource stays null until a caller sets it.
        /// </summary>
        public MetadataProviderResourceRequest(ResourceItemMetadata resourceItemMetadata)
        {
            ResourceItemMetadata = resourceItemMetadata;
        }
    }
}
