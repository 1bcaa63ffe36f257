/*
 * Describes a dashboard-wide filter over an XMLA data source by naming the dimension, hierarchy,
 * level and measure it targets, with an optional expiration and schema timestamp. It extends
 * DataSourceBasedGlobalFilter. The copy and JSON constructors load the inherited values through
 * the base constructors before setting their own, and the DataSourceItemX override exposes
 * DataSourceItem to the base class. GetSelectedUniqueName picks the most specific target name,
 * which ToTabularFilter uses to build a TabularGlobalFilter over the same data source item. ToJson
 * writes the inherited and own values into one flat map tagged with the class type name.
 */
using System;
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;











namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaGlobalFilter : DataSourceBasedGlobalFilter, IDashboardModelObject, IJSONSerializable

    {

        public Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem DataSourceItem { get; set; }
        
        public string DimensionUniqueName { get; set; }

        public string HierarchyUniqueName { get; set; }

        public string LevelUniqueName { get; set; }

        public string MeasureUniqueName { get; set; }

        public Nullable<int> Expiration { get; set; }

        public Nullable<DateTime> SchemaVersion { get; set; }

        #region constructor
        public XmlaGlobalFilter()
        {
        }

        public XmlaGlobalFilter(XmlaGlobalFilter other) : base(other)
        {
            // The data source item is deep-copied through CloneUtils. The nullable Expiration and
            // SchemaVersion are value types and are assigned directly.
            this.DataSourceItem = (Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem)CloneUtils.CloneObject(other.DataSourceItem);
            DimensionUniqueName = other.DimensionUniqueName;
            HierarchyUniqueName = other.HierarchyUniqueName;
            LevelUniqueName = other.LevelUniqueName;
            MeasureUniqueName = other.MeasureUniqueName;
            Expiration = other.Expiration;
            SchemaVersion = other.SchemaVersion;
        }

        #endregion


        #region FromJson
        public XmlaGlobalFilter(IReadOnlyDictionary<string, object> json) : base(json)
        {

            // DataSourceItem is built only when the key exists, so a map without that key leaves
            // the property null.
            if (JsonUtility.ContainsKey(json, "DataSourceItem"))
            {
                this.DataSourceItem = Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataSourceItem"]));
            }
            DimensionUniqueName = JsonUtility.LoadString(json, "DimensionUniqueName");
            HierarchyUniqueName = JsonUtility.LoadString(json, "HierarchyUniqueName");
            LevelUniqueName = JsonUtility.LoadString(json, "LevelUniqueName");
            MeasureUniqueName = JsonUtility.LoadString(json, "MeasureUniqueName");
            Expiration = JsonUtility.LoadOptionalInt(json, "Expiration");
            SchemaVersion = JsonUtility.LoadDateTime(json, "SchemaVersion");
        }
        #endregion

        #region GetSelectedUniqueName
        /// <summary>
        /// Returns the level name if it is not null, otherwise the hierarchy name, otherwise the
        /// dimension name. Only null counts as absent here. For example, if LevelUniqueName is null
        /// and HierarchyUniqueName is an empty string, the method returns the empty string, not the
        /// dimension name.
        /// </summary>
        public string GetSelectedUniqueName()
        {
            if (LevelUniqueName != null)
            {
                return LevelUniqueName;
            }
            else if (HierarchyUniqueName != null)
            {
                return HierarchyUniqueName;
            }
            else
            {
                return DimensionUniqueName;
            }
        }
        #endregion

        #region ToTabularFilter

        public TabularGlobalFilter ToTabularFilter()
        {
            TabularGlobalFilter tabularFilter = new TabularGlobalFilter();
            tabularFilter.DataSpec = new Infragistics.ReportPlus.DashboardModel.TabularDataSpec();
            // The tabular spec gets the same DataSourceItem reference, not a copy, so both filters
            // share one item.
            tabularFilter.DataSpec.DataSourceItem = this.DataSourceItem;

            // The tabular field name is the most specific XMLA unique name available, as chosen by
            // GetSelectedUniqueName.
            tabularFilter.SelectedFieldName = GetSelectedUniqueName();

            CopyCommonProperties(tabularFilter);

            return tabularFilter;
        }
        #endregion

        public string GetHierarchyOrDimension()
        {
            // Unlike GetSelectedUniqueName, this treats a whitespace-only hierarchy name as
            // missing. For example, a HierarchyUniqueName of " " returns DimensionUniqueName.
            return NativeStringUtility.IsNullOrWhiteSpace(HierarchyUniqueName) ? DimensionUniqueName : HierarchyUniqueName;
        }

        #region Clone
        public virtual object Clone()
        {
            return new XmlaGlobalFilter(this);
        }
        #endregion

        #region ToJson
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> jsonMap = new Dictionary<string, object>();
            // The map starts with a _type entry holding the class type name. The inherited
            // settings follow, then the XMLA-specific names, the expiration and the schema
            // version.
            JsonUtility.SaveObject(jsonMap, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(jsonMap, "Id", Id);
            JsonUtility.SaveObject(jsonMap, "Title", Title);
            JsonUtility.SaveBool(jsonMap, "IsHidden", IsHidden);
            JsonUtility.SaveBool(jsonMap, "IsDynamic", IsDynamic);
            JsonUtility.SaveBool(jsonMap, "AllowMultipleSelection", AllowMultipleSelection);
            JsonUtility.SaveBool(jsonMap, "AllowEmptySelection", AllowEmptySelection);
            JsonUtility.SaveBool(jsonMap, "SortByLabel", SortByLabel);
            JsonUtility.SaveBool(jsonMap, "IsReadOnly", IsReadOnly);
            JsonUtility.SaveContainer(jsonMap, "SelectedItems", SelectedItems);
            JsonUtility.SaveObject(jsonMap, "MetadataId", MetadataId);
            JsonUtility.SaveJsonObject(jsonMap, "DataSourceItem", this.DataSourceItem);
            JsonUtility.SaveObject(jsonMap, "DimensionUniqueName", DimensionUniqueName);
            JsonUtility.SaveObject(jsonMap, "HierarchyUniqueName", HierarchyUniqueName);
            JsonUtility.SaveObject(jsonMap, "LevelUniqueName", LevelUniqueName);
            JsonUtility.SaveObject(jsonMap, "MeasureUniqueName", MeasureUniqueName);
            JsonUtility.SaveObject(jsonMap, "CrossFilteringSourceWidgetId", CrossFilteringSourceWidgetId);
            JsonUtility.SaveOptionalInt(jsonMap, "Expiration", Expiration);
            JsonUtility.SaveObject(jsonMap, "SchemaVersion", SchemaVersion);

            return jsonMap;
        }
        /// <summary>
        /// Maps the base class's DataSourceItemX onto the DataSourceItem property, so reading or
        /// setting either one uses the same value.
        /// </summary>
        public override Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem DataSourceItemX
        {
            get
            {
                return this.DataSourceItem;
            }

            set
            {
                this.DataSourceItem = value;
            }
        }

        /// <summary>
        /// Returns MEMBER_CAPTION whenever the base class asks for the display field name.
        /// </summary>
        protected override string GetDisplayFieldName()
        {
            return "MEMBER_CAPTION";
        }
        #endregion
    }
}
