/*
 * Holds an alias, a DataSpec and a list of JoinCondition objects for an additional table. The copy
 * constructor clones DataSpec with CloneUtils and the conditions with CloneListUtils. The JSON
 * constructor parses a nested "DataSpec" object and a "JoinConditions" array. ToJson writes back
 * the same three keys.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class AdditionalTable: IDashboardModelObject, IJSONSerializable
    {

        public string Alias { get; set; }
        public DataSpec DataSpec { get; set; }
        public List<JoinCondition> JoinConditions { get; set; }

        public AdditionalTable()
        {
            JoinConditions = new List<JoinCondition>();
        }

        public AdditionalTable(AdditionalTable other)
        {
            Alias = other.Alias;
            // The cast assumes CloneObject hands back a DataSpec when given one.
            DataSpec = (DataSpec)CloneUtils.CloneObject(other.DataSpec);
            JoinConditions = CloneListUtils.CloneList(other.JoinConditions, new List<JoinCondition>());
        }

        public AdditionalTable(IReadOnlyDictionary<string, object> json)
        {
            Alias = JsonUtility.LoadString(json, "Alias");
            // DataSpec is assigned only when the key is present; otherwise it stays null.
            if (JsonUtility.ContainsKey(json, "DataSpec"))
            {
                // Built through DataSpec.FromJson rather than a constructor; the type is named in
                // full so that it reads apart from the DataSpec property.
                DataSpec = Infragistics.ReportPlus.DashboardModel.DataSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataSpec"]));
            }
            // Empty rather than null when "JoinConditions" is absent.
            JoinConditions = new List<JoinCondition>();
            if (JsonUtility.ContainsKey(json, "JoinConditions"))
            {
                var joinConditionsArray = NativeDataLayerUtility.GetJsonList(json, "JoinConditions");
                for (int i = 0, n = joinConditionsArray.Count; i < n; i++)
                {
                    // Each array element is parsed by JoinCondition's JSON constructor in the
                    // order given.
                    JoinConditions.Add(new JoinCondition(NativeDataLayerUtility.GetJsonObject(joinConditionsArray[i])));
                }
            }
        }


        public virtual object Clone()
        {
            return new AdditionalTable(this);
        }

        public virtual Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            JsonUtility.SaveObject(dictionary, "Alias", Alias);
            JsonUtility.SaveJsonObject(dictionary, "DataSpec", DataSpec);
            JsonUtility.SaveContainer(dictionary, "JoinConditions", JoinConditions);
            return dictionary;
        }

        public static AdditionalTable FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new AdditionalTable(json);
        }
    }
}
