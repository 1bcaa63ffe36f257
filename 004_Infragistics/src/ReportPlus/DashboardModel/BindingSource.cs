/*
 * Abstract base for the source side of a Binding. FromJson maps "FieldBindingSourceType" to
 * FieldBindingSource and "ParameterBindingSourceType" to ParameterBindingSource, and returns null
 * for any other or missing type.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public abstract class BindingSource : IJSONSerializable {
        public static BindingSource FromJson(
            IReadOnlyDictionary<string, object> json) {
            string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
            if (type == "FieldBindingSourceType")
                return new FieldBindingSource(json);
            else if (type == "ParameterBindingSourceType")
                return new ParameterBindingSource(json);
            else
                return null;
        }

        /// <summary>
        /// None of the three constructors sets any state at this level.
        /// </summary>
        protected BindingSource() {
        }

        protected BindingSource(BindingSource other) {
        }

        protected BindingSource(IReadOnlyDictionary<string, object> json) {
        }

        public abstract Dictionary<string, object> ToJson();
    }
}
