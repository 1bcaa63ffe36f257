namespace Infragistics.ReportPlus.DataLayer.Api
{
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DashboardModel;

    /// <summary>
    /// Defines the contract for data layer services or providers that support resources that can be reached using different addressing mechanism.
    /// For example, an OLAP Cube with TCPIP or HTTP access. Or a SharePoint list that can be accessed through SOAP, VTI or REST.
    /// This allows to have a configuration setting that separates the media access with the actual resource access.
    /// </summary>
    public interface IMetadataServerDiscovery
    {
        /// <summary>
        /// Asynchronously gets a list of available network instances of the current service or provider
        /// </summary>
        /// <param name="context">Data layer context</param>
        /// <param name="networkInstances">Old list of instances.</param>
        /// <param name="handler">Handler for successful operation</param>
        /// <param name="errorHandler">Handler for errors ocurrued during the operation</param>
        TaskHandle GetNetworkInstances(IDataLayerContext context, CPList networkInstances, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
