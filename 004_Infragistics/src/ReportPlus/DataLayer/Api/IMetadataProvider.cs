namespace Infragistics.ReportPlus.DataLayer.Api
{
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DashboardModel;
    using System.Linq;

    /// <summary>
    /// Contract to produce provider-specific metadata to list data sources
    /// </summary>
    public interface IMetadataProvider
    {
        /// <summary>
        /// Returns the metadata of the this provider pseudoresource
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        ProviderMetadata GetProviderMetadata(IDataLayerContext context);

        /// <summary>
        /// Returns a provider-specific metadata root that contains the initial provider-specific metadata items.
        /// </summary>
        /// <param name="context">Data Layer context for the request.</param>
        /// <param name="request">Root metadata item request</param>
        /// <returns>Root metadata item</returns>
        MetadataItem GetRoot(IDataLayerContext context, MetadataProviderRootRequest request);

        /// <summary>
        /// Gets additional metadata items from a provider resource.
        /// </summary>
        /// <param name="context">Data Layer context for the request.</param>
        /// <param name="request">Additional metadata item request</param>
        /// <param name="handler">Handler for the retrieved metadata items</param>
        /// <param name="errorHandler">Handler for errors while retrieving the metadata items</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetAdditionalMetadataItems(IDataLayerContext context,
                                                MetadataProviderAdditionalMetadataRequest request,
                                                DataLayerMetadataItemListSuccessBlock handler,
                                                DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the child metadata items for a provider-specific metadata item.
        /// If the metadata item has a static list of children, there should not be a need for the provider to re implement this method since the super class logic is sufficient.
        /// </summary>
        /// <param name="context">Data Layer context for the request.</param>
        /// <param name="request">Child metadata item request</param>
        /// <param name="handler">Handler for children resource metadata items</param>
        TaskHandle GetChildren(IDataLayerContext context,
                                MetadataProviderChildrenRequest request,
                                DataLayerMetadataItemListSuccessBlock handler,
                                DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets a provider-specific metadata item from a resource.
        /// </summary>
        /// <param name="context">Data Layer context for the request.</param>
        /// <param name="request">Child metadata item request</param>
        /// <param name="errorHandler">Handler for errors while retrieving a metadata item</param>
        MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the parameters of the data source and their descriptions.
        /// </summary>
        /// <param name="context">Data Layer context for the request.</param>
        /// <param name="request">Data source parameters request</param>
        /// <param name="handler">Handler for successful retrieval of data source parameters</param>
        /// <param name="errorHandler">Handler for errors while retrieving data source parameters</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetParameters(IDataLayerContext context,
                                   MetadataProviderParametersRequest request,
                                   DataLayerPropertyDescriptorListSuccessBlock handler,
                                   DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the values for the data source parameters
        /// </summary>
        /// <param name="context">Data Layer context for the request.</param>
        /// <param name="request">Data source request</param>
        /// <param name="handler">Handler for successful completion of request</param>
        /// <param name="errorHandler">Handler for error events</param>
        TaskHandle GetParameterValues(IDataLayerContext context,
                                      MetadataProviderParameterValuesRequest request,
                                      DataLayerValueDescriptorListSuccessBlock handler,
                                      DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the metadata group information.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="groupId">The group identifier.</param>
        /// <returns></returns>
        GroupMetadata GetGroupInfo(IDataLayerContext context, string groupId);


        /// <summary>
        /// Gets the icon from resource identified.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="iconId">The icon identifier.</param>
        /// <returns></returns>
        MetadataIcon GetIcon(IDataLayerContext context, string iconId);
    }

}
