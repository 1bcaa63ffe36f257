/*
 * Describes the reference lines drawn across a chart and converts them to and from JSON
 * dictionaries. The abstract base holds the shared style fields and does the common JSON work, and
 * each subclass states its own kind through GetLineType. The data and fixed-value kinds also carry
 * one extra field, which they add to the base dictionary. Every subclass copy constructor accepts
 * any FixedLine, so Clone reuses it and a line can be rebuilt as another kind while keeping its
 * style. ContainsFixedLinePrefix tests a field name against the five name prefixes.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;
namespace Infragistics.ReportPlus.DashboardModel{public abstract class FixedLine:IFixedLine,IDashboardModelObject,IJSONSerializable{public static readonly double THICKNESS_DEFAULT=2;
/// <summary>
/// There is one prefix per line kind, and ContainsFixedLinePrefix checks a name against all five.
/// </summary>
public static readonly string FIXED_LINE_AVERAGE_PREFIX="_rp_fla_";
public static readonly string FIXED_LINE_DATA_PREFIX="_rp_fld_";
public static readonly string FIXED_LINE_FIXEDVALUE_PREFIX="_rp_flfv_";
public static readonly string FIXED_LINE_HIGHEST_PREFIX="_rp_flh_";
public static readonly string FIXED_LINE_LOWEST_PREFIX="_rp_fll_";
public abstract object Clone();
public int?Color{ get; set;}
public NumberFormattingSpec Formatting{ get; set;}
public string Identifier{ get; set;}
public DashboardChartLineStyle LineStyle{ get; set;}
public double Thickness{ get; set;}
public string Title{ get; set;}
/// <summary>
/// These defaults apply to every subclass's parameterless constructor: solid style and a thickness
/// of 2, while Color, Title, Identifier and Formatting stay null.
/// </summary>
public FixedLine(){LineStyle=DashboardChartLineStyle.Solid;Thickness=THICKNESS_DEFAULT;}
public FixedLine(FixedLine other){this.Color=other.Color;this.Formatting=other.Formatting;this.Identifier=other.Identifier;this.LineStyle=other.LineStyle;this.Thickness=other.Thickness;this.Title=other.Title;}
/// <summary>
/// Thickness falls back to 2 when its key is absent. Title is assigned only when its key is
/// present, so a missing Title stays null, which matches ToJson omitting a null Title. The cast
/// requires the parsed formatting spec to be a NumberFormattingSpec.
/// </summary>
public FixedLine(IReadOnlyDictionary<string,object>json){if(JsonUtility.ContainsKey(json,"Formatting")){this.Formatting=(NumberFormattingSpec)FormattingSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["Formatting"]));}this.LineStyle=Infragistics.ReportPlus.DashboardModel.DashboardEnumDeserialization.ReadDashboardChartLineStyle(JsonUtility.LoadString(json,"LineStyle"));this.Thickness=JsonUtility.LoadDouble(json,"Thickness",THICKNESS_DEFAULT);if(JsonUtility.ContainsKey(json,"Title")){Title=JsonUtility.LoadString(json,"Title");}Color=JsonUtility.LoadOptionalInt(json,"Color");Identifier=JsonUtility.LoadString(json,"Identifier");}
/// <summary>
/// The _type and LineType entries are taken from the runtime object, so each subclass gets its own
/// type name and kind without overriding this method. Subclasses that add fields call this first
/// and then add to the returned dictionary.
/// </summary>
public virtual Dictionary<string,object>ToJson(){Dictionary<string,object>dictionary=new Dictionary<string,object>();JsonUtility.SaveObject(dictionary,"_type",JsonUtility.GetClassTypeName(this));if(this.Formatting!=null){JsonUtility.SaveObject(dictionary,"Formatting",this.Formatting.ToJson());}JsonUtility.SaveObject(dictionary,"LineStyle",Infragistics.ReportPlus.DashboardModel.DashboardEnumSerialization.WriteDashboardChartLineStyle(this.LineStyle));JsonUtility.SaveDouble(dictionary,"Thickness",this.Thickness);if(this.Title!=null){JsonUtility.SaveObject(dictionary,"Title",this.Title);}JsonUtility.SaveOptionalInt(dictionary,"Color",this.Color);JsonUtility.SaveObject(dictionary,"LineType",Infragistics.ReportPlus.DashboardModel.DashboardEnumSerialization.WriteDashboardChartLineType(GetLineType()));JsonUtility.SaveObject(dictionary,"Identifier",this.Identifier);return dictionary;}
public virtual DashboardChartLineType GetLineType(){return DashboardChartLineType.None;}
/// <summary>
/// For example, "_rp_fla_Sales" returns true, while "Sales" and null return false.
/// </summary>
public static bool ContainsFixedLinePrefix(string fieldName){if(fieldName==null){return false;}else if(NativeStringUtility.StartsWith(fieldName,FIXED_LINE_AVERAGE_PREFIX)||NativeStringUtility.StartsWith(fieldName,FIXED_LINE_DATA_PREFIX)||NativeStringUtility.StartsWith(fieldName,FIXED_LINE_FIXEDVALUE_PREFIX)||NativeStringUtility.StartsWith(fieldName,FIXED_LINE_HIGHEST_PREFIX)||NativeStringUtility.StartsWith(fieldName,FIXED_LINE_LOWEST_PREFIX)){return true;}return false;}}
public class FixedLineAverage:FixedLine{
public FixedLineAverage(){}public FixedLineAverage(FixedLine other):base(other){}
public FixedLineAverage(IReadOnlyDictionary<string,object>json):base(json){}
public override object Clone(){return new FixedLineAverage(this);}
public override DashboardChartLineType GetLineType(){return DashboardChartLineType.Average;}}
public class FixedLineData:FixedLine{public MeasureColumnSpec DataField{ get; set;}
public FixedLineData():base(){DataField=null;}
/// <summary>
/// DataField is copied only when the source is itself a FixedLineData; converting from another kind
/// leaves it null, but the style fields are still copied.
/// </summary>
public FixedLineData(FixedLine other):base(other){if(other is FixedLineData){this.DataField=((FixedLineData)other).DataField;}}
public FixedLineData(IReadOnlyDictionary<string,object>json):base(json){if(JsonUtility.ContainsKey(json,"DataField")){this.DataField=(MeasureColumnSpec)BaseColumnSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataField"]));}}
public override Dictionary<string,object>ToJson(){Dictionary<string,object>dictionary=base.ToJson();if(DataField!=null){JsonUtility.SaveObject(dictionary,"DataField",DataField.ToJson());}return dictionary;}
public override object Clone(){return new FixedLineData(this);}
public override DashboardChartLineType GetLineType(){return DashboardChartLineType.Data;}}
public class FixedLineFixedValue:FixedLine{public double Value{ get; set;}
public FixedLineFixedValue():base(){Value=0;}
public FixedLineFixedValue(FixedLine other):base(other){if(other is FixedLineFixedValue){this.Value=((FixedLineFixedValue)other).Value;}}
/// <summary>
/// When the Value key is absent, the field keeps its default of 0.
/// </summary>
public FixedLineFixedValue(IReadOnlyDictionary<string,object>json):base(json){if(JsonUtility.ContainsKey(json,"Value")){this.Value=JsonUtility.LoadDouble(json,"Value",0);}}
/// <summary>
/// A NaN Value is not written, so it reloads as 0: the dictionary is saved without Value, and the
/// JSON constructor then leaves Value at 0.
/// </summary>
public override Dictionary<string,object>ToJson(){Dictionary<string,object>dictionary=base.ToJson();if(!double.IsNaN(Value)){JsonUtility.SaveDouble(dictionary,"Value",Value);}return dictionary;}
public override object Clone(){return new FixedLineFixedValue(this);}
public override DashboardChartLineType GetLineType(){return DashboardChartLineType.FixedValue;}}
public class FixedLineHighest:FixedLine{
public FixedLineHighest(){}public FixedLineHighest(FixedLine other):base(other){}
public FixedLineHighest(IReadOnlyDictionary<string,object>json):base(json){}
public override object Clone(){return new FixedLineHighest(this);}
public override DashboardChartLineType GetLineType(){return DashboardChartLineType.Highest;}}
public class FixedLineLowest:FixedLine{
public FixedLineLowest(){}public FixedLineLowest(FixedLine other):base(other){}
public FixedLineLowest(IReadOnlyDictionary<string,object>json):base(json){}
public override object Clone(){return new FixedLineLowest(this);}
public override DashboardChartLineType GetLineType(){return DashboardChartLineType.Lowest;}}}
