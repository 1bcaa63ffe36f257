namespace Infragistics.ReportPlus.DataLayer;

using DashboardModel;
using System.Collections.Generic;

/// <summary>
/// This is a refinement of <see cref="TableColumn" /> that holds a reference to the <see cref="Field" /> that is the exact source of information of the column
/// </summary>
public class FieldTableColumn : TableColumn
{
    /// <summary>
    /// Empty constructor to a new empty instance.
    /// </summary>
    public FieldTableColumn() 
		: base()
	{
	}

    /// <summary>
    /// JSON constructor
    /// </summary>
    /// <param name="json">JSON representation of this object</param>
    public FieldTableColumn(IReadOnlyDictionary<string, object> json)
		: base(json)
	{
		// SourceField is optional and stays null when the key is absent.
		if (JsonUtility.ContainsKey(json, "SourceField"))
		{
			SourceField = new(NativeDataLayerUtility.GetJsonObject(json["SourceField"]));
		}
	}

    /// <summary>
    /// Clone constructor
    /// </summary>
    /// <param name="other">FieldTableColumn to be cloned</param>
    public FieldTableColumn(FieldTableColumn other)
		: base(other)
	{
		if (other.SourceField != null)
		{
			// The field is copied so the clone doesn't share it with the original.
			SourceField = new(other.SourceField);
		}
	}

    /// <summary>
    /// Access to the <see cref="Field"/> that describes this colum
    /// </summary>
    public Field SourceField { get; set; }

	/// <summary>
	/// All three specs come from the source field, falling back to none when it is unset.
	/// </summary>
	public override FormattingSpec Formatting
	{
		get
		{
			return SourceField?.Formatting;
		}
	}

	public override ConditionalFormattingSpec ConditionalFormatting
	{
		get
		{
			return SourceField?.ConditionalFormatting;
		}
	}

	public override DashboardSortingType Sorting
	{
		get
		{
			return SourceField?.Sorting ?? DashboardSortingType.None;
		}
	}

	public override Dictionary<string, object> ToJson()
	{
		Dictionary<string, object> json = base.ToJson();
		// The source field is added after the base fields, so the base JSON is kept as is.
		JsonUtility.SaveJsonObject(json, "SourceField", SourceField);
        return json;
    }

    /// <summary>
    /// Overridden so a clone stays a FieldTableColumn and keeps its source field.
    /// </summary>
    internal override TableColumn Clone()
    {
        return new FieldTableColumn(this);
    }
}
