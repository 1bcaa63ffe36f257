/*
 * Supplies XMLA-style metadata (dimensions, hierarchies, levels, measures and search hits) for a
 * source that is not an XMLA server, by reading a Cube from the IMdmMetadataProvider and
 * translating its attributes. Dimensions come straight from the root-name list given to the
 * constructor. Hierarchies are the cube's Dimension attributes grouped by Category, levels are the
 * HierarchyLevels of Dimension attributes flagged HasHierarchy, and measures are its Measure
 * attributes. Every public method reports results asynchronously through the handler callback and
 * failures through errorHandler. Search chains the hierarchy lookup into the level lookup and
 * merges both results into one set of unique names.
 */
using System.Collections.Generic;

using Infragistics.Reveal.Core.Mdm;
using Infragistics.ReportPlus.DashboardModel;

using Attribute = Infragistics.Reveal.Core.Mdm.Attribute;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers;

public class XmlaPretenderDimensionsAndMeasuresHelper
{
    /// <summary>
    /// Root names used as both caption and unique name of each dimension; a null list yields an
    /// empty dimension list.
    /// </summary>
    private readonly CPList allDimensionRootsNames;
    private readonly IMdmMetadataProvider mdmMetadataProvider;

    // #Constructor
    /// <summary>
    /// Creates a new instance of XmlaPretenderDimensionsAndMeasuresHelper class.
    /// </summary>
    /// <remarks>
    /// N.B. allDimensionRootNames is expected to contain only string objects.
    /// </remarks>
    public XmlaPretenderDimensionsAndMeasuresHelper(CPList allDimensionRootsNames, IMdmMetadataProvider mdmMetadataProvider)
    {
        this.allDimensionRootsNames = allDimensionRootsNames;
        this.mdmMetadataProvider = mdmMetadataProvider;
    }

    #region GetDimensions

    /// <summary>
    /// Builds the list on the context's task executor, so the handler runs later. The TaskHandle
    /// returned is a fresh instance created here and is not linked to the queued work.
    /// </summary>
    public TaskHandle GetDimensions
        (IDataLayerContext context,
         BaseXmlaEditorRequest request,
         bool skipCache,
         DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
        context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(() =>
        {
            List<XmlaDimension> xmlaDimensions = new List<XmlaDimension>();

            if (allDimensionRootsNames != null)
            {
                for (int index = 0; index < allDimensionRootsNames.Count; index++)
                {
                    // Direct cast; a non-string entry throws InvalidCastException inside the async
                    // block.
                    string rootName = (string)allDimensionRootsNames[index];

                    XmlaDimension dimension = new XmlaDimension();
                    dimension.Caption = rootName;
                    dimension.UniqueName = rootName;
                    dimension.DimensionType = DashboardXmlaDimensionEnumType.Regular;
                    // Each root is typed Regular and marked not queryable; it only groups the
                    // hierarchies whose Category equals this name.
                    dimension.NotQueryable = true;

                    xmlaDimensions.Add(dimension);
                }
            }

            handler.Invoke(xmlaDimensions);
        }), errorHandler);

        return new TaskHandle();
    }
    #endregion // GetDimensions

    #region GetHierarchies

    public TaskHandle GetHierarchies(
         IDataLayerContext context, XmlaEditorHierarchiesRequest request, bool skipCache,
         DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler)
    {
        // Passes a null search term, so only the dimension filter applies; a null
        // DimensionUniqueName returns every hierarchy in the cube.
        return GetHierarchiesInternal(context, request.Context, request.DataSource,
            request.DataSourceItem, request.DimensionUniqueName,
            null, handler, errorHandler);
    }

    private TaskHandle GetHierarchiesInternal(
        IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, string dimensionUniqueName, string searchTerm,
        DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler)
    {
        // Fetches the cube with a service locator built for this request's context; the handler
        // receives the filtered hierarchy list once the provider calls back.
        return mdmMetadataProvider.GetCube(context.ServiceLocatorFactory.Create(context, requestContext), dataSource, dataSourceItem,
            new ObjectBlock(oc =>
            {
                handler.Invoke(GetXmlaHierarchies((Cube) oc, dimensionUniqueName, searchTerm));
            }), errorHandler);
    }

    /// <summary>
    /// Keeps only Dimension attributes, in cube order. A dimension passes when its Category equals
    /// dimensionUniqueName (or that name is null) and, if a search term is given, its DisplayName
    /// contains the term regardless of case. Example: the search "REG" is lowered to "reg" and
    /// matches the DisplayName "Region".
    /// </summary>
    private static List<XmlaHierarchy> GetXmlaHierarchies(Cube oc, string dimensionUniqueName, string searchTerm)
    {
        List<XmlaHierarchy> hierarchies = new List<XmlaHierarchy>();

        List<Attribute> cubeAttributes = oc.Attributes;
#pragma warning disable S1440
        // Lowered once, outside the loop, instead of once per attribute.
        string loweredSearchTerm = searchTerm == null ? null : searchTerm.ToLowerInvariant();
#pragma warning restore S1440
        for (int index = 0; index < cubeAttributes.Count; index++)
        {
            Attribute attribute = cubeAttributes[index];
            if (!(attribute is Dimension))
                continue;

            Dimension hierarchy = (Dimension)attribute;
            if (dimensionUniqueName != null && hierarchy.Category != dimensionUniqueName)
                continue;

            if (searchTerm != null && !NativeStringUtility.Contains(hierarchy.DisplayName.ToLowerInvariant(), loweredSearchTerm))
                continue;

            hierarchies.Add(CreateXmlaHierarchy(hierarchy));
        }

        return hierarchies;
    }

    /// <summary>
    /// FormatAsDate sets the date aggregation: true gives Day, false gives Minute, and null leaves
    /// DateAggregationType at its default. A dimension with HasHierarchy gets the Account origin,
    /// which sets it apart from plain attributes.
    /// </summary>
    private static XmlaHierarchy CreateXmlaHierarchy(Dimension dim)
    {
        XmlaHierarchy hierarchy = new XmlaHierarchy();
        hierarchy.Caption = dim.DisplayName;
        hierarchy.UniqueName = dim.Id;
        hierarchy.DimensionType = dim.DimensionType;

        if (!NativeNullableUtility.IsNull(dim.FormatAsDate))
        {
            if (NativeNullableUtility.UnwrapBool(dim.FormatAsDate))
                hierarchy.DateAggregationType = DashboardDateAggregationType.Day;
            else
                hierarchy.DateAggregationType = DashboardDateAggregationType.Minute;
        }

        hierarchy.DimensionUniqueName = dim.Category;

        if (dim.HasHierarchy)
        {
            hierarchy.Origin = XmlaHierarchyOriginType.Account;
        }

        hierarchy.Description = dim.Description;

        return hierarchy;
    }
    #endregion // GetHierarchies

    #region GetHierarchyLevels

    public TaskHandle GetHierarchyLevels(
        IDataLayerContext context, XmlaEditorHierarchyLevelsRequest request, bool skipCache, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler)
    {
        // Null search term: every level of the matching hierarchy is returned, or the levels of
        // all hierarchies when HierarchyUniqueName is null.
        return GetHierarchyLevelsInternal(context, request.Context, request.DataSource,
            request.DataSourceItem,
            request.HierarchyUniqueName, null, handler, errorHandler);
    }

    private TaskHandle GetHierarchyLevelsInternal(
        IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem,
        string hierarchyUniqueName, string searchTerm,
        DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler)
    {
        return mdmMetadataProvider.GetCube(context.ServiceLocatorFactory.Create(context, requestContext), dataSource, dataSourceItem,
            new ObjectBlock(oc =>
            {
                handler.Invoke(GetXmlaHierarchyLevels((Cube)oc, hierarchyUniqueName, searchTerm, dataSourceItem));
            }), errorHandler);
    }

    /// <summary>
    /// Considers only Dimension attributes with HasHierarchy and matches them on Id, not on
    /// Category as GetXmlaHierarchies does. The search term filters individual levels by
    /// DisplayName rather than the parent hierarchy. For example, a hierarchy named "Time" still
    /// contributes its level "Month" when the search is "mon".
    /// </summary>
    private List<XmlaHierarchyLevel> GetXmlaHierarchyLevels(Cube cube, string hierarchyUniqueName, string searchTerm, BaseDataSourceItem dsItem)
    {
        List<XmlaHierarchyLevel> hierarchyLevels = new List<XmlaHierarchyLevel>();

        List<Attribute> cubeAttributes = cube.Attributes;
#pragma warning disable S1440
        string loweredSearchTerm = searchTerm == null ? null : searchTerm.ToLowerInvariant();
#pragma warning restore S1440

        foreach (var attribute in cubeAttributes)
        {
            if (!(attribute is Dimension))
                continue;

            Dimension hierarchy = (Dimension)attribute;

            if (!hierarchy.HasHierarchy)
                continue;

            if (hierarchyUniqueName != null && hierarchy.Id != hierarchyUniqueName)
                continue;

            List<Dimension> levels = hierarchy.HierarchyLevels;

            for (int index = 0; index < levels.Count; index++)
            {
                Dimension level = levels[index];

                if (searchTerm != null && !NativeStringUtility.Contains(level.DisplayName.ToLowerInvariant(), loweredSearchTerm))
                    continue;

                hierarchyLevels.Add(CreateXmlaHierarchyLevel(level,
                    hierarchy.Id));
            }
        }

        return hierarchyLevels;
    }

    /// <summary>
    /// Looks up the level's date aggregation by its Id in the suffix map built from the parent
    /// hierarchy's Id. Example: hierarchy "Date" and level Id "Date.quarter" give Quarter. Levels
    /// are always flagged NotFilterable.
    /// </summary>
    private XmlaHierarchyLevel CreateXmlaHierarchyLevel(Dimension level, string hierarchyUniqueName)
    {
        XmlaHierarchyLevel xmlaHierarchyLevel = new XmlaHierarchyLevel
            {
                Caption = level.DisplayName,
                UniqueName = level.Id,
                HierarchyUniqueName = hierarchyUniqueName,
                DimensionType = level.DimensionType,
                DateAggregationType = XmlaPretenderUtils.DateAggregation(
                    XmlaPretenderUtils.FieldNameToAggregation(hierarchyUniqueName), level.Id),
                DimensionUniqueName = level.Category,
                NotFilterable = true,
            };

        return xmlaHierarchyLevel;
    }
    #endregion // GetHierarchyLevels

    #region SearchDimensionElements

    /// <summary>
    /// Runs two cube lookups in sequence: first the hierarchies matching the term, then, inside
    /// that callback, the levels matching it. The returned handle belongs to the first lookup only.
    /// </summary>
    public TaskHandle SearchDimensionElements(
        IDataLayerContext context, XmlaEditorSearchRequest request, bool skipCache, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
    {
        return GetHierarchiesInternal(context, request.Context, request.DataSource, request.DataSourceItem, null, request.SearchTerm,
            hlist => { ProcessSearchDimensionElementsResult(context, request.Context, request.DataSource, request.DataSourceItem, request.SearchTerm, handler, errorHandler, hlist); }, errorHandler);
    }

    private void ProcessSearchDimensionElementsResult(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, string searchTerm, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler, List<XmlaHierarchy> hlist)
    {
        // Used as a set: keys are unique names and values are empty strings, so a name reached
        // through several hierarchies or levels appears once.
        CPDictionary result = new CPDictionary();

        foreach (var hierarchy in hlist)
        {
            result[hierarchy.UniqueName] = "";
            // Adds the parent dimension as well, so a dimension is reported whenever any of its
            // hierarchies matches.
            result[hierarchy.DimensionUniqueName] = "";
        }

        // The handler fires only after this second lookup completes. An error in either stage goes
        // to errorHandler, and then the handler is not called. The TaskHandle from this call is
        // discarded.
        GetHierarchyLevelsInternal(context,
                                   requestContext,
                                   dataSource,
                                   dataSourceItem,
                                   null,
                                   searchTerm,
            hLevelList =>
            {
                for (int i = 0; i < hLevelList.Count; i++)
                {
                    var level = hLevelList[i];
                    result[level.UniqueName] = "";
                    result[level.HierarchyUniqueName] = "";
                    // A level hit also pulls in its hierarchy and dimension names, so the result
                    // covers the full path to each match.
                    result[level.DimensionUniqueName] = "";
                }
                handler.Invoke(result);
            }, errorHandler);
    }

    #endregion // SearchDimensionElements

    #region GetMeasures

    public TaskHandle GetMeasures(
        IDataLayerContext context, XmlaEditorMeasuresRequest request, bool skipCache,
        DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler)
    {
        return mdmMetadataProvider.GetCube(context.ServiceLocatorFactory.Create(context, request.Context), request.DataSource, request.DataSourceItem,
            new ObjectBlock(oc =>
            {
                handler.Invoke(CreateXmlaMeasures((Cube) oc));
            }), errorHandler);
    }

    /// <summary>
    /// Converts only Measure attributes, in cube order; each one's Category becomes its measure
    /// group name.
    /// </summary>
    private static List<XmlaMeasure> CreateXmlaMeasures(Cube oc)
    {
        List<XmlaMeasure> xmlaMeasures = new List<XmlaMeasure>();

        List<Attribute> attributes = oc.Attributes;
        for (int index = 0; index < attributes.Count; index++)
        {
            Attribute attribute = attributes[index];
            if (!(attribute is Measure))
                continue;

            XmlaMeasure xmlaMeasure = new XmlaMeasure();
            xmlaMeasure.UniqueName = attribute.Id;
            xmlaMeasure.Caption = attribute.DisplayName;
            xmlaMeasure.MeasureGroupName = attribute.Category;
            xmlaMeasure.Description = attribute.Description;
            xmlaMeasures.Add(xmlaMeasure);
        }

        return xmlaMeasures;
    }
    #endregion // GetMeasures
}
