/*
 * Holds a named dashboard variable with a value type, a hidden flag and an untyped value. It
 * round-trips through JSON, with the type enum converted to and from a string by the dashboard
 * enum helpers. The copy constructor passes the value through CloneObject instead of assigning it.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class GlobalVariable : IDashboardModelObject, IJSONSerializable
    {
        public string Name { get; set; }

        public bool IsHidden { get; set; }

        public DashboardGlobalVariableValueType Type { get; set; }

        public object Value { get; set; }

        public GlobalVariable()
        {
            // A new variable defaults to the String type, and its Value starts as null.
            Type = DashboardGlobalVariableValueType.String;
        }

        public GlobalVariable(GlobalVariable other)
        {
            Name = other.Name;
            IsHidden = other.IsHidden;
            Type = other.Type;
            // Value is untyped, so it goes through the generic CloneObject helper rather than a
            // type-specific copy.
            Value = CloneUtils.CloneObject(other.Value);
        }

        public GlobalVariable(IReadOnlyDictionary<string, object> json)
        {
            Name = JsonUtility.LoadString(json, "Name");
            IsHidden = JsonUtility.LoadBool(json, "IsHidden");
            // Type is kept as a string in JSON and mapped to the enum here.
            // WriteGlobalVariableValueType in ToJson does the reverse step.
            Type = DashboardEnumDeserialization.ReadGlobalVariableValueType(JsonUtility.LoadString(json, "Type"));
            Value = JsonUtility.LoadObject(json, "Value");
        }

        public virtual object Clone()
        {
            return new GlobalVariable(this);
        }

        public virtual Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            JsonUtility.SaveObject(result, "Name", Name);
            JsonUtility.SaveBool(result, "IsHidden", IsHidden);
            JsonUtility.SaveObject(result, "Type", DashboardEnumSerialization.WriteGlobalVariableValueType(Type));
            // Value is written with SaveJsonObject, while Name and Type use SaveObject.
            JsonUtility.SaveJsonObject(result, "Value", Value);

            return result;
        }

        public static GlobalVariable FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new GlobalVariable(json);
        }
    }
}
