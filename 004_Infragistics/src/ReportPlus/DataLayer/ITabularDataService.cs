namespace Infragistics.ReportPlus.DataLayer
{
    using Api;
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DashboardModel;

    /// <summary>
    /// Contract for providers that support tabular data.
    /// </summary>
    public interface ITabularDataService
    {
        /// <summary>
        /// Preloads the data.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns></returns>
        TaskHandle PreLoadData(IDataLayerContext context, TabularDataServiceRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns></returns>
        TaskHandle GetData(IDataLayerContext context, TabularDataServiceRequest request, DataLayerTabularServiceSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the field data.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns></returns>
        TaskHandle GetFieldData(IDataLayerContext context, TabularDataServiceFieldDataRequest request, DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the global filter data.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns></returns>
        TaskHandle GetGlobalFilterData(IDataLayerContext context, TabularDataServiceGlobalFilterRequest request, DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
