/*
 * Represents one selected entry of a global filter as a typed field-value dictionary plus a list
 * of strings for the expansion path. It supports copying, loading from JSON and saving to JSON
 * under the keys FieldValues and ExpansionPath.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class GlobalFilterSelectedItem : IDashboardModelObject, IJSONSerializable
    {
        public NativeTypedDictionary FieldValues { get; set; }

        public List<string> ExpansionPath { get; set; }

        public GlobalFilterSelectedItem()
        {
            FieldValues = new NativeTypedDictionary();
            ExpansionPath = new List<string>();
        }

        public GlobalFilterSelectedItem(GlobalFilterSelectedItem other)
        {
            // The expansion path is copied into a fresh List, so the copy does not share the
            // source's list.
            FieldValues = CloneUtils.CloneDictionary(other.FieldValues);
            ExpansionPath = CloneListUtils.CloneList(other.ExpansionPath, new List<string>());
        }

        public GlobalFilterSelectedItem(IReadOnlyDictionary<string, object> json)
        {
            // Unlike the parameterless constructor, nothing here forces non-null collections; the
            // results of the JsonUtility loaders are stored directly.
            FieldValues = JsonUtility.LoadTypedDictionary(json, "FieldValues");
            ExpansionPath = JsonUtility.LoadStringList(json, "ExpansionPath");
        }

        public virtual object Clone()
        {
            return new GlobalFilterSelectedItem(this);
        }

        public virtual Dictionary<string, object> ToJson()
        {
            var result = new Dictionary<string, object>();

            JsonUtility.SaveContainer(result, "FieldValues", FieldValues);
            JsonUtility.SaveStringList(result, "ExpansionPath", ExpansionPath);

            return result;
        }

        public static GlobalFilterSelectedItem FromJson(IReadOnlyDictionary<string, object> json)
        {
            // This always builds a plain GlobalFilterSelectedItem, with no type dispatch as in
            // GlobalFilter.FromJson.
            return new GlobalFilterSelectedItem(json);
        }
    }
}
