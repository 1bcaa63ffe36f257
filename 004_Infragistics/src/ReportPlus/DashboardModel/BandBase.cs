/*
 * Abstract base for bands that carry a type, a color, an optional numeric Value and a shape. The
 * defaults are Percentage, Blue and no shape, with Value left null. FromJson reads the "_type" key
 * and builds either a ConditionalFormattingBand or a GaugeBand through its JSON constructor.
 * Subclasses supply ToJson.
 */
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
    public abstract class BandBase : IJSONSerializable
    {
        public DashboardBandType Type { get; set; }
        public DashboardBandColorType Color { get; set; }
        public double? Value { get; set; }
        public DashboardShapeType Shape { get; set; }

        protected BandBase()
        {
            Type = DashboardBandType.Percentage;
            Color = DashboardBandColorType.Blue;
            Shape = DashboardShapeType.None;
        }

        protected BandBase(BandBase other)
        {
            Type = other.Type;
            Color = other.Color;
            Value = other.Value;
            Shape = other.Shape;
        }

        protected BandBase(IReadOnlyDictionary<string, object> json)
        {
            Type = DashboardEnumDeserialization.ReadBandType(JsonUtility.LoadString(json, "Type"));
            Color = DashboardEnumDeserialization.ReadBandColorType(JsonUtility.LoadString(json, "Color"));
            // Value is nullable and is read as an optional double, so an unset value does not have
            // to become 0.
            Value = JsonUtility.LoadOptionalDouble(json, "Value");
            Shape = DashboardEnumDeserialization.ReadShapeType(JsonUtility.LoadString(json, "Shape"));
        }

        public static BandBase FromJson(IReadOnlyDictionary<string, object> json)
        {
            // A missing "_type" key gives null, which falls through to the default branch. The
            // cast throws if the stored value is not a string.
            string _type = json.ContainsKey("_type") ? (string)json["_type"] : null;
            switch (_type)
            {
                case "ConditionalFormattingBandType":
                    return new ConditionalFormattingBand(json);
                case "GaugeBandType":
                    return new GaugeBand(json);
                default:
                    // Unknown or missing type names return null rather than throwing, so callers
                    // must check the result.
                    return null;
            }
        }

        public abstract Dictionary<string, object> ToJson();
    }
}
