/*
 * A treemap bound made of a color and an optional numeric value. It is built with defaults,
 * copied, or read from JSON, and FromJson wraps the JSON constructor. Unlike the data specs,
 * ToJson writes no "_type" tag, only the two fields.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace   Infragistics.ReportPlus.DashboardModel
{

    public   class TreeMapBound : IDashboardModelObject, IJSONSerializable
{
	 public DashboardTreeMapBoundColorType Color {get; set;}
	 public double? Value {get; set;}
    /// <summary>
    /// Defaults to green with no value.
    /// </summary>
    public  TreeMapBound()
        {
        Color = DashboardTreeMapBoundColorType.Green;
        }

    public  TreeMapBound(TreeMapBound other)
        {
        Color = other.Color;
        Value = other.Value;
        }

    public  TreeMapBound(IReadOnlyDictionary<string, object> json)
        {
        Color = DashboardEnumDeserialization.ReadTreeMapBoundColorType(JsonUtility.LoadString(json, "Color"));
        // Value may be absent, in which case it loads through the optional reader as a nullable
        // double.
        Value = JsonUtility.LoadOptionalDouble(json, "Value");
        }

    public virtual object Clone()
    {
        return new TreeMapBound(this);
    }
    
    public virtual Dictionary<string, object> ToJson()
    {
        var result = new Dictionary<string, object>();
        JsonUtility.SaveObject(result, "Color", DashboardEnumSerialization.WriteTreeMapBoundColorType(Color));
        // The nullable Value is written as is through SaveObject, not through an optional-double
        // helper.
        JsonUtility.SaveObject(result, "Value", Value);
        return result;
    }
    
    public static TreeMapBound FromJson(IReadOnlyDictionary<string, object> json)
    {
        return new TreeMapBound(json);
    }
    
}

 }
