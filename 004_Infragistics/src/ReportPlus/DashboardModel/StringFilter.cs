using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Text filter: RuleType picks the condition and Value is the operand. The base filter data is
	/// saved alongside them.
	/// </summary>
	public class StringFilter : Filter
    {
		/// <summary>
		/// Type of filter condition
		/// </summary>
		public DashboardStringRuleType RuleType { get; set; }

		/// <summary>
		/// Value to filter. Use this property when <see cref="RuleType"/> is not set to None and ignored otherwise. If not set, testing condition applies for absent values
		/// </summary>
		public string Value { get; set; }

		/// <summary>
		/// Constructs a new instance of StringFilter
		/// </summary>
		public StringFilter()
		{
			// Value is left null. According to the Value doc, an unset value makes the rule test
			// for absent values.
			RuleType = DashboardStringRuleType.None;
		}

		/// <summary>
		/// Constructs a deep clone copy of specified <see cref="StringFilter"/>
		/// </summary>
		/// <param name="other">String filter to clone</param>
		public StringFilter(StringFilter other): base(other)
		{
			RuleType = other.RuleType;
			// Strings are immutable, so sharing the reference gives an independent copy.
			Value = other.Value;
		}

		/// <summary>
		/// Constructs a new instance of <see cref="StringFilter"/> from JSON
		/// </summary>
		/// <param name="json">JSON to deserialize from</param>
		public StringFilter(IReadOnlyDictionary<string, object> json): base(json)
		{
			RuleType = DashboardEnumDeserialization.ReadStringRuleType(JsonUtility.LoadString(json, "RuleType"));
			Value = JsonUtility.LoadString(json, "Value");
		}

		/// <summary>
		/// Returns deep clone of this instance
		/// </summary>
		///<returns>The cloned instance</returns>
	    public virtual object Clone()
	    {
		    return new StringFilter(this);
	    }

		/// <summary>
		/// Serializes the object to JSON
		/// </summary>
		/// <returns>Object serialized to JSON</returns>
		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();

			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			// The base filter's FilterType and SelectedValues are written here by hand. They must
			// stay in step with what the base JSON constructor reads.
			JsonUtility.SaveObject(json, "FilterType", DashboardEnumSerialization.WriteFilterEnumType(FilterType));
			JsonUtility.SaveContainer(json, "SelectedValues", SelectedValues);
			JsonUtility.SaveObject(json, "RuleType", DashboardEnumSerialization.WriteStringRuleType(RuleType));
			JsonUtility.SaveObject(json, "Value", Value);

			return json;
		}
	}
}
