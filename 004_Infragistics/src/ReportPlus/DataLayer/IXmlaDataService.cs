namespace Infragistics.ReportPlus.DataLayer
{
    using Api;
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DashboardModel;

    /// <summary>
    /// 
    /// </summary>
    public interface IXmlaDataService : IXmlaDimensionsAndMeasures
    {
        /// <summary>
        /// Returns the data for a widget.
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">Data request</param>
        /// <param name="handler">Success block</param>
        /// <param name="errorHandler">Error handler</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetData(IDataLayerContext context, XmlaDataServiceDataRequest request,
                                   DataLayerWidgetSuccessBlock handler,
                                   DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Returns the values for a quick filter field in a widget.
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">Quick filter request</param>
        /// <param name="handler">Success block</param>
        /// <param name="errorHandler">Error handler</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetFieldData(IDataLayerContext context, XmlaDataServiceFieldDataRequest request, DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler);


        /// <summary>
        /// Returns the values for a global filter field in a widget.
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">Global filter request</param>
        /// <param name="handler">Success block</param>
        /// <param name="errorHandler">Error handler</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetGlobalFilterData(IDataLayerContext context, XmlaDataServiceGlobalFilterDataRequest request, DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the dimension element path.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="skipCache">Ignores service cache</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetDimensionElementPath(IDataLayerContext context, XmlaEditorElementPathRequest request, bool skipCache,
            DataLayerXmlaDimensionElementListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Clears the cache.
        /// </summary>
        /// <param name="handler">The handler.</param>
        void ClearCache(DataLayerSuccessBlock handler);
    }
}
