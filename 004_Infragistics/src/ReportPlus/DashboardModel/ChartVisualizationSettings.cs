/*
 * Holds every display option of a chart visualization and moves it between three forms: a freshly
 * defaulted object, an independent copy of another instance, and a JSON dictionary. Defaults come
 * from property initializers, the parameterless constructor and two static category-axis
 * constants. For most keys the JSON constructor repeats those defaults as fallback arguments, so a
 * document missing a key reads back like a new object. Clone goes through the copy constructor.
 * ToJson writes under the same key names the JSON constructor reads, with enums passed through
 * paired Write and Read helpers, so a saved object can be read back property for property.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Adds chart-specific options on top of VisualizationSettings; the inherited part is handled
    /// by base(other) and base(json) in the copy and JSON constructors before any property here is
    /// set.
    /// </summary>
    public class ChartVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
    {
        //****************************************************************************************
        #region properties
        public DashboardChartType ChartType { get; set; }
        public bool AllSeries { get; set; }
        public bool ShowLegends { get; set; }
        public DashboardTrendlineType TrendlineType { get; set; }
        public bool SingleAxisMode { get; set; }
        /// <summary>
        /// Has no initializer, so it is null on a new object and after loading JSON without a
        /// Financial key.
        /// </summary>
        public FinancialSettings Financial { get; set; }
        public string LabelField { get; set; }
        /// <summary>
        /// Starts at 1, and the JSON constructor passes the same 1 as its fallback, so new and
        /// loaded objects agree when nothing is stored.
        /// </summary>
        public int PercentageFormatFractionDigits { get; set; } = 1;
        public string XAxisField { get; set; }
        public string YAxisField { get; set; }
        public string ZAxisField { get; set; }
        public string ColorAxisField { get; set; }

        /// <summary>
        /// The three field lists start as empty lists rather than null, so code working on a
        /// default instance can add to them at once.
        /// </summary>
        public List<string> Series { get; set; } = new List<string>();
        public List<string> LeftAxisFields { get; set; } = new List<string>();
        public List<string> RightAxisFields { get; set; } = new List<string>();
        public bool LeftAxisLogarithmic { get; set; }
        public bool RightAxisLogarithmic { get; set; }
        public DashboardLabelDisplayMode LabelDisplayMode { get; set; } = DashboardLabelDisplayMode.Percentage;
        /// <summary>
        /// Nullable, so null means no value was stored; it is saved with SaveOptionalBool rather
        /// than SaveBool like the plain flags.
        /// </summary>
        public bool? IsPercentageDistributed { get; set; }
        /// <summary>
        /// The four axis bounds are nullable doubles; null survives the copy constructor and is
        /// written as-is through SaveObject.
        /// </summary>
        public double? LeftAxisMinValue { get; set; }
        public double? LeftAxisMaxValue { get; set; }
        public double? RightAxisMinValue { get; set; }
        public double? RightAxisMaxValue { get; set; }
        public int? BrushOffsetIndex { get; set; } = -1;
        public int? PieStartPosition { get; set; } = 270;
        public bool ShowTotalsInTooltip { get; set; } = true;
        /// <summary>
        /// The composite pair defaults to Column then Line; CompositeChartTypesSwapped is a
        /// separate flag, and nothing in this class reorders these two properties when it is set.
        /// </summary>
        public DashboardChartType CompositeChartType1 { get; set; } = DashboardChartType.Column;
        public DashboardChartType CompositeChartType2 { get; set; } = DashboardChartType.Line;
        public bool CompositeChartTypesSwapped { get; set; } = false;
        public bool ShowZeroValuesInLegend { get; set; }
        public DashboardTextAlignment YAxisLabelAlignment { get; set; } = DashboardTextAlignment.Right;
        public bool UseCompactLabels { get; set; } = false;
        public bool SyncAxisVisibleRange { get; set; } = false;
        public bool AutomaticLabelRotation { get; set; } = true;
        /// <summary>
        /// Starts at 3, the same value the JSON constructor uses when the key is missing.
        /// </summary>
        public double OthersSliceThreshold { get; set; } = 3;
        /// <summary>
        /// Zoom positions start at 0 and zoom scales at 1; the JSON constructor falls back to these
        /// same values.
        /// </summary>
        public double ZoomPositionHorizontal { get; set; } = 0;
        public double ZoomPositionVertical { get; set; } = 0;
        public double ZoomScaleHorizontal { get; set; } = 1;
        public double ZoomScaleVertical { get; set; } = 1;
        public bool ShowAxisX { get; set; } = true;
        public bool ShowAxisY { get; set; } = true;
        /// <summary>
        /// Seeded from the static readonly constants declared below; static fields are set before
        /// any instance exists, so their position after these properties in the text does not
        /// matter.
        /// </summary>
        public double CategoryAxisOverlap { get; set; } = CATEGORY_AXIS_OVERLAY_DEFAULT;
        public double CategoryAxisGap { get; set; } = CATEGORY_AXIS_GAP_DEFAULT;
        public DashboardChartCenterLabelMode CenterLabelMode { get; set; } = DashboardChartCenterLabelMode.LabelValue;
        public DashboardChartLegendLocation LegendLocation { get; set; } = DashboardChartLegendLocation.Top;
        public DashboardChartLegendHorizontalAlignment LegendHorizontalAlignment { get; set; } = DashboardChartLegendHorizontalAlignment.Left;
        public DashboardChartGridLinesMode GridLinesMode { get; set; } = DashboardChartGridLinesMode.None;
        public DashboardChartAxisTitlesMode AxisTitlesMode { get; set; } = DashboardChartAxisTitlesMode.None;
        #endregion

        //****************************************************************************************
        #region Defaults
        public static readonly double CATEGORY_AXIS_GAP_DEFAULT = 0.4;
        /// <summary>
        /// These two constants serve as both the property initializers and the JSON fallbacks, so
        /// changing one changes new objects and loaded objects alike.
        /// </summary>
        public static readonly double CATEGORY_AXIS_OVERLAY_DEFAULT = -0.2;
        #endregion

        //****************************************************************************************
        #region Constructors
        public ChartVisualizationSettings()
        {
            // Runs after all property initializers and sets the three values that have none,
            // giving a new object a column chart with legends shown and no trendline.
            ChartType = DashboardChartType.Column;
            ShowLegends = true;
            TrendlineType = DashboardTrendlineType.None;            
        }

        /// <summary>
        /// base(other) copies the inherited settings first, then every property declared here is
        /// assigned from other. Value-typed and string properties are assigned directly, and
        /// Financial is passed through CloneUtils.CloneObject rather than assigned.
        /// </summary>
        public ChartVisualizationSettings(ChartVisualizationSettings other)
            : base(other)
        {
            ChartType = other.ChartType;
            AllSeries = other.AllSeries;
            ShowLegends = other.ShowLegends;
            TrendlineType = other.TrendlineType;
            SingleAxisMode = other.SingleAxisMode;
            Financial = (FinancialSettings)CloneUtils.CloneObject(other.Financial);
            LabelField = other.LabelField;
            XAxisField = other.XAxisField;
            YAxisField = other.YAxisField;
            ZAxisField = other.ZAxisField;
            ColorAxisField = other.ColorAxisField;
            // Each list is copied into a fresh List<string>, so adding a series to the copy leaves
            // other.Series unchanged, and the reverse holds too.
            Series = CloneListUtils.CloneList(other.Series, new List<string>());
            LeftAxisFields = CloneListUtils.CloneList(other.LeftAxisFields, new List<string>());
            RightAxisFields = CloneListUtils.CloneList(other.RightAxisFields, new List<string>());
            LeftAxisLogarithmic = other.LeftAxisLogarithmic;
            RightAxisLogarithmic = other.RightAxisLogarithmic;
            LabelDisplayMode = other.LabelDisplayMode;
            PercentageFormatFractionDigits = other.PercentageFormatFractionDigits;
            IsPercentageDistributed = other.IsPercentageDistributed;
            LeftAxisMinValue = other.LeftAxisMinValue;
            LeftAxisMaxValue = other.LeftAxisMaxValue;
            RightAxisMinValue = other.RightAxisMinValue;
            RightAxisMaxValue = other.RightAxisMaxValue;
            BrushOffsetIndex = other.BrushOffsetIndex;
            PieStartPosition = other.PieStartPosition;
            ShowTotalsInTooltip = other.ShowTotalsInTooltip;
            CompositeChartType1 = other.CompositeChartType1;
            CompositeChartType2 = other.CompositeChartType2;
            CompositeChartTypesSwapped = other.CompositeChartTypesSwapped;
            ShowZeroValuesInLegend = other.ShowZeroValuesInLegend;
            YAxisLabelAlignment = other.YAxisLabelAlignment;
            UseCompactLabels = other.UseCompactLabels;
            SyncAxisVisibleRange = other.SyncAxisVisibleRange;
            AutomaticLabelRotation = other.AutomaticLabelRotation;
            OthersSliceThreshold = other.OthersSliceThreshold;
            ZoomPositionHorizontal = other.ZoomPositionHorizontal;
            ZoomPositionVertical = other.ZoomPositionVertical;
            ZoomScaleHorizontal = other.ZoomScaleHorizontal;
            ZoomScaleVertical = other.ZoomScaleVertical;
            ShowAxisX = other.ShowAxisX;
            ShowAxisY = other.ShowAxisY;
            CategoryAxisOverlap = other.CategoryAxisOverlap;
            CategoryAxisGap = other.CategoryAxisGap;
            CenterLabelMode = other.CenterLabelMode;
            LegendLocation = other.LegendLocation;
            LegendHorizontalAlignment = other.LegendHorizontalAlignment;
            GridLinesMode = other.GridLinesMode;
            AxisTitlesMode = other.AxisTitlesMode;
        }

        /// <summary>
        /// Reads each property under the key ToJson writes. Where a third argument is given, it
        /// equals the property's initial value; for example, a document without ShowLegends loads
        /// with legends on, matching the parameterless constructor.
        /// </summary>
        public ChartVisualizationSettings(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            // ChartType gets no fallback argument here; the stored string is turned into the enum
            // by ReadChartType.
            ChartType = DashboardEnumDeserialization.ReadChartType(JsonUtility.LoadString(json, "ChartType"));
            AllSeries = JsonUtility.LoadBool(json, "AllSeries");
            ShowLegends = JsonUtility.LoadBool(json, "ShowLegends", true);
            TrendlineType = DashboardEnumDeserialization.ReadTrendlineType(JsonUtility.LoadString(json, "TrendlineType"));
            SingleAxisMode = JsonUtility.LoadBool(json, "SingleAxisMode");

            // Financial is built only when its key exists; otherwise it stays null, as on a new
            // object.
            if (JsonUtility.ContainsKey(json, "Financial"))
            {
                Financial = new FinancialSettings(NativeDataLayerUtility.GetJsonObject(json["Financial"]));
            }

            LabelField = JsonUtility.LoadString(json, "LabelField");
            XAxisField = JsonUtility.LoadString(json, "XAxisField");
            YAxisField = JsonUtility.LoadString(json, "YAxisField");
            ZAxisField = JsonUtility.LoadString(json, "ZAxisField");
            ColorAxisField = JsonUtility.LoadString(json, "ColorAxisField");
            // The lists are replaced by whatever LoadStringList returns rather than merged into
            // the initializer lists.
            Series = JsonUtility.LoadStringList(json, "Series");
            LeftAxisFields = JsonUtility.LoadStringList(json, "LeftAxisFields");
            RightAxisFields = JsonUtility.LoadStringList(json, "RightAxisFields");
            LeftAxisLogarithmic = JsonUtility.LoadBool(json, "LeftAxisLogarithmic");
            RightAxisLogarithmic = JsonUtility.LoadBool(json, "RightAxisLogarithmic");
            LabelDisplayMode = DashboardEnumDeserialization.ReadLabelDisplayMode(JsonUtility.LoadString(json, "LabelDisplayMode"));
            PercentageFormatFractionDigits = JsonUtility.LoadInt(json, "PercentageFormatFractionDigits", 1);
            IsPercentageDistributed = JsonUtility.LoadOptionalBool(json, "IsPercentageDistributed");
            LeftAxisMinValue = JsonUtility.LoadOptionalDouble(json, "LeftAxisMinValue");
            LeftAxisMaxValue = JsonUtility.LoadOptionalDouble(json, "LeftAxisMaxValue");
            RightAxisMinValue = JsonUtility.LoadOptionalDouble(json, "RightAxisMinValue");
            RightAxisMaxValue = JsonUtility.LoadOptionalDouble(json, "RightAxisMaxValue");
            // Both values are read with LoadOptionalInt and no fallback argument, whereas the
            // initializers give -1 and 270 to objects built with the parameterless constructor.
            BrushOffsetIndex = JsonUtility.LoadOptionalInt(json, "BrushOffsetIndex");
            PieStartPosition = JsonUtility.LoadOptionalInt(json, "PieStartPosition");
            ShowTotalsInTooltip = JsonUtility.LoadBool(json, "ShowTotalsInTooltip", true);
            CompositeChartType1 = DashboardEnumDeserialization.ReadChartType(JsonUtility.LoadString(json, "CompositeChartType1"));
            CompositeChartType2 = DashboardEnumDeserialization.ReadChartType(JsonUtility.LoadString(json, "CompositeChartType2"));
            CompositeChartTypesSwapped = JsonUtility.LoadBool(json, "CompositeChartTypesSwapped", false);
            ShowZeroValuesInLegend = JsonUtility.LoadBool(json, "ShowZeroValuesInLegend");
            YAxisLabelAlignment = DashboardEnumDeserialization.ReadTextAlignment(JsonUtility.LoadString(json, "YAxisLabelAlignment"));
            UseCompactLabels = JsonUtility.LoadBool(json, "UseCompactLabels", false);
            SyncAxisVisibleRange = JsonUtility.LoadBool(json, "SyncAxisVisibleRange", false);
            AutomaticLabelRotation = JsonUtility.LoadBool(json, "AutomaticLabelRotation", true);
            OthersSliceThreshold = JsonUtility.LoadDouble(json, "OthersSliceThreshold", 3);
            ZoomPositionHorizontal = JsonUtility.LoadDouble(json, "ZoomPositionHorizontal", 0);
            ZoomPositionVertical = JsonUtility.LoadDouble(json, "ZoomPositionVertical", 0);
            ZoomScaleHorizontal = JsonUtility.LoadDouble(json, "ZoomScaleHorizontal", 1);
            ZoomScaleVertical = JsonUtility.LoadDouble(json, "ZoomScaleVertical", 1);
            ShowAxisX = JsonUtility.LoadBool(json, "ShowAxisX", true);
            ShowAxisY = JsonUtility.LoadBool(json, "ShowAxisY", true);
            // The static constants are the fallbacks here as well, so a missing
            // CategoryAxisOverlap reads as -0.2 and a missing CategoryAxisGap reads as 0.4.
            CategoryAxisOverlap = JsonUtility.LoadDouble(json, "CategoryAxisOverlap", CATEGORY_AXIS_OVERLAY_DEFAULT);
            CategoryAxisGap = JsonUtility.LoadDouble(json, "CategoryAxisGap", CATEGORY_AXIS_GAP_DEFAULT);
            // These five enums are parsed only when their key exists; otherwise the value from the
            // property initializer is assigned again. For example, no LegendLocation key gives
            // Top.
            CenterLabelMode = JsonUtility.ContainsKey(json, "CenterLabelMode") ? DashboardEnumDeserialization.ReadDashboardChartCenterLabelMode(JsonUtility.LoadString(json, "CenterLabelMode")) :
             DashboardChartCenterLabelMode.LabelValue;
            LegendLocation = JsonUtility.ContainsKey(json, "LegendLocation") ? DashboardEnumDeserialization.ReadDashboardChartLegendLocation(JsonUtility.LoadString(json, "LegendLocation")) :
             DashboardChartLegendLocation.Top;
            LegendHorizontalAlignment = JsonUtility.ContainsKey(json, "LegendHorizontalAlignment") ? DashboardEnumDeserialization.ReadDashboardChartLegendHorizontalAlignment(JsonUtility.LoadString(json, "LegendHorizontalAlignment")) :
             DashboardChartLegendHorizontalAlignment.Left;
            GridLinesMode = JsonUtility.ContainsKey(json, "GridLinesMode") ? DashboardEnumDeserialization.ReadDashboardChartGridLinesMode(JsonUtility.LoadString(json, "GridLinesMode")) :
             DashboardChartGridLinesMode.None;
            AxisTitlesMode = JsonUtility.ContainsKey(json, "AxisTitlesMode") ? DashboardEnumDeserialization.ReadDashboardChartAxisTitlesMode(JsonUtility.LoadString(json, "AxisTitlesMode")) :
             DashboardChartAxisTitlesMode.None;
        }

        /// <summary>
        /// Always builds a ChartVisualizationSettings through the copy constructor, so a subclass
        /// that does not override this gets back an object of this class without its own fields.
        /// </summary>
        public virtual object Clone()
        {
            return new ChartVisualizationSettings(this);
        }
        #endregion

        //****************************************************************************************
        #region JSON
        public override Dictionary<string, object> ToJson()
        {
            // Starts from a new dictionary rather than extending base output. _type records the
            // runtime class name from GetClassTypeName(this), and the inherited VisualizationType
            // is written here directly.
            var json = new Dictionary<string, object>();
            json.SaveObject("_type", JsonUtility.GetClassTypeName(this));
            json.SaveObject("VisualizationType", VisualizationType);
            // Enums are written through DashboardEnumSerialization, the counterpart of the
            // DashboardEnumDeserialization readers in the JSON constructor; key names must match
            // exactly for a property to be read back.
            json.SaveObject("ChartType", DashboardEnumSerialization.WriteChartType(ChartType));
            json.SaveBool("AllSeries", AllSeries);
            json.SaveBool("ShowLegends", ShowLegends);
            json.SaveObject("TrendlineType", DashboardEnumSerialization.WriteTrendlineType(TrendlineType));
            json.SaveBool("SingleAxisMode", SingleAxisMode);
            json.SaveJsonObject("Financial", Financial);
            json.SaveObject("LabelField", LabelField);
            json.SaveObject("XAxisField", XAxisField);
            json.SaveObject("YAxisField", YAxisField);
            json.SaveObject("ZAxisField", ZAxisField);
            json.SaveObject("ColorAxisField", ColorAxisField);
            json.SaveStringList("Series", Series);
            json.SaveStringList("LeftAxisFields", LeftAxisFields);
            json.SaveStringList("RightAxisFields", RightAxisFields);
            json.SaveBool("LeftAxisLogarithmic", LeftAxisLogarithmic);
            json.SaveBool("RightAxisLogarithmic", RightAxisLogarithmic);
            json.SaveObject("LabelDisplayMode", DashboardEnumSerialization.WriteLabelDisplayMode(LabelDisplayMode));
            json.SaveInt("PercentageFormatFractionDigits", PercentageFormatFractionDigits);
            // The nullable flag and the nullable ints use the Optional savers, while the nullable
            // axis bounds use plain SaveObject.
            json.SaveOptionalBool("IsPercentageDistributed", IsPercentageDistributed);
            json.SaveObject("LeftAxisMinValue", LeftAxisMinValue);
            json.SaveObject("LeftAxisMaxValue", LeftAxisMaxValue);
            json.SaveObject("RightAxisMinValue", RightAxisMinValue);
            json.SaveObject("RightAxisMaxValue", RightAxisMaxValue);
            json.SaveOptionalInt("BrushOffsetIndex", BrushOffsetIndex);
            json.SaveOptionalInt("PieStartPosition", PieStartPosition);
            json.SaveBool("ShowTotalsInTooltip", ShowTotalsInTooltip);
            json.SaveObject("CompositeChartType1", DashboardEnumSerialization.WriteChartType(CompositeChartType1));
            json.SaveObject("CompositeChartType2", DashboardEnumSerialization.WriteChartType(CompositeChartType2));
            json.SaveBool("CompositeChartTypesSwapped", CompositeChartTypesSwapped);
            json.SaveBool("ShowZeroValuesInLegend", ShowZeroValuesInLegend);
            json.SaveObject("YAxisLabelAlignment", DashboardEnumSerialization.WriteTextAlignment(YAxisLabelAlignment));
            json.SaveBool("UseCompactLabels", UseCompactLabels);
            json.SaveBool("SyncAxisVisibleRange", SyncAxisVisibleRange);
            json.SaveBool("AutomaticLabelRotation", AutomaticLabelRotation);
            json.SaveDouble("OthersSliceThreshold", OthersSliceThreshold);
            json.SaveDouble("ZoomPositionHorizontal", ZoomPositionHorizontal);
            json.SaveDouble("ZoomPositionVertical", ZoomPositionVertical);
            json.SaveDouble("ZoomScaleHorizontal", ZoomScaleHorizontal);
            json.SaveDouble("ZoomScaleVertical", ZoomScaleVertical);
            json.SaveBool("ShowAxisX", ShowAxisX);
            json.SaveBool("ShowAxisY", ShowAxisY);
            // Written unconditionally, so a loaded document always carries explicit values, and
            // the constant fallbacks apply only to documents lacking these keys.
            json.SaveDouble("CategoryAxisOverlap", CategoryAxisOverlap);
            json.SaveDouble("CategoryAxisGap", CategoryAxisGap);
            json.SaveObject("CenterLabelMode", DashboardEnumSerialization.WriteDashboardChartCenterLabelMode(CenterLabelMode));
            json.SaveObject("LegendLocation", DashboardEnumSerialization.WriteDashboardChartLegendLocation(LegendLocation));
            json.SaveObject("LegendHorizontalAlignment", DashboardEnumSerialization.WriteDashboardChartLegendHorizontalAlignment(LegendHorizontalAlignment));
            json.SaveObject("GridLinesMode", DashboardEnumSerialization.WriteDashboardChartGridLinesMode(GridLinesMode));
            json.SaveObject("AxisTitlesMode", DashboardEnumSerialization.WriteDashboardChartAxisTitlesMode(AxisTitlesMode));
            return json;
        }
        #endregion

    }
}
