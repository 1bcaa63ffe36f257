/*
 * Holds the settings of a choropleth map visualization, the region and the color type, and moves
 * them between three forms: a copy of another instance, a JSON dictionary, and JSON again through
 * ToJson. The color type is stored as the string that DashboardEnumSerialization writes and is
 * read back through DashboardEnumDeserialization, so both sides must agree on that string.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Choropleth map settings: the map region and which end of the values gets the strongest
	/// color.
	/// </summary>
	public class ChoroplethMapVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
	{
		public string Region { get; set; }
		public DashboardChoroplethMapColorType ColorType { get; set; }

		public ChoroplethMapVisualizationSettings()
		{
		}

		public ChoroplethMapVisualizationSettings(ChoroplethMapVisualizationSettings other)
			: base(other)
		{
			Region = other.Region;
			ColorType = other.ColorType;
		}

		public ChoroplethMapVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			Region = JsonUtility.LoadString(json, "Region");
			ColorType = DashboardEnumDeserialization.ReadChoroplethMapColorType(JsonUtility.LoadString(json, "ColorType"));
		}

		public virtual object Clone()
		{
			return new ChoroplethMapVisualizationSettings(this);
		}

		/// <summary>
		/// Builds the dictionary itself rather than extending a base result, writing the type tag
		/// and VisualizationType next to the two properties of this class.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "VisualizationType", VisualizationType);
			JsonUtility.SaveObject(json, "Region", Region);
			JsonUtility.SaveObject(json, "ColorType", DashboardEnumSerialization.WriteChoroplethMapColorType(ColorType));
			return json;
		}
	}
}
