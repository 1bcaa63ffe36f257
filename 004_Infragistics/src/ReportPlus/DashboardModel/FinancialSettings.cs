/*
 * Names the four fields that feed the open, high, low and close values of a financial chart, and
 * carries them through copying and JSON. The copy constructor, the JSON constructor and ToJson use
 * the same four keys, named like the properties. A property that is added or renamed must
 * therefore be changed in all three places.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// The open, high, low and close fields of a financial (candlestick or OHLC) chart.
	/// </summary>
	public class FinancialSettings : IDashboardModelObject, IJSONSerializable
	{
		public string FinancialOpenField { get; set; }
		public string FinancialHighField { get; set; }
		public string FinancialLowField { get; set; }
		public string FinancialCloseField { get; set; }

		public FinancialSettings()
		{
		}

		public FinancialSettings(FinancialSettings other)
		{
			FinancialOpenField = other.FinancialOpenField;
			FinancialHighField = other.FinancialHighField;
			FinancialLowField = other.FinancialLowField;
			FinancialCloseField = other.FinancialCloseField;
		}

		public FinancialSettings(IReadOnlyDictionary<string, object> json)
		{
			FinancialOpenField = JsonUtility.LoadString(json, "FinancialOpenField");
			FinancialHighField = JsonUtility.LoadString(json, "FinancialHighField");
			FinancialLowField = JsonUtility.LoadString(json, "FinancialLowField");
			FinancialCloseField = JsonUtility.LoadString(json, "FinancialCloseField");
		}

		public virtual object Clone()
		{
			return new FinancialSettings(this);
		}

		/// <summary>
		/// Writes no "_type" tag, so the dictionary is read back only by calling this class's JSON
		/// constructor directly.
		/// </summary>
		public virtual Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "FinancialOpenField", FinancialOpenField);
			JsonUtility.SaveObject(json, "FinancialHighField", FinancialHighField);
			JsonUtility.SaveObject(json, "FinancialLowField", FinancialLowField);
			JsonUtility.SaveObject(json, "FinancialCloseField", FinancialCloseField);
			return json;
		}
	}
}
