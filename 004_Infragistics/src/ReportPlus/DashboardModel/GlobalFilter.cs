/*
 * Serves as the base for dashboard global filters: it holds the id, title, hidden flag and the
 * widget that drives cross filtering. When reading JSON, it picks the concrete filter subclass
 * from the _type tag. A filter whose Id starts with the cross-filtering prefix counts as a cross
 * filter and always reports itself read-only. Subclasses supply ToJson and may override
 * GetSelectedValuesFromFilter.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public abstract class GlobalFilter : IJSONSerializable
    {
        /// <summary>
        /// Ids that start with this prefix mark cross filters, as checked by IsCrossFilterId.
        /// </summary>
        protected static readonly string X_FILTERING_PREFIX = "xFiltering_";

        public string Id { get; set; }

        public string Title { get; set; }

        public bool IsHidden { get; set; }

        public string CrossFilteringSourceWidgetId { get; set; }

        protected GlobalFilter()
        {
        }

        protected GlobalFilter(GlobalFilter other)
        {
            Id = other.Id;
            Title = other.Title;
            IsHidden = other.IsHidden;
            CrossFilteringSourceWidgetId = other.CrossFilteringSourceWidgetId;
            // This reads the computed getter, not the stored flag. Copying a cross filter
            // therefore sets the copy's stored flag to true even when the source's stored flag was
            // false.
            IsReadOnly = other.IsReadOnly;
        }

        protected GlobalFilter(IReadOnlyDictionary<string, object> json)
        {
            Id = JsonUtility.LoadString(json, "Id");
            Title = JsonUtility.LoadString(json, "Title");
            // IsReadOnly is not loaded from JSON, so a loaded filter's stored flag starts false
            // and the filter is read-only only when it is a cross filter.
            IsHidden = JsonUtility.LoadBool(json, "IsHidden");
            CrossFilteringSourceWidgetId = JsonUtility.LoadString(json, "CrossFilteringSourceWidgetId");
        }

        public static GlobalFilter FromJson(IReadOnlyDictionary<string, object> json)
        {
            // A missing _type gives a null type, which matches none of the names below, so null is
            // returned. The cast requires the value to be a string.
            string type = json.ContainsKey("_type") ? (string)json["_type"] : null;

            if (type == "AdHocHierarchyGlobalFilterType")
            {
                return new AdHocHierarchyGlobalFilter(json);
            }
            if (type == "DateGlobalFilterType")
            {
                return new DateGlobalFilter(json);
            }
            if (type == "HierarchicalGlobalFilterType")
            {
                return new HierarchicalGlobalFilter(json);
            }
            if (type == "ParameterBasedHierarchyGlobalFilterType")
            {
                return new ParameterBasedHierarchyGlobalFilter(json);
            }
            if (type == "ParentChildHierarchyGlobalFilterType")
            {
                return new ParentChildHierarchyGlobalFilter(json);
            }
            if (type == "TabularGlobalFilterType")
            {
                return new TabularGlobalFilter(json);
            }
            if (type == "XmlaGlobalFilterType")
            {
                return new XmlaGlobalFilter(json);
            }
            // An unknown or missing type name gives null rather than an exception, so callers must
            // check the result.
            return null;
        }

        private bool _isReadOnly { get; set; }

        public bool IsReadOnly
        {
            // A cross filter is read-only whatever was assigned, so setting false on one has no
            // visible effect.
            get { return IsCrossFilter || _isReadOnly; }
            set { _isReadOnly = value; }
        }

        public virtual bool IsCrossFilter
        {
            get { return IsCrossFilterId(Id); }
        }

        public static bool IsCrossFilterId(string id)
        {
            // For example, "xFiltering_42" is a cross filter id, while null and "Region" are not.
            return id != null && NativeStringUtility.StartsWith(id, X_FILTERING_PREFIX);
        }

        public static bool IsCrossFilterBinding(Binding binding)
        {
            // binding.Target is dereferenced without a check, so any non-null binding must have a
            // non-null Target.
            return binding != null && IsCrossFilterId(binding.Target.GlobalFilterId);
        }

        public virtual CPList GetSelectedValuesFromFilter()
        {
            // The base filter has no selection to report and returns null; subclasses may override
            // this.
            return null;
        }

        public abstract Dictionary<string, object> ToJson();
    }
}
