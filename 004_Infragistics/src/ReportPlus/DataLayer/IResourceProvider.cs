using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// A provider that loads resources such as files rather than tables; it shares the base
    /// provider contract.
    /// </summary>
    public interface IResourceProvider: IProviderBase {
        /// <summary>
        /// This function must load a resource.
        /// </summary>
        /// <param name="context">Data Layer context instance.</param>
        /// <param name="request">The request context</param>
        /// <param name="handler">Success handler.</param>
        /// <param name="errorHandler">Error handler.</param>
        /// <returns></returns>
        Api.TaskHandle LoadResource(IDataLayerContext context, ProviderResourceRequest request, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler);

    }
}
