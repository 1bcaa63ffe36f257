/*
 * Per-column display settings for a visualization: the column name, an optional width and a text
 * alignment. It can be created with defaults, copied or read from JSON, and FromJson wraps the
 * JSON constructor. ToJson writes the same three keys the JSON constructor reads, with no type
 * tag, and converts the alignment to and from its string form.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace   Infragistics.ReportPlus.DashboardModel
{

    public   class VisualizationColumnStyle : IDashboardModelObject, IJSONSerializable
{
	 /**
	 * The internal name of the column
	 */
	 public string ColumnName {get; set;}
	 
	 /**
	 * Width is nullable
	 */
	 public double? Width {get; set;}
	 
	 /**
	 * Text alignment for the column
	 */
	 public DashboardTextAlignment TextAlignment {get; set;}
    public  VisualizationColumnStyle()
        {
        // Alignment defaults to Inherit; the name and width start out null.
        TextAlignment = DashboardTextAlignment.Inherit;
        }

    public  VisualizationColumnStyle(VisualizationColumnStyle other)
        {
        ColumnName = other.ColumnName;
        Width = other.Width;
        TextAlignment = other.TextAlignment;
        }

    public  VisualizationColumnStyle(IReadOnlyDictionary<string, object> json)
        {
        ColumnName = JsonUtility.LoadString(json, "ColumnName");
        // A missing width loads as null through the optional-double reader.
        Width = JsonUtility.LoadOptionalDouble(json, "Width");
        TextAlignment = DashboardEnumDeserialization.ReadTextAlignment(JsonUtility.LoadString(json, "TextAlignment"));
        }

    public virtual object Clone()
    {
        return new VisualizationColumnStyle(this);
    }
    
    public virtual Dictionary<string, object> ToJson()
    {
        var result = new Dictionary<string, object>();
        JsonUtility.SaveObject(result, "ColumnName", ColumnName);
        // Width is written with the optional-double helper, the counterpart of the
        // LoadOptionalDouble call used when loading.
        JsonUtility.SaveOptionalDouble(result, "Width", Width);
        JsonUtility.SaveObject(result, "TextAlignment", DashboardEnumSerialization.WriteTextAlignment(TextAlignment));
        return result;
    }
    
    public static VisualizationColumnStyle FromJson(IReadOnlyDictionary<string, object> json)
    {
        return new VisualizationColumnStyle(json);
    }
    
}
 
}
