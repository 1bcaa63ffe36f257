/*
 * Serves asset resource requests. It finds the data source that the request's resource item points
 * to, then hands a rebuilt request to the ResourceManager created in the constructor. Any failure
 * in that lookup goes to the error callback, and a new empty TaskHandle is returned. The
 * connection, cache and verification members do no real work here: each either reports success at
 * once, does nothing, or reports an error.
 */
using Newtonsoft.Json;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers.Asset
{
    public class AssetProvider : IResourceProvider, IProviderBase
    {
        private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("AssetProvider");
        private ResourceManager _resourceManager;

        public virtual string ProviderKey { get { return ProviderKeys.AssetProviderKey; } }

        public AssetProvider()
        {
            _resourceManager = new ResourceManager();
        }

        public virtual IMetadataProvider GetMetadataProvider()
        {
            return new AssetMetadataProvider();
        }

        public TaskHandle LoadResource(IDataLayerContext context, ProviderResourceRequest request, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            NativeDataLayerUtility.Assert(request != null, "Null request");
            NativeDataLayerUtility.Assert(request.DataSourceItem != null, "No data source item specified");

            // Only requests whose data source item carries a resource item can be served; the else
            // branch reports all other requests as errors.
            var resourceItem = request.DataSourceItem.ResourceItem;
            if (resourceItem != null)
            {
                //  Find the associated data source
                var dataSource = DashboardModelUtils.GetDataSource(resourceItem, request.RequestContext);
                // When the lookup finds no data source, the error message includes the item's
                // DataSourceId. The caller still gets a TaskHandle, but nothing runs under it.
                if (dataSource == null)
                {
                    errorHandler(new ReportPlusError("DataSource not found: " + resourceItem.DataSourceId));
                    return new TaskHandle();
                }

                // The forwarded request swaps in the resolved data source and the resource item.
                // It keeps the original request context, widget id and cache settings, so
                // ResourceManager loads the asset itself rather than the wrapping item.
                var forwardRequest = new ProviderResourceRequest(request.RequestContext, request.WidgetId, dataSource, resourceItem, request.CacheSettings);
                return _resourceManager.LoadResource(context, forwardRequest, handler, errorHandler);
            }
            else
            {
                errorHandler(new ReportPlusError("Asset provider requires a resource item"));
                return new TaskHandle();
            }
        }

        public TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Success is reported synchronously without contacting anything, so every connection
            // check passes.
            handler();
            return new TaskHandle();
        }

        public virtual void ClearCache()
        {
        }

        public virtual void ClearDataSourceCache(BaseDataSource ds)
        {
        }

        public virtual TaskHandle VerifyDataSource(IDataLayerContext context, ProviderVerifyDataSourceRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Not expected to be called
            errorHandler(new ReportPlusError("Internal error: unexpected call to verify datasource"));
            return new TaskHandle();
        }

        public void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // A null key is passed to the handler, so no cache key based on authentication comes
            // from this provider.
            handler(null);
        }
    }
}
