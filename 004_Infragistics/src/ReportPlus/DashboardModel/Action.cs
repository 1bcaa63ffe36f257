/*
 * Holds one dashboard action: a target kind, a title, a URL, a URL target and a list of
 * parameters, plus a ProcessedTitle that lives only in memory. An action is built in one of three
 * ways: by the default constructor, by the copy constructor that Clone uses, or by the JSON
 * constructor that FromJson uses. ToJson writes the same keys the JSON constructor reads.
 * ProcessedTitle is the exception: the copy constructor carries it over, but it is never read from
 * or written to JSON.
 */
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class Action : IDashboardModelObject, IJSONSerializable
    {
        public DashboardActionTargetType Type { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public DashboardUrlTargetType Target { get; set; }
        public List<ActionParameter> Parameters { get; set; }

        public Action()
        {
            Parameters = new List<ActionParameter>();
            // A new action targets OpenDashboard until Type is changed.
            Type = DashboardActionTargetType.OpenDashboard;
        }

        public Action(Action other)
        {
            Type = other.Type;
            Title = other.Title;
            Url = other.Url;
            Target = other.Target;
            // CloneListUtils copies the parameters into a newly created list, so the copy does not
            // take other's list reference directly.
            Parameters = CloneListUtils.CloneList(other.Parameters, new List<ActionParameter>());
            // Runs after the saved fields are copied, so ProcessedTitle also survives Clone even
            // though it has no JSON key.
            CopyAdditionalProperties(other);
        }

        public Action(IReadOnlyDictionary<string, object> json)
        {
            Type = DashboardEnumDeserialization.ReadActionTargetType(JsonUtility.LoadString(json, "Type"));
            Title = JsonUtility.LoadString(json, "Title");
            Url = JsonUtility.LoadString(json, "Url");
            Target = DashboardEnumDeserialization.ReadUrlTargetType(JsonUtility.LoadString(json, "Target"));
            // Starts empty and stays empty when there is no "Parameters" key, so Parameters is
            // never left null after loading.
            Parameters = new List<ActionParameter>();
            if (JsonUtility.ContainsKey(json, "Parameters"))
            {
                var parametersArray = NativeDataLayerUtility.GetJsonList(json, "Parameters");
                for (int i = 0, n = parametersArray.Count; i < n; i++)
                {
                    // Each array element is turned into a dictionary and parsed by the
                    // ActionParameter JSON constructor, keeping the array order.
                    Parameters.Add(new ActionParameter(NativeDataLayerUtility.GetJsonObject(parametersArray[i])));
                }
            }
        }

        public virtual object Clone()
        {
            return new Action(this);
        }

        public virtual Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            JsonUtility.SaveObject(dictionary, "Type", DashboardEnumSerialization.WriteActionTargetType(Type));
            JsonUtility.SaveObject(dictionary, "Title", Title);
            JsonUtility.SaveObject(dictionary, "Url", Url);
            JsonUtility.SaveObject(dictionary, "Target", DashboardEnumSerialization.WriteUrlTargetType(Target));
            JsonUtility.SaveContainer(dictionary, "Parameters", Parameters);
            return dictionary;
        }

        public static Action FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new Action(json);
        }

        /// <summary>
        /// Not touched by the JSON constructor or ToJson; only CopyAdditionalProperties copies it,
        /// during cloning.
        /// </summary>
        public string ProcessedTitle { get; set; }

        private void CopyAdditionalProperties(Action other)
        {
            ProcessedTitle = other.ProcessedTitle;
        }
    }
}
