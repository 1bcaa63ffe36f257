/*
 * Carries chart details for an export as plain properties and converts them to and from a
 * string-keyed dictionary using JsonUtility. The JSON constructor and ToJson use the same key
 * names, so a dictionary produced by ToJson can be fed back into the constructor.
 * VisualizationSettings is nested as its own dictionary and appears only when present.
 * CompositeChart1FieldsCount goes through the optional-int helpers, so it can round-trip as null.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
  {
  public class RPExportChartObject
    {
    public string Title { get; set; }
    public CPList SeriesColors { get; set; }
    public VisualizationSettings VisualizationSettings { get; set; }
    public int? CompositeChart1FieldsCount { get; set; }
    public string XAxisTitle { get; set; }
    public string YAxisTitle { get; set; }
    public string SparklineNoticeText { get; set; }
    public string SparklineDifferenceLabel { get; set; }
    public int SparklineRedColor { get; set; }
    public int SparklineGreenColor { get; set; }
    public int SparklineColor { get; set; }
    /// <summary>
    /// Leaves every property at its default so a caller, such as the widget-based export
    /// constructor, can fill in only the fields that apply to its chart type.
    /// </summary>
    public RPExportChartObject ()
      {
      }

    public RPExportChartObject ( IReadOnlyDictionary<string, object> json )
      {
      Title = JsonUtility.LoadString(json, "Title");
      SeriesColors = (CPList)JsonUtility.LoadObject(json, "SeriesColors");
      // The key is checked first because VisualizationSettings.FromJson receives the loaded
      // dictionary, so an absent key leaves the property null instead of parsing nothing.
      if (JsonUtility.ContainsKey(json, "VisualizationSettings"))
        {
        VisualizationSettings = VisualizationSettings.FromJson((Dictionary<string, object>)JsonUtility.LoadObject(json, "VisualizationSettings"));
        }
      // Uses the optional loader so a missing count stays null, keeping "not a composite chart"
      // distinct from a count of zero.
      CompositeChart1FieldsCount = JsonUtility.LoadOptionalInt(json, "CompositeChart1FieldsCount");
      XAxisTitle = JsonUtility.LoadString(json, "XAxisTitle");
      YAxisTitle = JsonUtility.LoadString(json, "YAxisTitle");
      SparklineNoticeText = JsonUtility.LoadString(json, "SparklineNoticeText");
      SparklineDifferenceLabel = JsonUtility.LoadString(json, "SparklineDifferenceLabel");
      // The three sparkline colours are plain ints loaded with LoadInt, matching the SaveInt calls
      // in ToJson.
      SparklineRedColor = JsonUtility.LoadInt(json, "SparklineRedColor");
      SparklineGreenColor = JsonUtility.LoadInt(json, "SparklineGreenColor");
      SparklineColor = JsonUtility.LoadInt(json, "SparklineColor");
      }

    public Dictionary<string, object> ToJson ()
      {
      Dictionary<string, object> result = new Dictionary<string, object>();
      JsonUtility.SaveObject(result, "Title", Title);
      JsonUtility.SaveObject(result, "SeriesColors", SeriesColors);
      // Writing the key only when settings exist pairs with the ContainsKey check in the JSON
      // constructor, so a null value round-trips as an absent key.
      if (VisualizationSettings != null)
        {
        JsonUtility.SaveJsonObject(result, "VisualizationSettings", VisualizationSettings.ToJson());
        }
      JsonUtility.SaveOptionalInt(result, "CompositeChart1FieldsCount", CompositeChart1FieldsCount);
      JsonUtility.SaveObject(result, "XAxisTitle", XAxisTitle);
      JsonUtility.SaveObject(result, "YAxisTitle", YAxisTitle);
      JsonUtility.SaveObject(result, "SparklineNoticeText", SparklineNoticeText);
      JsonUtility.SaveObject(result, "SparklineDifferenceLabel", SparklineDifferenceLabel);
      JsonUtility.SaveInt(result, "SparklineRedColor", SparklineRedColor);
      JsonUtility.SaveInt(result, "SparklineGreenColor", SparklineGreenColor);
      JsonUtility.SaveInt(result, "SparklineColor", SparklineColor);
      return result;
      }
    }
  }
