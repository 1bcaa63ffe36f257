using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Base of the number and date formatting specs: whether the spec overrides the default
	/// settings, and the locale to format with. FromJson picks the subclass from "_type".
	/// </summary>
	public abstract class FormattingSpec : IDashboardModelObject, IJSONSerializable
	{
		public bool OverrideDefaultSettings { get; set; }

		public string Locale { get; set; }

		protected FormattingSpec()
		{
		}

		protected FormattingSpec(FormattingSpec other)
		{
			OverrideDefaultSettings = other.OverrideDefaultSettings;
			Locale = other.Locale;
		}

		protected FormattingSpec(IReadOnlyDictionary<string, object> json)
		{
			OverrideDefaultSettings = JsonUtility.LoadBool(json, "OverrideDefaultSettings");
			Locale = JsonUtility.LoadString(json, "Locale");
		}

		public abstract Dictionary<string, object> ToJson();

		object IDashboardModelObject.Clone()
		{
			// Each subclass declares its own public Clone.
			return GetType().GetMethod("Clone", System.Type.EmptyTypes).Invoke(this, null);
		}

		/// <summary>
		/// Returns null for a missing or unknown "_type".
		/// </summary>
		public static FormattingSpec FromJson(IReadOnlyDictionary<string, object> json)
		{
			string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
			if (type == "NumberFormattingSpecType")
			{
				return new NumberFormattingSpec(json);
			}
			if (type == "DateFormattingSpecType")
			{
				return new DateFormattingSpec(json);
			}
			return null;
		}
	}
}
