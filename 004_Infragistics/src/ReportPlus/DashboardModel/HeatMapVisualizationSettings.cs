/*
 * Extends the shared map settings with a heat-map location type and a layers object, and moves
 * them between object, copy and JSON forms. The JSON constructor lets the base read its fields
 * first, then reads LocationType and, only when a "Layers" key exists, the layers. ToJson writes
 * the base map fields itself alongside these two, so a field added to the base must also be added
 * here to be saved.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class HeatMapVisualizationSettings : MapBaseVisualizationSettings{
		public DashboardHeatMapLocationType LocationType { get; set; }
		public HeatMapLayersSettings Layers { get; set; }
		public HeatMapVisualizationSettings() {
			// Default used only for instances built from scratch; copies and JSON loads set
			// LocationType themselves.
			LocationType = DashboardHeatMapLocationType.LatitudeLongitudeSingleField;
		}
		public HeatMapVisualizationSettings(HeatMapVisualizationSettings other ) : base(other) {
			LocationType = other.LocationType;
			// Layers goes through CloneUtils rather than being shared by reference with the
			// source.
			Layers = (HeatMapLayersSettings)CloneUtils.CloneObject( other.Layers );
		}
		public HeatMapVisualizationSettings(IReadOnlyDictionary<string, object> json ) : base(json) {
			LocationType = DashboardEnumDeserialization.ReadHeatMapLocationType( JsonUtility.LoadString( json, "LocationType" ) );
			// Without the key, Layers stays null.
			if ( JsonUtility.ContainsKey( json, "Layers" ) ) {
				Layers = new HeatMapLayersSettings( NativeDataLayerUtility.GetJsonObject( json["Layers"] ) );
			}
		}
		public virtual object Clone() {
			return new HeatMapVisualizationSettings(this);
		}
		public override Dictionary<string, object> ToJson() {
			Dictionary<string, object> a = new Dictionary<string,object>();
			JsonUtility.SaveObject(a, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(a,"VisualizationType",VisualizationType);
			JsonUtility.SaveObject(a,"MapType", DashboardEnumSerialization.WriteMapVisualizationType( MapType ));
			JsonUtility.SaveObject(a,"LatitudeColumnName",LatitudeColumnName);
			JsonUtility.SaveObject(a,"LongitudeColumnName",LongitudeColumnName);
			JsonUtility.SaveObject(a,"LatitudeLongitudeColumnName",LatitudeLongitudeColumnName);
			JsonUtility.SaveObject(a,"DisplayColumnName",DisplayColumnName);
			JsonUtility.SaveObject(a,"DisplayValueColumnName",DisplayValueColumnName);
			JsonUtility.SaveObject(a,"DisplayValueColor",DisplayValueColor);
			// The location type is saved as a string through the enum serializer, matching
			// ReadHeatMapLocationType in the JSON constructor.
			JsonUtility.SaveObject(a, "LocationType", DashboardEnumSerialization.WriteHeatMapLocationType( LocationType ));
			JsonUtility.SaveJsonObject(a,"Layers",Layers);
			return a;
		}
	}
}
