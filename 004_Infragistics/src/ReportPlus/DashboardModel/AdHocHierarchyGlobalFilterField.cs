/*
 * Describes one field of an ad-hoc hierarchy global filter: the selected field name and a list of
 * additional field names. It follows the model's usual pattern of a default constructor, a copy
 * constructor for Clone and a JSON constructor for FromJson. ToJson writes back the same two keys
 * the JSON constructor reads.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class AdHocHierarchyGlobalFilterField: IDashboardModelObject, IJSONSerializable
    {

        public string SelectedFieldName { get; set; }
        public List<string> AdditionalFields { get; set; }

        public AdHocHierarchyGlobalFilterField()
        {
            AdditionalFields = new List<string>();
        }

        public AdHocHierarchyGlobalFilterField(AdHocHierarchyGlobalFilterField other)
        {
            SelectedFieldName = other.SelectedFieldName;
            // The names are copied into a newly created list through CloneListUtils instead of
            // sharing other's list reference.
            AdditionalFields = CloneListUtils.CloneList(other.AdditionalFields, new List<string>());
        }

        public AdHocHierarchyGlobalFilterField(IReadOnlyDictionary<string, object> json)
        {
            SelectedFieldName = JsonUtility.LoadString(json, "SelectedFieldName");
            // AdditionalFields is taken directly from LoadStringList; unlike the default
            // constructor, this constructor does not create an empty list itself.
            AdditionalFields = JsonUtility.LoadStringList(json, "AdditionalFields");
        }

        public virtual object Clone()
        {
            return new AdHocHierarchyGlobalFilterField(this);
        }

        public virtual Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            JsonUtility.SaveObject(dictionary, "SelectedFieldName", SelectedFieldName);
            JsonUtility.SaveStringList(dictionary, "AdditionalFields", AdditionalFields);
            return dictionary;
        }

        public static AdHocHierarchyGlobalFilterField FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new AdHocHierarchyGlobalFilterField(json);
        }
    }
}
