/*
 * Keeps the names of the label and value columns a tree map reads, and carries them through
 * copying and JSON alongside the fields VisualizationSettings handles. Clone uses the copy
 * constructor.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Tree map settings: the label and value columns.
	/// </summary>
	public class TreeMapVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
	{
		public string LabelColumnName { get; set; }
		public string ValueColumnName { get; set; }

		public TreeMapVisualizationSettings()
		{
		}

		public TreeMapVisualizationSettings(TreeMapVisualizationSettings other)
			: base(other)
		{
			LabelColumnName = other.LabelColumnName;
			ValueColumnName = other.ValueColumnName;
		}

		public TreeMapVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			LabelColumnName = JsonUtility.LoadString(json, "LabelColumnName");
			ValueColumnName = JsonUtility.LoadString(json, "ValueColumnName");
		}

		public virtual object Clone()
		{
			return new TreeMapVisualizationSettings(this);
		}

		/// <summary>
		/// Writes _type, the inherited VisualizationType and the two column names under the same
		/// keys the JSON constructor reads, so a saved tree map loads back with its columns.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "VisualizationType", VisualizationType);
			JsonUtility.SaveObject(json, "LabelColumnName", LabelColumnName);
			JsonUtility.SaveObject(json, "ValueColumnName", ValueColumnName);
			return json;
		}
	}
}
