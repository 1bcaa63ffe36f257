/*
 * A formatting spec for dates that adds a date format string to the base formatting settings, and
 * can be cloned or round-tripped through JSON.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class DateFormattingSpec : FormattingSpec, IDashboardModelObject, IJSONSerializable
	{
		public string DateFormat { get; set; }

		public DateFormattingSpec()
		{
		}

		public DateFormattingSpec(DateFormattingSpec other)
		: base(other)
		{
			this.DateFormat = other.DateFormat;
		}

		public DateFormattingSpec(IReadOnlyDictionary<string, object> json)
		: base(json)
		{
			this.DateFormat = JsonUtility.LoadString(json, "DateFormat");
		}

		public virtual object Clone()
		{
			return new DateFormattingSpec(this);
		}

		/// <summary>
		/// Writes the base OverrideDefaultSettings and Locale next to DateFormat, with "_type" set
		/// to the class name so the entry carries its concrete type.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveBool(json, "OverrideDefaultSettings", this.OverrideDefaultSettings);
			JsonUtility.SaveObject(json, "Locale", this.Locale);
			JsonUtility.SaveObject(json, "DateFormat", this.DateFormat);
			return json;
		}
	}
}
