namespace Infragistics.ReportPlus.DataLayer
{
    using Api;
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DataLayer.Engine;
    using Infragistics.ReportPlus.DashboardModel;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a data layer service that pretends to be a provider, specifically the XMLA providers
    /// </summary>
    public interface IXmlaDataServicePretender : ITableDataProvider, IDataProvider, IProviderBase
    {
        /// <summary>
        /// The service an adapter so it can be used as an IXmlaDimensionsAndMeasures instance
        /// </summary>
        /// <returns>XMLA dimension and measures service adapter</returns>
        IXmlaDimensionsAndMeasures XmlaDataServiceAdapter();

        /// <summary>
        /// Initializes the data spec with information needed to generate later the data supported by THIS interface.
        /// </summary>
        /// <param name="context">Data layer context</param>
        /// <param name="requestContext">Discardable context with attributes for the specification such as credentials, format settings, etc.</param>
        /// <param name="xmlaSpec">The specification to fill in with data.</param>
        /// <param name="handler">Block to call on successful initialization.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle InitializeDataSpec(IDataLayerContext context, RequestContext requestContext, XmlaDataSpec xmlaSpec, DataLayerSuccessBlock handler,
            DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Converts this DataSpec into a DataSpec appropriate for the Data Layer Engine table data set requests
        /// </summary>
        /// <param name="context">Data Layer context</param>
        /// <param name="request">The widget data request with the XMLA data spec (this) and the Data Layer context</param>
        /// <param name="pivotTableSourceDataRequest">
        /// If we're transposing the data to make it render fast in Pivot table rows, transpose the data via the database layer
        /// </param>
        /// <param name="handler">The success handler</param>
        /// <param name="errorHandler">The error handler</param>
        TaskHandle ToTabularDataSpec(IDataLayerContext context, WidgetDataRequest request, bool pivotTableSourceDataRequest,
            DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the field aggregation information.
        /// </summary>
        /// <param name="dsi">The dsi.</param>
        /// <param name="valueFieldName">Name of the value field.</param>
        /// <returns></returns>
        FieldAggregationInfo GetFieldAggregationInfo(BaseDataSourceItem dsi, String valueFieldName);

        /// <summary>
        /// Determines whether [requires identifier] [the specified request].
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        List<Field> RequiresId(ProviderDataRequest request);
    }
}
