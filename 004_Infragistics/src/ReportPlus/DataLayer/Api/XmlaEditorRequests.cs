/*
 * Defines the requests the cube editor sends to browse an XMLA cube. They cover hierarchies of a
 * dimension, levels of a hierarchy, sets, measure groups, measures of a group, a search, and the
 * path of a chosen element. Every request carries the data source, the cube item and the schema
 * version the client last saw, through one base class. That base passes null cache settings and
 * builds a fresh context. Subclasses only add their own target names or flags.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    /// <summary>
    /// Request of the cube editor: the data source and item (cube) to browse and the schema
    /// version the client last saw. The backend fills in the user context.
    /// </summary>
    public class BaseXmlaEditorRequest : BaseDataLayerRequest
    {
        public BaseDataSource DataSource { get; set; }
        public BaseDataSourceItem DataSourceItem { get; set; }
        public DateTime? SchemaVersion { get; set; }
        public BaseRequestContext Context { get; set; }

        public BaseXmlaEditorRequest(BaseDataSource ds, BaseDataSourceItem dsItem, DateTime? schemaVersion)
            : base((RequestCacheSettings)null)
        {
            DataSource = ds;
            DataSourceItem = dsItem;
            SchemaVersion = schemaVersion;
            Context = new BaseRequestContext();
        }

        /// <summary>
        /// Both accessors return the stored fields, so the data layer sees exactly the data source
        /// and context that the constructor or a later setter put here.
        /// </summary>
        public override BaseDataSource GetResourceOrMainDataSource()
        {
            return DataSource;
        }

        public override BaseRequestContext GetBaseRequestContext()
        {
            return Context;
        }

        /// <summary>
        /// Writes only DataSource, DataSourceItem and SchemaVersion, and leaves Context out. No
        /// subclass here overrides this method, so names such as DimensionUniqueName or SearchTerm
        /// are not part of the JSON.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            var json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "DataSource", DataSource);
            JsonUtility.SaveObject(json, "DataSourceItem", DataSourceItem);
            // SchemaVersion is nullable and is passed to SaveObject as it is, null included.
            JsonUtility.SaveObject(json, "SchemaVersion", SchemaVersion);
            return json;
        }
    }

    public class XmlaEditorHierarchiesRequest : BaseXmlaEditorRequest
    {
        public string DimensionUniqueName { get; set; }

        public XmlaEditorHierarchiesRequest(BaseDataSource ds, BaseDataSourceItem dsItem, DateTime? schemaVersion, string dimensionUniqueName)
            : base(ds, dsItem, schemaVersion)
        {
            DimensionUniqueName = dimensionUniqueName;
        }
    }

    public class XmlaEditorHierarchyLevelsRequest : BaseXmlaEditorRequest
    {
        public string HierarchyUniqueName { get; set; }

        public XmlaEditorHierarchyLevelsRequest(BaseDataSource ds, BaseDataSourceItem dsItem, DateTime? schemaVersion, string hierarchyUniqueName)
            : base(ds, dsItem, schemaVersion)
        {
            HierarchyUniqueName = hierarchyUniqueName;
        }
    }

    public class XmlaEditorSetsRequest : BaseXmlaEditorRequest
    {
        public string DimensionUniqueName { get; set; }

        public XmlaEditorSetsRequest(BaseDataSource ds, BaseDataSourceItem dsItem, DateTime? schemaVersion, string dimensionUniqueName)
            : base(ds, dsItem, schemaVersion)
        {
            DimensionUniqueName = dimensionUniqueName;
        }
    }

    public class XmlaEditorMeasureGroupsRequest : BaseXmlaEditorRequest
    {
        public XmlaEditorMeasureGroupsRequest(BaseDataSource ds, BaseDataSourceItem dsItem, DateTime? schemaVersion)
            : base(ds, dsItem, schemaVersion)
        {
        }
    }

    public class XmlaEditorMeasuresRequest : BaseXmlaEditorRequest
    {
        public string MeasureGroupName { get; set; }

        public XmlaEditorMeasuresRequest(BaseDataSource ds, BaseDataSourceItem dsItem, DateTime? schemaVersion, string measureGroupName)
            : base(ds, dsItem, schemaVersion)
        {
            MeasureGroupName = measureGroupName;
        }
    }

    public class XmlaEditorSearchRequest : BaseXmlaEditorRequest
    {
        public string SearchTerm { get; set; }
        public bool ShowLevels { get; set; }
        public bool ShowSets { get; set; }

        /// <summary>
        /// ShowLevels and ShowSets are stored as given; this request adds no logic of its own.
        /// </summary>
        public XmlaEditorSearchRequest(BaseDataSource ds, BaseDataSourceItem dsItem, DateTime? schemaVersion, string searchTerm, bool showLevels, bool showSets)
            : base(ds, dsItem, schemaVersion)
        {
            SearchTerm = searchTerm;
            ShowLevels = showLevels;
            ShowSets = showSets;
        }
    }

    public class XmlaEditorElementPathRequest : BaseXmlaEditorRequest
    {
        /// <summary>
        /// Carries the whole dimension element, which may be any XmlaDimensionElement subclass,
        /// rather than a unique name.
        /// </summary>
        public XmlaDimensionElement DimensionElement { get; set; }

        public XmlaEditorElementPathRequest(BaseDataSource ds, BaseDataSourceItem dsItem, DateTime? schemaVersion, XmlaDimensionElement dimensionElement)
            : base(ds, dsItem, schemaVersion)
        {
            DimensionElement = dimensionElement;
        }
    }
}
