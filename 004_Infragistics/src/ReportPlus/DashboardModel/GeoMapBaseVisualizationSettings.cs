/*
 * Holds the legend switch, region name and optional color index shared by geo map visualizations.
 * It can build these from defaults, from a copy of another instance, or from a JSON dictionary.
 * ToJson writes the three keys that the JSON constructor reads, plus the class type name and
 * VisualizationType. GetResolvedColorIndex turns the stored optional index into a plain int that
 * callers can use directly.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class GeoMapBaseVisualizationSettings : VisualizationSettings
    {
        public bool ShowLegends { get; set; }

        public string Region { get; set; }

        public int? ColorIndex { get; set; }

        public GeoMapBaseVisualizationSettings()
        {
            ShowLegends = true;
            // -1 marks that no color has been picked yet, and GetResolvedColorIndex maps it to 0
            // in the same way as a null value.
            ColorIndex = -1;
        }

        public GeoMapBaseVisualizationSettings(GeoMapBaseVisualizationSettings other)
            : base(other)
        {
            ShowLegends = other.ShowLegends;
            Region = other.Region;
            ColorIndex = other.ColorIndex;
        }

        public GeoMapBaseVisualizationSettings(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            ShowLegends = JsonUtility.LoadBool(json, "ShowLegends", true);
            Region = JsonUtility.LoadString(json, "Region");
            // The -1 set by the parameterless constructor is not applied here, so whatever
            // LoadOptionalInt gives for a missing key is stored as is.
            ColorIndex = JsonUtility.LoadOptionalInt(json, "ColorIndex");
        }

        public virtual object Clone()
        {
            return new GeoMapBaseVisualizationSettings(this);
        }

        public override Dictionary<string, object> ToJson()
        {
            var result = new Dictionary<string, object>();

            JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(result, "VisualizationType", VisualizationType);
            JsonUtility.SaveBool(result, "ShowLegends", ShowLegends);
            JsonUtility.SaveObject(result, "Region", Region);
            JsonUtility.SaveOptionalInt(result, "ColorIndex", ColorIndex);

            return result;
        }

        public int GetResolvedColorIndex()
        {
            // Null and -1 both resolve to 0. Any other stored value, such as 3, is returned
            // unchanged.
            int colorIndex = NativeDataLayerUtility.IsNullInt(ColorIndex) ? 0 : NativeDataLayerUtility.UnwrapInt(ColorIndex);
            return colorIndex == -1 ? 0 : colorIndex;
        }
    }
}
