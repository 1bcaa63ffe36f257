using System;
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
    public abstract class MetadataProviderBaseDSRequest
    {
        public BaseDataSource DataSource { get; set; }
        public MetadataProviderRequestContext Context { get; set; }
        public RequestCacheSettings CacheSettings { get; set; }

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
            CacheSettings = RequestCacheSettings.CreateNotOlderThanSettings(NativeDataLayerUtility.GetDateTimeWithMinutesFromNow(forceRefresh ? 0 : -1 * 60));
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

        public MetadataProviderChildrenRequest(BaseDataSource ds, MetadataItem parentItem)
            : this(ds, parentItem, false)
        {
        }

        public MetadataProviderChildrenRequest(BaseDataSource ds, MetadataItem parentItem, bool forceRefresh)
            : base(ds, forceRefresh)
        {
            ParentItem = parentItem;
        }
    }

    public class MetadataProviderParametersRequest : MetadataProviderBaseDSRequest
    {
        public BaseDataSourceItem DataSourceItem { get; set; }

        public MetadataProviderParametersRequest(BaseDataSource ds, BaseDataSourceItem dsItem)
            : base(ds)
        {
            DataSourceItem = dsItem;
        }
    }

    public class MetadataProviderParameterValuesRequest : MetadataProviderBaseDSRequest
    {
        public BaseDataSourceItem DataSourceItem { get; set; }

        public MetadataProviderParameterValuesRequest(BaseDataSource ds, BaseDataSourceItem dsItem)
            : base(ds)
        {
            DataSourceItem = dsItem;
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
    }

    /// <summary>
    /// Asks a content provider for the metadata item of a resource (file) item.
    /// </summary>
    public class MetadataProviderResourceRequest
    {
        public ResourceItemMetadata ResourceItemMetadata { get; set; }
        public BaseDataSource DataSource { get; set; }

        public MetadataProviderResourceRequest(ResourceItemMetadata resourceItemMetadata)
        {
            ResourceItemMetadata = resourceItemMetadata;
        }
    }
}
