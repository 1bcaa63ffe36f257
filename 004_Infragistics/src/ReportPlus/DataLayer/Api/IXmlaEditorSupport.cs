namespace Infragistics.ReportPlus.DataLayer.Api
{
    using DashboardModel;
    using System;

    /// <summary>
    /// Interface for required services and operations that the XMLA Editor will call upon in the service delegating API.
    /// </summary>
    public interface IXmlaEditorSupport
    {
        /// <summary>
        /// Gets the cube information.
        /// </summary>
        /// <param name="dataLayerContext">The data layer context.</param>
        /// <param name="dRequest">The d request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns></returns>
        TaskHandle GetCubeInfo(IDataLayerContext dataLayerContext, BaseXmlaEditorRequest dRequest, Action<XmlaCubeInfo> handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the dimensions.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetDimensions(IDataLayerContext context, BaseXmlaEditorRequest request, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the measure groups.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetMeasureGroups(IDataLayerContext context, XmlaEditorMeasureGroupsRequest request, DataLayerXmlaMeasureGroupListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the measures.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetMeasures(IDataLayerContext context, XmlaEditorMeasuresRequest request, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the hierarchies.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetHierarchies(IDataLayerContext context, XmlaEditorHierarchiesRequest request, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the sets.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetSets(IDataLayerContext context, XmlaEditorSetsRequest request, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the hierarchy levels.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetHierarchyLevels(IDataLayerContext context, XmlaEditorHierarchyLevelsRequest request, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Searches the dimension element.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle SearchDimensionElements(IDataLayerContext context, XmlaEditorSearchRequest request, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// Gets the dimension element path.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="errorHandler">The error handler.</param>
        TaskHandle GetDimensionElementPath(IDataLayerContext context, XmlaEditorElementPathRequest request, DataLayerXmlaDimensionElementListSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
