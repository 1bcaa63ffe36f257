/*
 * Keeps the scatter map's region, its colorization mode and an optional conditional formatting
 * spec. It carries them through copying and JSON alongside the fields VisualizationSettings
 * handles. Both non-default constructors let the base class fill its part first, and Clone goes
 * through the copy constructor.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Scatter map settings: the map region and how the points are colored (one color, a range
	/// or conditional formatting).
	/// </summary>
	public class ScatterMapVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
	{
		public string Region { get; set; }
		public DashboardScatterMapColorizationModeType ColorizationMode { get; set; }
		public ConditionalFormattingSpec ConditionalFormatting { get; set; }

		public ScatterMapVisualizationSettings()
		{
		}

		public ScatterMapVisualizationSettings(ScatterMapVisualizationSettings other)
			: base(other)
		{
			Region = other.Region;
			ColorizationMode = other.ColorizationMode;
			// The formatting spec is passed through CloneUtils.CloneObject, unlike the string and
			// the enum, which are assigned directly.
			ConditionalFormatting = (ConditionalFormattingSpec)CloneUtils.CloneObject(other.ConditionalFormatting);
		}

		public ScatterMapVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			Region = JsonUtility.LoadString(json, "Region");
			ColorizationMode = DashboardEnumDeserialization.ReadScatterMapColorizationModeType(JsonUtility.LoadString(json, "ColorizationMode"));
			// ConditionalFormatting stays null when the key is absent, so code reading it must
			// allow for a missing spec.
			if (JsonUtility.ContainsKey(json, "ConditionalFormatting"))
			{
				ConditionalFormatting = new ConditionalFormattingSpec(NativeDataLayerUtility.GetJsonObject(json["ConditionalFormatting"]));
			}
		}

		public virtual object Clone()
		{
			return new ScatterMapVisualizationSettings(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "VisualizationType", VisualizationType);
			JsonUtility.SaveObject(json, "Region", Region);
			// ColorizationMode is written as text and read back through the matching
			// DashboardEnumDeserialization call in the JSON constructor.
			JsonUtility.SaveObject(json, "ColorizationMode", DashboardEnumSerialization.WriteScatterMapColorizationModeType(ColorizationMode));
			JsonUtility.SaveJsonObject(json, "ConditionalFormatting", ConditionalFormatting);
			return json;
		}
	}
}
