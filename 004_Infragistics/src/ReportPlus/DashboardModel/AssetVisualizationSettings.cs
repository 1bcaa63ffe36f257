/*
 * Settings for an asset visualization: a content mode (AspectFit by default), whether zoom is
 * enabled, and a URL column name stored as a string. The copy and JSON constructors pass inherited
 * settings to VisualizationSettings. ToJson writes "_type", VisualizationType and the three fields
 * of this class itself.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class AssetVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
    {

        public DashboardContentModeType ContentMode { get; set; }
        public bool ZoomEnabled { get; set; }
        public string UrlColumn { get; set; }

        public AssetVisualizationSettings() : base()
        {
            // ZoomEnabled keeps the bool default of false, and UrlColumn stays null.
            ContentMode = DashboardContentModeType.AspectFit;
        }

        public AssetVisualizationSettings(AssetVisualizationSettings other) : base(other)
        {
            ContentMode = other.ContentMode;
            ZoomEnabled = other.ZoomEnabled;
            UrlColumn = other.UrlColumn;
        }

        public AssetVisualizationSettings(IReadOnlyDictionary<string, object> json) : base(json)
        {
            // The stored string is mapped to the enum by DashboardEnumDeserialization; ToJson maps
            // it back with the matching DashboardEnumSerialization writer.
            ContentMode = DashboardEnumDeserialization.ReadContentModeType(JsonUtility.LoadString(json, "ContentMode"));
            ZoomEnabled = JsonUtility.LoadBool(json, "ZoomEnabled");
            UrlColumn = JsonUtility.LoadString(json, "UrlColumn");
        }


        public virtual object Clone()
        {
            return new AssetVisualizationSettings(this);
        }

        public override Dictionary<string, object> ToJson()
        {
            var dictionary = new Dictionary<string, object>();
            JsonUtility.SaveObject(dictionary, "_type", JsonUtility.GetClassTypeName(this));
            // VisualizationType is inherited and is written here because ToJson does not call a
            // base version.
            JsonUtility.SaveObject(dictionary, "VisualizationType", VisualizationType);
            JsonUtility.SaveObject(dictionary, "ContentMode", DashboardEnumSerialization.WriteContentModeType(ContentMode));
            JsonUtility.SaveBool(dictionary, "ZoomEnabled", ZoomEnabled);
            JsonUtility.SaveObject(dictionary, "UrlColumn", UrlColumn);
            return dictionary;
        }
    }
}
