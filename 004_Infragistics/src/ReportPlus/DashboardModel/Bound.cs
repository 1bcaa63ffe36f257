using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    // Summary:
    // How to compute the bound values.
#if DUPLICATE_DEFINITION // built from DashboardBoundValueType.cs
    public enum DashboardBoundValueType
    {
        NumberValue,
        MinMaxValue,
    }
#endif

    /// <summary>
    /// Bound for a visualization range. ValueType decides how it is computed, and Value may be
    /// null.
    /// </summary>
    public class Bound : IDashboardModelObject {

        //Summary:
        //          How to compute the bound values.
        public DashboardBoundValueType ValueType{get; set;}

        //Summary:
        //          The bound value. May be null.
        public System.Nullable<double> Value{get; set;}

        /// <summary>
        /// A new bound defaults to NumberValue with a null Value.
        /// </summary>
        public Bound() {
            this.ValueType = DashboardBoundValueType.NumberValue;
        }

        public Bound(Bound other) {
            this.ValueType = other.ValueType;
            this.Value = other.Value;
        }

        public Bound( IReadOnlyDictionary<string, object> json )
        {
            ValueType = DashboardEnumDeserialization.ReadBoundValueType(JsonUtility.LoadString(json, "ValueType"));
            // Value is optional; a missing key gives null.
            Value = JsonUtility.LoadOptionalDouble(json, "Value");
        }

        public virtual object Clone() {
            return new Bound(this);
        }

        public virtual Dictionary<string, object> ToJson() {
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "ValueType", DashboardEnumSerialization.WriteBoundValueType(this.ValueType));
            JsonUtility.SaveOptionalDouble(json, "Value", this.Value);
            return json;
        }

        public static Bound FromJson(
            IReadOnlyDictionary<string, object> json) {
            return new Bound(json);
        }
    }
}
