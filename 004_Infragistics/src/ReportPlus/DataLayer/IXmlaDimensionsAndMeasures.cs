namespace Infragistics.ReportPlus.DataLayer
{
    using Api;
    using Infragistics;
    using Infragistics.ReportPlus.DataLayer;
    using Infragistics.ReportPlus.DataLayer.Api;
    using Infragistics.ReportPlus.DashboardModel;
    using System;

    /// <summary>
    /// Represents a data layer service that supports creating XMLA dimension and measures requests
    /// </summary>
    public interface IXmlaDimensionsAndMeasures
    {
        /// <summary>
        /// Gets the cube information.
        /// </summary>
        /// <param name="dataLayerContext">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetCubeInfo(IDataLayerContext dataLayerContext, BaseXmlaEditorRequest request, Action<XmlaCubeInfo> handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the dimensions.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="skipCache">Ignores service cache</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetDimensions(IDataLayerContext context, BaseXmlaEditorRequest request, bool skipCache, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the hierarchies.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="skipCache">Ignores service cache</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetHierarchies(IDataLayerContext context, XmlaEditorHierarchiesRequest request, bool skipCache, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the hierarchy levels.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="skipCache">Ignores service cache</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetHierarchyLevels(IDataLayerContext context, XmlaEditorHierarchyLevelsRequest request, bool skipCache, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler);


        /// <summary>
        /// Searches the dimension elements.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="skipCache">Ignores service cache</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle SearchDimensionElements(IDataLayerContext context, XmlaEditorSearchRequest request, bool skipCache, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the measure groups.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="skipCache">Ignores service cache</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetMeasureGroups(IDataLayerContext context, XmlaEditorMeasureGroupsRequest request, bool skipCache, DataLayerXmlaMeasureGroupListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the measures.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="skipCache">Ignores service cache</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetMeasures(IDataLayerContext context, XmlaEditorMeasuresRequest request, bool skipCache, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the sets.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="skipCache">Ignores service cache</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetSets(IDataLayerContext context, XmlaEditorSetsRequest request, bool skipCache, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
