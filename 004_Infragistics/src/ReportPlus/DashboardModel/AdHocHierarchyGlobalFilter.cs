/*
 * Extends HierarchicalGlobalFilter with a list of AdHocHierarchyGlobalFilterField entries. The
 * base copy and JSON constructors handle the inherited members, and this class adds only
 * HierarchyFields on top. ToJson does not call a base version; it writes every key itself,
 * starting with "_type". Because of that, an inherited member is saved only if it is listed here.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class AdHocHierarchyGlobalFilter: HierarchicalGlobalFilter, IDashboardModelObject, IJSONSerializable
    {

        public List<AdHocHierarchyGlobalFilterField> HierarchyFields { get; set; }

        public AdHocHierarchyGlobalFilter()
        {
            HierarchyFields = new List<AdHocHierarchyGlobalFilterField>();
        }

        public AdHocHierarchyGlobalFilter(AdHocHierarchyGlobalFilter other) : base(other)
        {
            // The field list is copied into a newly created list through CloneListUtils rather
            // than by taking other's list reference.
            HierarchyFields = CloneListUtils.CloneList(other.HierarchyFields, new List<AdHocHierarchyGlobalFilterField>());
        }

        public AdHocHierarchyGlobalFilter(IReadOnlyDictionary<string, object> json) : base(json)
        {
            // Set before the key check, so JSON without "HierarchyFields" gives an empty list, not
            // null.
            HierarchyFields = new List<AdHocHierarchyGlobalFilterField>();
            if (JsonUtility.ContainsKey(json, "HierarchyFields"))
            {
                var hierarchyFieldsArray = NativeDataLayerUtility.GetJsonList(json, "HierarchyFields");
                for (int i = 0, n = hierarchyFieldsArray.Count; i < n; i++)
                {
                    // Each element is parsed by the field's JSON constructor in array order.
                    HierarchyFields.Add(new AdHocHierarchyGlobalFilterField(NativeDataLayerUtility.GetJsonObject(hierarchyFieldsArray[i])));
                }
            }
        }


        public override object Clone()
        {
            return new AdHocHierarchyGlobalFilter(this);
        }

        public override Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            // Records the concrete class name. Loaders in this model, such as BandBase.FromJson
            // and BaseColumnSpec.FromJson, pick a subclass by switching on a "_type" key.
            JsonUtility.SaveObject(dictionary, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(dictionary, "Id", Id);
            JsonUtility.SaveObject(dictionary, "Title", Title);
            JsonUtility.SaveBool(dictionary, "IsHidden", IsHidden);
            JsonUtility.SaveBool(dictionary, "IsDynamic", IsDynamic);
            JsonUtility.SaveBool(dictionary, "AllowMultipleSelection", AllowMultipleSelection);
            JsonUtility.SaveBool(dictionary, "AllowEmptySelection", AllowEmptySelection);
            JsonUtility.SaveBool(dictionary, "SortByLabel", SortByLabel);
            JsonUtility.SaveBool(dictionary, "IsReadOnly", IsReadOnly);
            JsonUtility.SaveContainer(dictionary, "SelectedItems", SelectedItems);
            JsonUtility.SaveObject(dictionary, "MetadataId", MetadataId);
            // DataSpec is stored as a nested JSON object, unlike the plain values around it.
            JsonUtility.SaveJsonObject(dictionary, "DataSpec", DataSpec);
            JsonUtility.SaveObject(dictionary, "SelectedFieldName", SelectedFieldName);
            JsonUtility.SaveContainer(dictionary, "HierarchyFields", HierarchyFields);
            JsonUtility.SaveObject(dictionary, "CrossFilteringSourceWidgetId", CrossFilteringSourceWidgetId);
            return dictionary;
        }
    }
}
