/*
 * Holds three switches for a sparkline's difference display and carries them through copying and
 * JSON alongside the base VisualizationSettings fields. Clone goes through the copy constructor,
 * and ToJson writes the same keys the JSON constructor reads.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Sparkline settings: whether the difference between the last two values is shown, and how.
	/// </summary>
	public class SparklineVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
	{
		public bool ShowDifference { get; set; }

		public bool ShowLastTwoValues { get; set; }

		public bool PositiveIsRed { get; set; }

		public SparklineVisualizationSettings()
		{
		}

		public SparklineVisualizationSettings(SparklineVisualizationSettings other)
			: base(other)
		{
			ShowDifference = other.ShowDifference;
			ShowLastTwoValues = other.ShowLastTwoValues;
			PositiveIsRed = other.PositiveIsRed;
		}

		/// <summary>
		/// Each flag is read by its own key with the two-argument LoadBool, so a sparkline whose
		/// JSON lacks a key gets whatever that helper returns for a missing key.
		/// </summary>
		public SparklineVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			ShowDifference = JsonUtility.LoadBool(json, "ShowDifference");
			ShowLastTwoValues = JsonUtility.LoadBool(json, "ShowLastTwoValues");
			PositiveIsRed = JsonUtility.LoadBool(json, "PositiveIsRed");
		}

		public virtual object Clone()
		{
			return new SparklineVisualizationSettings(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			// The type name and the inherited VisualizationType are written before the three
			// flags, as in the other settings classes here.
			JsonUtility.SaveObject(json, "VisualizationType", VisualizationType);
			JsonUtility.SaveBool(json, "ShowDifference", ShowDifference);
			JsonUtility.SaveBool(json, "ShowLastTwoValues", ShowLastTwoValues);
			JsonUtility.SaveBool(json, "PositiveIsRed", PositiveIsRed);
			return json;
		}
	}
}
