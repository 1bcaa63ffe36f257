/*
 * Stores two on/off switches for a heat map, one for the pins layer and one for the heat map
 * layer. It supports copying, loading from JSON and saving to JSON under the keys PinsLayerEnabled
 * and HeatMapLayerEnabled.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class HeatMapLayersSettings : IDashboardModelObject, IJSONSerializable
    {
        public bool PinsLayerEnabled { get; set; }

        public bool HeatMapLayerEnabled { get; set; }

        public HeatMapLayersSettings()
        {
            // By default only the pins layer is shown.
            PinsLayerEnabled = true;
            HeatMapLayerEnabled = false;
        }

        public HeatMapLayersSettings(HeatMapLayersSettings other)
        {
            PinsLayerEnabled = other.PinsLayerEnabled;

            HeatMapLayerEnabled = other.HeatMapLayerEnabled;
        }

        public HeatMapLayersSettings(IReadOnlyDictionary<string, object> json)
        {
            // The JSON defaults match the parameterless constructor, so an empty dictionary gives
            // pins on and the heat map off.
            PinsLayerEnabled = JsonUtility.LoadBool(json, "PinsLayerEnabled", true);
            HeatMapLayerEnabled = JsonUtility.LoadBool(json, "HeatMapLayerEnabled", false);
        }

        public virtual object Clone()
        {
            return new HeatMapLayersSettings(this);
        }

        public virtual Dictionary<string, object> ToJson()
        {
            var result = new Dictionary<string, object>();

            JsonUtility.SaveBool(result, "PinsLayerEnabled", PinsLayerEnabled);
            JsonUtility.SaveBool(result, "HeatMapLayerEnabled", HeatMapLayerEnabled);

            return result;
        }

        public static HeatMapLayersSettings FromJson(IReadOnlyDictionary<string, object> json)
        {
            // This always creates a new instance from the dictionary, with no type dispatch.
            return new HeatMapLayersSettings(json);
        }
    }
}
