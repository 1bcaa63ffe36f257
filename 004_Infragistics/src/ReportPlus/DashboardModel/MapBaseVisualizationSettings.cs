/*
 * Shared base for the map settings: it keeps the map kind, the names of the location columns, the
 * displayed label and value columns, and the value color. It is abstract and writes no JSON
 * itself. Subclasses pass copy and JSON input down through the protected constructors, which fill
 * these fields after VisualizationSettings has read its own.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Settings shared by the map visualizations: the map kind and the columns that give the
	/// location, the label and the value (with its color).
	/// </summary>
	public abstract class MapBaseVisualizationSettings : VisualizationSettings
	{
		public DashboardMapVisualizationType MapType { get; set; }
		public string LatitudeColumnName { get; set; }
		public string LongitudeColumnName { get; set; }
		public string LatitudeLongitudeColumnName { get; set; }
		public string DisplayColumnName { get; set; }
		public string DisplayValueColumnName { get; set; }
		public string DisplayValueColor { get; set; }

		protected MapBaseVisualizationSettings()
		{
		}

		protected MapBaseVisualizationSettings(MapBaseVisualizationSettings other)
			: base(other)
		{
			MapType = other.MapType;
			LatitudeColumnName = other.LatitudeColumnName;
			LongitudeColumnName = other.LongitudeColumnName;
			LatitudeLongitudeColumnName = other.LatitudeLongitudeColumnName;
			DisplayColumnName = other.DisplayColumnName;
			DisplayValueColumnName = other.DisplayValueColumnName;
			DisplayValueColor = other.DisplayValueColor;
		}

		protected MapBaseVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			// MapType is read as text and mapped to the enum; the other six are plain strings
			// looked up by key, so a subclass's ToJson must write them under these same keys for a
			// saved map to load back with its columns.
			MapType = DashboardEnumDeserialization.ReadMapVisualizationType(JsonUtility.LoadString(json, "MapType"));
			LatitudeColumnName = JsonUtility.LoadString(json, "LatitudeColumnName");
			LongitudeColumnName = JsonUtility.LoadString(json, "LongitudeColumnName");
			LatitudeLongitudeColumnName = JsonUtility.LoadString(json, "LatitudeLongitudeColumnName");
			DisplayColumnName = JsonUtility.LoadString(json, "DisplayColumnName");
			DisplayValueColumnName = JsonUtility.LoadString(json, "DisplayValueColumnName");
			DisplayValueColor = JsonUtility.LoadString(json, "DisplayValueColor");
		}
	}
}
