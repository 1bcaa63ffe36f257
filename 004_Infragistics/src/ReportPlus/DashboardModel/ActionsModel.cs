/*
 * Groups the actions that one trigger fires: a Trigger value, SelectRow by default, and an ordered
 * list of Action objects. The JSON constructor, used by FromJson, reads Trigger and parses each
 * element of the "Actions" array through Action's JSON constructor. ToJson writes back the same
 * two keys. Clone goes through the copy constructor, which copies the list with CloneListUtils.
 */
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class ActionsModel : IDashboardModelObject, IJSONSerializable
    {
        public DashboardActionTriggerType Trigger { get; set; }
        public List<Action> Actions { get; set; }

        public ActionsModel()
        {
            Actions = new List<Action>();
            Trigger = DashboardActionTriggerType.SelectRow;
        }

        public ActionsModel(ActionsModel other)
        {
            Trigger = other.Trigger;
            Actions = CloneListUtils.CloneList(other.Actions, new List<Action>());
        }

        public ActionsModel(IReadOnlyDictionary<string, object> json)
        {
            Trigger = DashboardEnumDeserialization.ReadActionTriggerType(JsonUtility.LoadString(json, "Trigger"));
            // Set to an empty list before the key check, so a JSON object without "Actions" yields
            // an empty list rather than null.
            Actions = new List<Action>();
            if (JsonUtility.ContainsKey(json, "Actions"))
            {
                var actionsArray = NativeDataLayerUtility.GetJsonList(json, "Actions");
                for (int i = 0, n = actionsArray.Count; i < n; i++)
                {
                    // Array order is kept, so actions load in the order they were saved.
                    Actions.Add(new Action(NativeDataLayerUtility.GetJsonObject(actionsArray[i])));
                }
            }
        }

        
        public virtual object Clone()
        {
            return new ActionsModel(this);
        }

        public virtual Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            JsonUtility.SaveObject(dictionary, "Trigger", DashboardEnumSerialization.WriteActionTriggerType(Trigger));
            JsonUtility.SaveContainer(dictionary, "Actions", Actions);
            return dictionary;
        }

        public static ActionsModel FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new ActionsModel(json);
        }
    }
}
