/*
 * Models a dashboard text box whose content is fixed text, not bound data. It can be built three
 * ways: with defaults, as a copy of another instance, or from a parsed JSON dictionary. Clone goes
 * through the copy constructor. ToJson writes its own fields together with the inherited DataSpec
 * fields, and enum values are stored as strings. Every capability flag inherited from DataSpec is
 * overridden to report false.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace   Infragistics.ReportPlus.DashboardModel
{

    public   class TextBoxDataSpec : DataSpec, IDashboardModelObject, IJSONSerializable
{
	 public string Text {get; set;}
	 public DashboardFontSizeType FontSize {get; set;}
	 public DashboardTextAlignment Alignment {get; set;}
	 public JsonObjectWrapper RichTextFormatting {get; set;}
    /// <summary>
    /// Starts with medium font and left alignment; Text and RichTextFormatting stay null until set.
    /// </summary>
    public  TextBoxDataSpec()
        {
        FontSize = DashboardFontSizeType.Medium;
        Alignment = DashboardTextAlignment.Left;
        }

    public  TextBoxDataSpec(TextBoxDataSpec other) : base(other)
        {
        Text = other.Text;
        FontSize = other.FontSize;
        Alignment = other.Alignment;
        // Unlike the string and enum fields, which are plain assignments, the rich formatting
        // object goes through CloneUtils.CloneObject.
        RichTextFormatting = (JsonObjectWrapper)CloneUtils.CloneObject(other.RichTextFormatting);
        }

    public  TextBoxDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
        Text = JsonUtility.LoadString(json, "Text");
        // Font size and alignment are stored as strings in JSON and converted here; ToJson
        // reverses this through the matching DashboardEnumSerialization writers.
        FontSize = DashboardEnumDeserialization.ReadFontSizeType(JsonUtility.LoadString(json, "FontSize"));
        Alignment = DashboardEnumDeserialization.ReadTextAlignment(JsonUtility.LoadString(json, "Alignment"));
        RichTextFormatting = JsonUtility.LoadJsonObjectWrapper(json, "RichTextFormatting");
        }

    public virtual object Clone()
    {
        return new TextBoxDataSpec(this);
    }
    
    public override Dictionary<string, object> ToJson()
    {
        var result = new Dictionary<string, object>();
        // ToJson does not call a base serializer, so the inherited DataSourceItem, Expiration and
        // Bindings are written here next to the "_type" tag.
        JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
        JsonUtility.SaveJsonObject(result, "DataSourceItem", this.DataSourceItem);
        JsonUtility.SaveInt(result, "Expiration", this.Expiration);
        JsonUtility.SaveJsonObject(result, "Bindings", this.Bindings);
        JsonUtility.SaveObject(result, "Text", Text);
        JsonUtility.SaveObject(result, "FontSize", DashboardEnumSerialization.WriteFontSizeType(FontSize));
        JsonUtility.SaveObject(result, "Alignment", DashboardEnumSerialization.WriteTextAlignment(Alignment));
        JsonUtility.SaveJsonObjectWrapper(result, "RichTextFormatting", RichTextFormatting);
        return result;
    }
    /// <summary>
    /// The five overrides below all return false, so this spec opts out of date and numeric
    /// aggregation, data filters, tabular and XMLA handling.
    /// </summary>
    public override bool SupportsDateAggregation 
    {
        get
        {
            return false;
        }
    }
    public override bool SupportsDataFilters 
    {
        get
        {
            return false;
        }
    }
    public override bool IsTabular 
    {
        get
        {
            return false;
        }
    }
    public override bool IsXmla 
    {
        get
        {
            return false;
        }
    }
    public override bool SupportsNumericAggregation 
    {
        get
        {
            return false;
        }
    }
    
}

 }
