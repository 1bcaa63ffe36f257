using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Common contract for data and resource providers, including connection checks and cache
    /// control.
    /// </summary>
    public interface IProviderBase {
        /// <summary>
        /// A string identifying the provider.
        /// Identifier needs to be unique across providers.
        /// </summary>
        /// <value>The provider key.</value>
        string ProviderKey { get; }
        /// <summary>
        /// Checks the connection alone, while VerifyDataSource checks a specific data source.
        /// </summary>
        Api.TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        Api.TaskHandle VerifyDataSource(IDataLayerContext context, ProviderVerifyDataSourceRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// This function must return an instance of a class implementing the metadata provider interface
        /// for the providers able to return metadata information.
        /// If the provider cannot return metadata information, the function must return null.
        /// </summary>
        /// <returns>Class that implements the IMetadataProvider interface.</returns>
        IMetadataProvider  GetMetadataProvider();
        /// <summary>
        /// This function clears the cache for the provider.
        /// </summary>
        void ClearCache();
        /// <summary>
        /// Clears only the cached entries of one data source, unlike ClearCache.
        /// </summary>
        void ClearDataSourceCache(BaseDataSource ds);
        /// <summary>
        /// Builds a cache key from the data source's authentication so cached data is not shared
        /// across credentials.
        /// </summary>
        void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
