/*
 * Acts as a binding target that points at a global variable by name, with copy, JSON load and JSON
 * save paths. ToJson writes only the class type name and GlobalVariableName, without calling
 * base.ToJson.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class GlobalVariableBindingTarget : BindingTarget
    {
        public string GlobalVariableName { get; set; }

        public GlobalVariableBindingTarget()
        {
        }

        public GlobalVariableBindingTarget(GlobalVariableBindingTarget other)
            : base(other)
        {
            GlobalVariableName = other.GlobalVariableName;
        }

        public GlobalVariableBindingTarget(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // The base JSON constructor runs first on the same dictionary, and this constructor
            // only adds the variable name.
            GlobalVariableName = JsonUtility.LoadString(json, "GlobalVariableName");
        }

        public virtual object Clone()
        {
            return new GlobalVariableBindingTarget(this);
        }

        public override Dictionary<string, object> ToJson()
        {
            var result = new Dictionary<string, object>();

            JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(result, "GlobalVariableName", GlobalVariableName);

            return result;
        }
    }
}
