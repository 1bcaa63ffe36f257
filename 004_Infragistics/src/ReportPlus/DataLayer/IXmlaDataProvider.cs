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
    public interface IXmlaDataProvider : IDataProvider, IProviderBase
    {
        /// <summary>
        /// Retrieves a dataset schema for the XMLA tabular (relational) representation.
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">Request specification</param>
        /// <param name="handler">Handler for successful retrieval of the data</param>
        /// <param name="errorHandler">Error handler</param>
        /// <returns>TaskHandle</returns>
        TaskHandle GetSchemaDataset(IDataLayerContext context, XmlaSchemaDatasetRequest request,
                                    DataLayerListSuccessBlock handler,
                                    DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Runs an XMLA data request against the provider and hands the result to the handler as a
        /// data table. Errors go to the error handler instead. The quick filter and global filter
        /// variants below follow the same handler and TaskHandle pattern, each with its own request
        /// type.
        /// </summary>
        TaskHandle ExecuteQuery(IDataLayerContext context, XmlaDataRequest request, DataLayerDataTableSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Executes query to get quick filter values.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler"></param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle ExecuteFilterQuery(IDataLayerContext context, XmlaFieldDataRequest request, DataLayerDataTableSuccessBlock handler,
                                                DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Executes the global filter query.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler"></param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle ExecuteGlobalFilterQuery(IDataLayerContext context, XmlaGlobalFilterDataRequest request, DataLayerDataTableSuccessBlock handler,
                                                DataLayerErrorBlock errorHandler);
    }
}
