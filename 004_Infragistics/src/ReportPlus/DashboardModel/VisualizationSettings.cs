using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Used to specify additional settings that a widget's visualization can use.
    /// </summary>
    public abstract class VisualizationSettings : IJSONSerializable
    {
        /// <summary>
        /// Type of visualization
        /// </summary>
        public string VisualizationType { get; set; }

        /// <summary>
        /// Allow derived classes to create their own type of instance
        /// </summary>
        protected VisualizationSettings() {}

        /// <summary>
        /// Implemented in derived class to get a serializable JSON object
        /// that contains the externally defined properties
        /// (coming from this class and the class's ToJson() implementation)
        /// </summary>
        public abstract Dictionary<string, object> ToJson();

        /// <summary>
        /// Implemented in derived class to copy externally visible properties
        /// (coming from this class and the class's copy ctor implementation)
        /// </summary>
        protected VisualizationSettings(VisualizationSettings other)
        {
            // The copy constructor copies only VisualizationType in this base class. Derived copy
            // constructors copy their own fields.
            VisualizationType = other.VisualizationType;
        }

        /// <summary>
        /// Implemented in derived classes to create a new object instance from already deserialized
        /// JSON. 
        /// </summary>
        protected VisualizationSettings(IReadOnlyDictionary<string, object> json)
        {
            // LoadString is used for VisualizationType. The shown code does not show what it
            // returns when the key is missing.
            VisualizationType = JsonUtility.LoadString(json, "VisualizationType");
        }

        /// <summary>
        /// Create a specialized instance of a VisualizationSettings from given
        /// dictionary of serialized properties. The properties and their types are
        /// specified in dashboard_model.spec#VisualizationSettings
        /// </summary>
        /// <param name="json">serialized properties</param>
        /// <returns>a new object instance of a VisualizationSettings </returns>
        public static VisualizationSettings FromJson(IReadOnlyDictionary<string, object> json)
        {
            // A missing "_type" key gives null, and because no branch matches it, FromJson returns
            // null.
            string strType = json.ContainsKey("_type") ? (string)json["_type"] : null;

            // Type names must match exactly. Unknown names fall through to the null return, so
            // callers must handle a null result.
            if (strType == "AssetVisualizationSettingsType")
                return new AssetVisualizationSettings(json);
            if (strType == "ChartVisualizationSettingsType")
                return new ChartVisualizationSettings(json);
            if (strType == "ChoroplethMapVisualizationSettingsType")
                return new ChoroplethMapVisualizationSettings(json);
            if (strType == "DIYVisualizationSettingsType")
                return new DIYVisualizationSettings(json);
            if (strType == "GaugeVisualizationSettingsType")
                return new GaugeVisualizationSettings(json);
            if (strType == "GeoMapBaseVisualizationSettingsType")
                return new GeoMapBaseVisualizationSettings(json);
            if (strType == "GridVisualizationSettingsType")
                return new GridVisualizationSettings(json);
            if (strType == "HeatMapVisualizationSettingsType")
                return new HeatMapVisualizationSettings(json);
            if (strType == "IndicatorTargetVisualizationSettingsType")
                return new IndicatorTargetVisualizationSettings(json);
            if (strType == "IndicatorVisualizationSettingsType")
                return new IndicatorVisualizationSettings(json);
            if (strType == "MapVisualizationSettingsType")
                return new MapVisualizationSettings(json);
            if (strType == "PivotVisualizationSettingsType")
                return new PivotVisualizationSettings(json);
            if (strType == "ScatterMapVisualizationSettingsType")
                return new ScatterMapVisualizationSettings(json);
            if (strType == "ScriptVisualizationSettingsType")
                return new ScriptVisualizationSettings(json);
            if (strType == "SingleRowVisualizationSettingsType")
                return new SingleRowVisualizationSettings(json);
            if (strType == "SparklineVisualizationSettingsType")
                return new SparklineVisualizationSettings(json);
            if (strType == "TextBoxVisualizationSettingsType")
                return new TextBoxVisualizationSettings(json);
            if (strType == "TreeMapVisualizationSettingsType")
                return new TreeMapVisualizationSettings(json);

            // A null result means the stored type is unrecognized or absent.
            return null;
        }
    }
}
