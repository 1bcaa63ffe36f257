/*
 * Holds which gauge view to draw and the names of the columns that feed its label, value and
 * target, and carries them through copying and JSON. The copy and JSON constructors let
 * VisualizationSettings handle its own part first. ToJson writes the inherited VisualizationType
 * beside this class's four fields.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Gauge settings: the gauge kind and the label, value and target columns.
	/// </summary>
	public class GaugeVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
	{
		public DashboardGaugeViewType ViewType { get; set; }
		public string LabelColumnName { get; set; }
		public string ValueColumnName { get; set; }
		public string TargetColumnName { get; set; }

		public GaugeVisualizationSettings()
		{
		}

		/// <summary>
		/// The column names are strings, so copying the references is enough for the copy to keep
		/// its own values when either object is later changed.
		/// </summary>
		public GaugeVisualizationSettings(GaugeVisualizationSettings other)
			: base(other)
		{
			ViewType = other.ViewType;
			LabelColumnName = other.LabelColumnName;
			ValueColumnName = other.ValueColumnName;
			TargetColumnName = other.TargetColumnName;
		}

		public GaugeVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			// ViewType is kept in JSON as a string and turned back into the enum here; ToJson uses
			// the matching DashboardEnumSerialization call, so the two must stay paired for a
			// saved gauge to reload with the same view.
			ViewType = DashboardEnumDeserialization.ReadGaugeViewType(JsonUtility.LoadString(json, "ViewType"));
			LabelColumnName = JsonUtility.LoadString(json, "LabelColumnName");
			ValueColumnName = JsonUtility.LoadString(json, "ValueColumnName");
			TargetColumnName = JsonUtility.LoadString(json, "TargetColumnName");
		}

		public virtual object Clone()
		{
			return new GaugeVisualizationSettings(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "VisualizationType", VisualizationType);
			JsonUtility.SaveObject(json, "ViewType", DashboardEnumSerialization.WriteGaugeViewType(ViewType));
			JsonUtility.SaveObject(json, "LabelColumnName", LabelColumnName);
			JsonUtility.SaveObject(json, "ValueColumnName", ValueColumnName);
			JsonUtility.SaveObject(json, "TargetColumnName", TargetColumnName);
			return json;
		}
	}
}
