/*
 * Holds a grid visualization's display options: whether grand totals are hidden, row paging, font
 * size, an optional style and per-column styles. It offers defaults, and a copy constructor that
 * clones the style and the column list. The JSON constructor reads each key with its own default,
 * and ToJson writes the same keys together with the type name and VisualizationType.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class GridVisualizationSettings : VisualizationSettings
    {
        public bool HideGrandTotals { get; set; }
        public bool PagedRows { get; set; }
        public int PagedRowsSize { get; set; }
        public DashboardFontSizeType FontSize { get; set; }
        public List<VisualizationColumnStyle> VisualizationColumns { get; set; }

        public GridVisualizationStyle Style { get; set; }

        public GridVisualizationSettings()
        {
            VisualizationColumns = new List<VisualizationColumnStyle>();
            FontSize = DashboardFontSizeType.Small;
            PagedRows = false;
            // Paging is off by default with 50 rows per page, and the JSON constructor uses the
            // same values for missing keys.
            PagedRowsSize = 50;
        }

        public GridVisualizationSettings(GridVisualizationSettings other)
            : base(other)
        {
            HideGrandTotals = other.HideGrandTotals;
            PagedRows = other.PagedRows;
            PagedRowsSize = other.PagedRowsSize;
            FontSize = other.FontSize;

            // CloneObject returns object, so the result is cast back to GridVisualizationStyle.
            Style = (GridVisualizationStyle)CloneUtils.CloneObject(other.Style);
            VisualizationColumns = CloneListUtils.CloneList(other.VisualizationColumns, new List<VisualizationColumnStyle>());
        }

        public GridVisualizationSettings(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // HideGrandTotals has no explicit default here, unlike PagedRows and PagedRowsSize.
            HideGrandTotals = JsonUtility.LoadBool(json, "HideGrandTotals");
            PagedRows = JsonUtility.LoadBool(json, "PagedRows", false);
            PagedRowsSize = JsonUtility.LoadInt(json, "PagedRowsSize", 50);
            // FontSize is stored as a string and mapped to the enum, and ReadFontSizeType decides
            // the result for a missing key. This differs from the parameterless constructor's
            // fixed Small.
            FontSize = DashboardEnumDeserialization.ReadFontSizeType(JsonUtility.LoadString(json, "FontSize"));

            // Style is built only when the key is present; otherwise it stays null.
            if (JsonUtility.ContainsKey(json, "Style"))
            {
                Style = new GridVisualizationStyle(NativeDataLayerUtility.GetJsonObject(json["Style"]));
            }

            // The list is created before the key check, so a missing key leaves an empty list
            // rather than null.
            VisualizationColumns = new List<VisualizationColumnStyle>();
            if (JsonUtility.ContainsKey(json, "VisualizationColumns"))
            {
                CPList jsonColumns = NativeDataLayerUtility.GetJsonList(json, "VisualizationColumns");
                for (int i = 0, count = jsonColumns.Count; i < count; i++)
                {
                    // Each entry becomes a VisualizationColumnStyle in list order, matching the
                    // order ToJson writes back.
                    VisualizationColumns.Add(new VisualizationColumnStyle(NativeDataLayerUtility.GetJsonObject(jsonColumns[i])));
                }
            }
        }

        public virtual object Clone()
        {
            return new GridVisualizationSettings(this);
        }

        public override Dictionary<string, object> ToJson()
        {
            var result = new Dictionary<string, object>();

            JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(result, "VisualizationType", VisualizationType);
            JsonUtility.SaveBool(result, "HideGrandTotals", HideGrandTotals);
            JsonUtility.SaveBool(result, "PagedRows", PagedRows);
            JsonUtility.SaveInt(result, "PagedRowsSize", PagedRowsSize);
            JsonUtility.SaveObject(result, "FontSize", DashboardEnumSerialization.WriteFontSizeType(FontSize));
            JsonUtility.SaveJsonObject(result, "Style", Style);
            JsonUtility.SaveContainer(result, "VisualizationColumns", VisualizationColumns);

            return result;
        }
    }
}
