/*
 * Links a BindingSource to a BindingTarget through a global filter operator. Both ends are
 * abstract types, so they are parsed through their own FromJson factories and copied through
 * CloneUtils.CloneObject. The operator is stored in JSON as a string through the dashboard enum
 * serialization helpers.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class Binding : IDashboardModelObject {
        public BindingSource Source {
            get;
            set;
        }

        public DashboardGlobalFilterBindingOperatorType Operator {
            get;
            set;
        }

        public BindingTarget Target {
            get;
            set;
        }

        /// <summary>
        /// A new binding uses the Equals operator, with Source and Target left null.
        /// </summary>
        public Binding() {
            this.Operator = DashboardGlobalFilterBindingOperatorType.Equals;
        }

        public Binding(Binding other) {
            this.Source = (BindingSource)CloneUtils.CloneObject(other.Source);
            this.Operator = other.Operator;
            this.Target = (BindingTarget)CloneUtils.CloneObject(other.Target);
        }

        /// <summary>
        /// Source and Target stay null when their keys are absent or their "_type" is not
        /// recognized by the factory. Operator is always read, through
        /// ReadGlobalFilterBindingOperatorType, from the string stored under "Operator".
        /// </summary>
        public Binding(IReadOnlyDictionary<string, object> json) {
            if (JsonUtility.ContainsKey(json, "Source")) {
                Source = BindingSource.FromJson((IReadOnlyDictionary<string, object>)NativeDataLayerUtility.GetJsonObject(json["Source"]));
            }
            Operator = DashboardEnumDeserialization.ReadGlobalFilterBindingOperatorType(JsonUtility.LoadString(json, "Operator"));
            if (JsonUtility.ContainsKey(json, "Target")) {
                Target = BindingTarget.FromJson((IReadOnlyDictionary<string, object>)NativeDataLayerUtility.GetJsonObject(json["Target"]));
            }
        }

        public virtual object Clone() {
            return new Binding(this);
        }

        /// <summary>
        /// Uses the same three keys that the JSON constructor reads; Source and Target are written
        /// through SaveJsonObject.
        /// </summary>
        public virtual Dictionary<string, object> ToJson() {
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveJsonObject(json, "Source", this.Source);
            JsonUtility.SaveObject(json, "Operator", DashboardEnumSerialization.WriteGlobalFilterBindingOperatorType(this.Operator));
            JsonUtility.SaveJsonObject(json, "Target", this.Target);
            return json;
        }

        public static Binding FromJson(IReadOnlyDictionary<string, object> json) {            
            return new Binding(json);
        }
    }
}
