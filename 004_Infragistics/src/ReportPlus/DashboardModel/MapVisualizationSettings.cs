/*
 * Extends the shared map settings with a location type, which defaults to geocoding, and the name
 * of a geolocation column. It provides the usual default, copy and JSON constructors.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class MapVisualizationSettings : MapBaseVisualizationSettings, IDashboardModelObject, IJSONSerializable
	{
		public DashboardMapLocationType LocationType { get; set; }

		public string GeolocationColumnName { get; set; }

		public MapVisualizationSettings()
		{
			this.LocationType = DashboardMapLocationType.Geocoding;
		}

		public MapVisualizationSettings(MapVisualizationSettings other)
			: base(other)
		{
			this.LocationType = other.LocationType;
			this.GeolocationColumnName = other.GeolocationColumnName;
		}

		public MapVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			// The location type is stored as a string and converted by the map enum reader;
			// WriteMapLocationType performs the reverse conversion in ToJson.
			string locationType = JsonUtility.LoadString(json, "LocationType");
			this.LocationType = DashboardEnumDeserialization.ReadMapLocationType(locationType);
			this.GeolocationColumnName = JsonUtility.LoadString(json, "GeolocationColumnName");
		}

		public virtual object Clone()
		{
			return new MapVisualizationSettings(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			// ToJson does not call a base ToJson, so the inherited map fields (map type, latitude,
			// longitude, display columns and colour) are written here one by one. Any new base
			// field must be added here too, or it will not be saved.
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));

			JsonUtility.SaveObject(json, "VisualizationType", this.VisualizationType);
			JsonUtility.SaveObject(json, "MapType", DashboardEnumSerialization.WriteMapVisualizationType(this.MapType));

			JsonUtility.SaveObject(json, "LatitudeColumnName", this.LatitudeColumnName);
			JsonUtility.SaveObject(json, "LongitudeColumnName", this.LongitudeColumnName);
			JsonUtility.SaveObject(json, "LatitudeLongitudeColumnName", this.LatitudeLongitudeColumnName);
			JsonUtility.SaveObject(json, "DisplayColumnName", this.DisplayColumnName);
			JsonUtility.SaveObject(json, "DisplayValueColumnName", this.DisplayValueColumnName);
			JsonUtility.SaveObject(json, "DisplayValueColor", this.DisplayValueColor);

			JsonUtility.SaveObject(json, "LocationType", DashboardEnumSerialization.WriteMapLocationType(this.LocationType));
			JsonUtility.SaveObject(json, "GeolocationColumnName", this.GeolocationColumnName);
			return json;
		}
	}
}
