/*
 * Holds the flags that every data query result shares and converts them to and from a string-keyed
 * dictionary form of JSON. ValuesResult extends both directions with a list of filter values. Its
 * loading constructor runs the base one first, and its ToJson starts from the base dictionary and
 * adds "Values" to it, so base and derived keys must not collide.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    public abstract class BaseDataResult
    {
        public Boolean IsDataTruncated { get; set; }
        public DashboardDataType ItemType { get; set; }
        public Boolean IsHierarchical { get; set; }
        public Boolean IsHierarchyLastLevel { get; set; }

        public BaseDataResult()
        {
        }
        /// <summary>
        /// ItemType is stored as a string and read through
        /// DashboardEnumDeserialization.ReadDataType, while ToJson writes it with the matching
        /// WriteDataType, so the two must stay in step for a round trip.
        /// </summary>
        public BaseDataResult(Dictionary<String, Object> json)
        {
            IsDataTruncated = JsonUtility.LoadBool(json, "IsDataTruncated");
            IsHierarchical = JsonUtility.LoadBool(json, "IsHierarchical");
            IsHierarchyLastLevel = JsonUtility.LoadBool(json, "IsHierarchyLastLevel");
            ItemType = DashboardEnumDeserialization.ReadDataType(JsonUtility.LoadString(json, "ItemType"));
        }

        public virtual Dictionary<String, Object> ToJson()
        {
            Dictionary<String, Object> result = new Dictionary<String, Object>();

            JsonUtility.SaveBool(result, "IsDataTruncated", IsDataTruncated);
            JsonUtility.SaveBool(result, "IsHierarchical", IsHierarchical);
            JsonUtility.SaveBool(result, "IsHierarchyLastLevel", IsHierarchyLastLevel);
            JsonUtility.SaveObject(result, "ItemType", DashboardEnumSerialization.WriteDataType(ItemType));

            return result;
        }
    }

    public class ValuesResult : BaseDataResult
    {
        public List<FilterValue> Values { get; set; }

        public ValuesResult() : base()
        {
            Values = new List<FilterValue>();
        }

        public ValuesResult(Dictionary<String, Object> json) : base(json)
        {
            // Values is created before the key check, so a result loaded without a "Values" key
            // has an empty list rather than null.
            Values = new List<FilterValue>();
            if (JsonUtility.ContainsKey(json, "Values"))
            {
                CPList list = NativeDataLayerUtility.GetJsonList(json, "Values");
                // i holds the count once and j is the index.
                for (int i = list.Count, j = 0; j < i; j++)
                {
                    IReadOnlyDictionary<string, object> filterValueJson = NativeDataLayerUtility.GetJsonObject(list[j]);
                    // An entry becomes a HierarchicalFilterValue only when its "_type" is exactly
                    // that string; a missing or different tag gives a plain FilterValue.
                    if (JsonUtility.ContainsKey(filterValueJson, "_type") && JsonUtility.LoadString(filterValueJson, "_type") == "HierarchicalFilterValue")
                    {
                        Values.Add(new HierarchicalFilterValue(filterValueJson));
                    }
                    else
                    {
                        Values.Add(new FilterValue(filterValueJson));                        

                    }

                }
            }
        }

        public override Dictionary<String, Object> ToJson()
        {
            var json = base.ToJson();

            JsonUtility.SaveContainer(json, "Values", Values);

            return json;

        }
    }
}
