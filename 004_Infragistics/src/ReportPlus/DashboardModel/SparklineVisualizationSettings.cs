using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Sparkline settings: whether the difference between the last two values is shown.
	/// </summary>
	public class SparklineVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
	{
		public bool ShowDifference { get; set; }

		public SparklineVisualizationSettings()
		{
		}

		public SparklineVisualizationSettings(SparklineVisualizationSettings other)
			: base(other)
		{
			ShowDifference = other.ShowDifference;
		}

		public SparklineVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			ShowDifference = JsonUtility.LoadBool(json, "ShowDifference");
		}

		public virtual object Clone()
		{
			return new SparklineVisualizationSettings(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "VisualizationType", VisualizationType);
			JsonUtility.SaveBool(json, "ShowDifference", ShowDifference);
			return json;
		}
	}
}
