/*
 * Abstract base for per-field settings that can be serialized to JSON. Its static FromJson chooses
 * a concrete subclass from the "_type" tag.
 */
#region - Namespaces -

using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

#endregion - Namespaces -

namespace Infragistics.ReportPlus.DashboardModel
{
	public abstract class FieldSettings : IJSONSerializable
	{
		public abstract Dictionary<string, object> ToJson();
		protected FieldSettings()
		{
		}

		protected FieldSettings(FieldSettings other)
		{
		}
		protected FieldSettings(IReadOnlyDictionary<string, object> json)
		{
		}

		/// <summary>
		/// Only the "DateTimeFieldSettingsType" tag produces an object. Any other tag, or a missing
		/// one, returns null.
		/// </summary>
		public static FieldSettings FromJson(IReadOnlyDictionary<string, object> json)
		{
			var type = json.ContainsKey("_type") ? (string)json["_type"] : null;
			if (type == "DateTimeFieldSettingsType")
			{
				return new DateTimeFieldSettings(json);
			}
			return null;
		}
	}
}
