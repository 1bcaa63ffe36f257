/*
 * Pivot settings add no state of their own and reuse every grid setting and constructor from
 * GridVisualizationSettings. Clone copies through the copy constructor. ToJson is overridden so
 * the output carries this class's own type tag next to the inherited values.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    using System;
    using System.Collections.Generic;

    using Infragistics.ReportPlus.DataLayer;

    public class PivotVisualizationSettings : GridVisualizationSettings, IDashboardModelObject, IJSONSerializable
    {
        //Constructors
        //------------
        public PivotVisualizationSettings() : base()
        {
        }

        public PivotVisualizationSettings(PivotVisualizationSettings other)
        :base(other)
        {
        }

        public PivotVisualizationSettings(IReadOnlyDictionary<String, Object> json)
        :base(json)
        {

        }

        //Methods
        //-------

        public override Object Clone()
        {
            return new PivotVisualizationSettings(this);
        }

        public override Dictionary<String, Object> ToJson()
        {
            Dictionary<String, Object> json = new Dictionary<String, Object>();
            // GetClassTypeName(this) tags the output with the runtime class, so pivot settings are
            // not saved under the grid type.
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(json, "VisualizationType", VisualizationType);
            JsonUtility.SaveBool(json, "HideGrandTotals", HideGrandTotals);
            // FontSize is written in the form produced by DashboardEnumSerialization, not as the
            // raw enum value.
            JsonUtility.SaveObject(json, "FontSize", DashboardEnumSerialization.WriteFontSizeType(FontSize));
            JsonUtility.SaveJsonObject(json, "Style", Style);
            JsonUtility.SaveContainer(json, "VisualizationColumns", VisualizationColumns);
            return json;
        }
    }
}
