/*
 * Abstract base for the target side of a Binding, holding the Id of a global filter. FromJson maps
 * three "_type" values, for data-based filters, date filters and global variables, to their target
 * classes and returns null otherwise. The copy and JSON constructors here do not set
 * GlobalFilterId.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public abstract class BindingTarget : IJSONSerializable {
        public string GlobalFilterId { get; set; }

        protected BindingTarget() {
        }

        protected BindingTarget(BindingTarget other) {
        }

        protected BindingTarget(IReadOnlyDictionary<string, object> json) {
        }

        public static BindingTarget FromJson(
            IReadOnlyDictionary<string, object> json) {
            string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
            if (type == "DataBasedGlobalFilterBindingTargetType")
                return new DataBasedGlobalFilterBindingTarget(json);
            else if (type == "DateGlobalFilterBindingTargetType")
                return new DateGlobalFilterBindingTarget(json);
            else if (type == "GlobalVariableBindingTargetType")
                return new GlobalVariableBindingTarget(json);
            else
                return null;
        }

        public abstract Dictionary<string, object> ToJson();
    }
}
