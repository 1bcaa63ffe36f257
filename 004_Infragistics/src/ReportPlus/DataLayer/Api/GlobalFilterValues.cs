/*
 * Models the values a dashboard filter offers and their JSON round trip. A flat value is a label
 * plus a typed dictionary of field values. The hierarchical kind adds a level name and the chain
 * of values above it, and it tags its JSON with "_type". GlobalFilterValuesResult uses that tag to
 * tell the two kinds apart when reading its Values list. The result also carries the list of
 * included field names.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    /// <summary>
    /// One value offered by a dashboard (global) filter: its label and the field values of the
    /// row it stands for.
    /// </summary>
    public class GlobalFilterValue : IJSONSerializable
    {
        public string Label { get; set; }

        public NativeTypedDictionary Values { get; set; }

        public GlobalFilterValue()
        {
        }

        /// <summary>
        /// Reads Label and Values from the same keys that ToJson writes, so a value survives a
        /// round trip.
        /// </summary>
        public GlobalFilterValue(IReadOnlyDictionary<string, object> json)
        {
            Label = JsonUtility.LoadString(json, "Label");
            Values = JsonUtility.LoadTypedDictionary(json, "Values");
        }

        public virtual Dictionary<string, object> ToJson()
        {
            var json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "Label", Label);
            JsonUtility.SaveContainer(json, "Values", Values);
            return json;
        }

        /// <summary>
        /// Anything that formats the value with ToString shows its label; the result is null when
        /// Label is unset.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }
    }

    /// <summary>
    /// A value of a hierarchical filter, with its level and the path of values above it.
    /// </summary>
    public class HierarchicalGlobalFilterValue : GlobalFilterValue
    {
        public string LevelName { get; set; }

        public List<GlobalFilterValue> Path { get; set; }

        public HierarchicalGlobalFilterValue()
        {
        }

        public HierarchicalGlobalFilterValue(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            LevelName = JsonUtility.LoadString(json, "LevelName");
            // Path stays null when the key is absent. Each entry is read as a plain
            // GlobalFilterValue, so an entry's own "_type", level name or path is not restored.
            if (JsonUtility.ContainsKey(json, "Path"))
            {
                Path = new List<GlobalFilterValue>();
                CPList list = NativeDataLayerUtility.GetJsonList(json, "Path");
                for (int i = 0; i < list.Count; i++)
                {
                    Path.Add(new GlobalFilterValue(NativeDataLayerUtility.GetJsonObject(list[i])));
                }
            }
        }

        public override Dictionary<string, object> ToJson()
        {
            var json = base.ToJson();
            // This tag is the exact string GlobalFilterValuesResult compares against when reading;
            // changing either side makes hierarchical values come back as plain ones.
            JsonUtility.SaveObject(json, "_type", "HierarchicalGlobalFilterValue");
            JsonUtility.SaveObject(json, "LevelName", LevelName);
            JsonUtility.SaveContainer(json, "Path", Path);
            return json;
        }
    }

    /// <summary>
    /// The values of a dashboard filter and the fields each value carries.
    /// </summary>
    public class GlobalFilterValuesResult : BaseDataResult
    {
        public List<GlobalFilterValue> Values { get; set; }

        public List<string> IncludedFields { get; set; }

        public GlobalFilterValuesResult() : base()
        {
            Values = new List<GlobalFilterValue>();
        }

        /// <summary>
        /// Entries tagged "HierarchicalGlobalFilterValue" become HierarchicalGlobalFilterValue.
        /// </summary>
        public GlobalFilterValuesResult(Dictionary<String, Object> json) : base(json)
        {
            // Values starts empty before the key check, so a result with no "Values" key has an
            // empty list rather than null.
            Values = new List<GlobalFilterValue>();
            if (JsonUtility.ContainsKey(json, "Values"))
            {
                CPList list = NativeDataLayerUtility.GetJsonList(json, "Values");
                for (int i = 0; i < list.Count; i++)
                {
                    IReadOnlyDictionary<string, object> valueJson = NativeDataLayerUtility.GetJsonObject(list[i]);
                    // Entries are dispatched by their "_type" tag; anything else, including a
                    // missing tag, is read as a plain value.
                    if (JsonUtility.LoadString(valueJson, "_type") == "HierarchicalGlobalFilterValue")
                        Values.Add(new HierarchicalGlobalFilterValue(valueJson));
                    else
                        Values.Add(new GlobalFilterValue(valueJson));
                }
            }
            // IncludedFields has no default, unlike Values; the parameterless constructor leaves
            // it null.
            IncludedFields = JsonUtility.LoadStringList(json, "IncludedFields");
        }

        /// <summary>
        /// Appends Values and IncludedFields to the base result's JSON; each value writes itself,
        /// and hierarchical ones include their tag.
        /// </summary>
        public override Dictionary<String, Object> ToJson()
        {
            var json = base.ToJson();
            JsonUtility.SaveContainer(json, "Values", Values);
            JsonUtility.SaveStringList(json, "IncludedFields", IncludedFields);
            return json;
        }
    }
}
