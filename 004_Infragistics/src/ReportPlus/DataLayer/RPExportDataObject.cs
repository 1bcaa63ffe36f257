/*
 * Packages one exported item (its type, title, optional subtitle, data table, captured image,
 * chart details and visualization settings) and serialises it to and from a dictionary. The base
 * class holds the capture as an untyped object and turns it into a string through two virtual
 * hooks. In the base class these hooks only call ToString or pass the string through unchanged.
 * RPExportDataObject overrides the hooks to encode and decode SKBitmap images as base64 through
 * NativeDataLayerImageUtility. Because the JSON constructor calls the hook while the base
 * constructor is running, a derived instance already gets its override when it is built from JSON.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using SkiaSharp;

namespace Infragistics.ReportPlus.DataLayer
  {
  public class RPExportDataObjectBase
    {
    public RPExportDataObjectType Type { get; set; }
    public IDataTable Data { get; set; }
    public object CaptureObj { get; set; }
    /// <summary>
    /// A public field rather than a property; it is serialised under the key "VizSettingsObj",
    /// separately from the copy kept inside Chart.
    /// </summary>
    public VisualizationSettings VizSettingsObj;
    public double CaptureImageAspectRatio { get; set; }
    public string Title { get; set; }
    public string Subtitle { get; set; }
    public RPExportChartObject Chart { get; set; }

    public RPExportDataObjectBase ( RPExportDataObjectType type, string title, IDataTable data, object capture, VisualizationSettings vizSettings )
      {
      Data = data;
      Type = type;
      Title = title;
      CaptureObj = capture;
      VizSettingsObj = vizSettings;
      }

    /// <summary>
    /// Delegates with null visualization settings, then sets the subtitle, which the five-argument
    /// constructor has no parameter for.
    /// </summary>
    public RPExportDataObjectBase ( RPExportDataObjectType type, string title, string subtitle, IDataTable data, object capture )
      : this(type, title, data, capture, null)
      {
      Subtitle = subtitle;
      }
    /// <summary>
    /// Builds a DataTable export from a widget and fills a fresh Chart object from the widget's
    /// settings and data spec plus the export options, with no capture image.
    /// </summary>
    public RPExportDataObjectBase ( Widget widget, IDataTable table, RPExportOptionsObject options )
      : this(RPExportDataObjectType.DataTable, widget.Title, table, null, widget?.VisualizationSettings)
      {
      Chart = new RPExportChartObject();

      // The chart title is copied only when the widget shows its title, so a hidden title
      // serialises as a null Chart.Title.
      if (widget.IsTitleVisible)
        {
        Chart.Title = widget.Title;
        }
      Chart.SeriesColors = new CPList();
      // Series colours are copied element by element into the new list. With null or empty options
      // the list stays empty rather than null.
      if (options != null && options.SeriesColor != null && options.SeriesColor.Count > 0)
        {
        for (int i = 0; i < options.SeriesColor.Count; i++)
          {
          Chart.SeriesColors.Add(options.SeriesColor[i]);
          }
        }
      Chart.VisualizationSettings = widget.VisualizationSettings;
      // Only one data-spec branch runs. A composite spec records the size of its first chart's
      // field list, a scatter spec takes the captions of its first X and Y axis fields, and a
      // sparkline spec fills in the sparkline texts and colours.
      if (widget.VisualizationDataSpec is CompositeChartVisualizationDataSpec)
        {
        CompositeChartVisualizationDataSpec spec = (CompositeChartVisualizationDataSpec)widget.VisualizationDataSpec;
        Chart.CompositeChart1FieldsCount = spec.Chart1.Count;
        }
      else if (widget.VisualizationDataSpec is ScatterVisualizationDataSpec)
        {
        ScatterVisualizationDataSpec spec = (ScatterVisualizationDataSpec)widget.VisualizationDataSpec;
        Chart.XAxisTitle = spec.XAxis[0].DisplayCaption;
        Chart.YAxisTitle = spec.YAxis[0].DisplayCaption;
        }
      else if (widget.VisualizationDataSpec is SparklineVisualizationDataSpec)
        {
        // In the sparkline branch, the widget's settings are cast to the sparkline settings type,
        // so they must be SparklineVisualizationSettings whenever the spec is a sparkline spec.
        SparklineVisualizationSettings settings = (SparklineVisualizationSettings)widget.VisualizationSettings;
        // With no table, none of the sparkline fields are set, and the colours stay 0.
        if (table != null)
          {
          if (options != null)
            {
            Chart.SparklineGreenColor = options.BrandGreenColor;
            Chart.SparklineRedColor = options.BrandRedColor;
            Chart.SparklineColor = options.NeutralColor;
            }
          if (settings.ShowDifference)
            {
            Chart.SparklineDifferenceLabel = "Difference";
            }

          // The notice text is always set to an empty string here, so after serialisation the key
          // holds "" rather than null.
          Chart.SparklineNoticeText = "";
          }
        }
      }

    /// <summary>
    /// Restores the fields written by ToJson. The optional keys Subtitle, Capture, Chart and
    /// VizSettingsObj are read only when present, and Data is parsed only for the DataTable type.
    /// </summary>
    public RPExportDataObjectBase ( IReadOnlyDictionary<string, object> json )
      {
      Title = JsonUtility.LoadString(json, "Title");
      if (JsonUtility.ContainsKey(json, "Subtitle"))
        {
        Subtitle = JsonUtility.LoadString(json, "Subtitle");
        }
      // The type is stored as an int, so this cast relies on the enum's numeric values staying the
      // same between writer and reader.
      Type = (RPExportDataObjectType)JsonUtility.LoadInt(json, "Type");
      if (Type == RPExportDataObjectType.DataTable)
        {
        Data = ClientDataTable.FromJSON((Dictionary<string, object>)JsonUtility.LoadObject(json, "Data"));
        }
      if (json.ContainsKey("Capture"))
        {
        // This virtual call dispatches to the override when the object being built is an
        // RPExportDataObject, so the capture comes back as an SKBitmap rather than as a string.
        CaptureObj = this.ConvertBase64StringToImage((string)JsonUtility.LoadObject(json, "Capture"));
        }
      if (JsonUtility.ContainsKey(json, "Chart"))
        {
        Chart = new RPExportChartObject((IReadOnlyDictionary<string, object>)((Dictionary<string, object>)(JsonUtility.LoadObject(json, "Chart"))));
        }
      if (JsonUtility.ContainsKey(json, "VizSettingsObj"))
        {
        VizSettingsObj = VisualizationSettings.FromJson((Dictionary<string, object>)JsonUtility.LoadObject(json, "VizSettingsObj"));
        }

      }

    public Dictionary<string, object> ToJson ()
      {
      Dictionary<string, object> result = new Dictionary<string, object>();
      JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
      JsonUtility.SaveInt(result, "Type", (int)Type);
      JsonUtility.SaveObject(result, "Title", Title);

      // An empty subtitle is left out, so after a round trip it comes back as null rather than "".
      if (!CPStringUtility.IsNullOrEmpty(Subtitle))
        {
        JsonUtility.SaveObject(result, "Subtitle", Subtitle);
        }

      // For the DataTable type, Data is serialised unconditionally, so such an object needs a
      // non-null Data before ToJson is called.
      if (Type == RPExportDataObjectType.DataTable)
        {
        JsonUtility.SaveJsonObject(result, "Data", Data.ToJson());
        }
      if (CaptureObj != null)
        {
        JsonUtility.SaveObject(result, "Capture", this.GetBase64ImageData(CaptureObj));
        }
      if (Chart != null)
        {
        JsonUtility.SaveJsonObject(result, "Chart", Chart.ToJson());
        }
      if (VizSettingsObj != null)
        {

        JsonUtility.SaveJsonObject(result, "VizSettingsObj", VizSettingsObj.ToJson());
        }
      return result;
      }

    /// <summary>
    /// Base behaviour for captures that are already strings. ToString on a string returns the
    /// string itself, which mirrors the pass-through in ConvertBase64StringToImage.
    /// </summary>
    protected virtual string GetBase64ImageData ( object image )
      {
      return image == null ? null : image.ToString();
      }

    protected virtual object ConvertBase64StringToImage ( string base64Image )
      {
      return base64Image;
      }
    }
  /// <summary>
  /// A typed view over the base class, with the capture exposed as an SKBitmap and encoded as
  /// base64 in JSON.
  /// </summary>
  public class RPExportDataObject : RPExportDataObjectBase
    {
    public SKBitmap Capture
      {
      get
        {
        // A direct cast, so a CaptureObj of any other non-null type makes the getter throw
        // InvalidCastException.
        return (SKBitmap)this.CaptureObj;
        }
      set
        {
        this.CaptureObj = value;
        }
      }
    public RPExportDataObject ( Widget widget, IDataTable table, RPExportOptionsObject options )
      : base(widget, table, options)
      {
      }

    public RPExportDataObject ( RPExportDataObjectType type, string title, IDataTable data, SKBitmap capture )
      : base(type, title, data, capture, null)
      {

      }

    public RPExportDataObject ( RPExportDataObjectType type, string title, IDataTable data, SKBitmap capture, VisualizationSettings vizSettings )
     : base(type, title, data, capture, vizSettings)
      {
      }

    public RPExportDataObject ( RPExportDataObjectType type, string title, string subtitle, IDataTable data, SKBitmap capture )
      : base(type, title, subtitle, data, capture)
      {
      }

    public RPExportDataObject ( IReadOnlyDictionary<string, object> json )
      : base(json)
      {
      }

    protected override object ConvertBase64StringToImage ( string base64Image )
      {
      return NativeDataLayerImageUtility.ConvertBase64StringToImage(base64Image);
      }

    protected override string GetBase64ImageData ( object image )
      {
      // The cast assumes CaptureObj holds an SKBitmap. ToJson only calls this for a non-null
      // capture.
      var skiaImage = (SKBitmap)image;
      return NativeDataLayerImageUtility.GetBase64ImageData(skiaImage);
      }
    }
  }
