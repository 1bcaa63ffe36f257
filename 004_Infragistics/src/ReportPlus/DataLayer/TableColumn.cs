namespace Infragistics.ReportPlus.DataLayer;

using Api;
using DashboardModel;
using Engine;
using System.Collections.Generic;

/// <summary>
/// Refinement of <see cref="IColumn" /> with additional information, such as type, label, formatting, etc.
/// </summary>
public class TableColumn
{
    /// <summary>
    /// Empty constructor
    /// </summary>
    public TableColumn() 
		: base()
	{
		// Attributes is never null after construction, which HasFeature and AddFeature rely on.
		Attributes = new();
    }

	/// <summary>
	/// Clone constructor
	/// </summary>
	/// <param name="other">The column we want to clone</param>
	public TableColumn(TableColumn other)
	{
		Name = other.Name;
		Label = other.Label;
		Type = other.Type;
		// The attributes are cloned so the copy doesn't share them with the original.
		Attributes = CloneUtils.CloneDictionary(other.Attributes);
    }

    /// <summary>
    /// JSON constructor
    /// </summary>
    /// <param name="json">JSON representation of this object</param>
    public TableColumn(IReadOnlyDictionary<string, object> json) 
		: base()
	{
		Name = JsonUtility.LoadString(json, "Name");
		Label = JsonUtility.LoadString(json, "Label");
		Type = DashboardEnumDeserialization.ReadDataType(JsonUtility.LoadString(json, "Type"));
		
		// Attributes are optional, by default an empty dictionary should be created
		Attributes = JsonUtility.LoadTypedDictionary(json, "Attributes");

		// Attributes are optional in JSON, so an empty dictionary replaces a missing one.
		Attributes ??= new();
    }

	/// <summary>
	/// Virtual that allows inheriting classes to expose any attached formatting spec
	/// </summary>
	public virtual FormattingSpec Formatting => null;

	/// <summary>
	/// Virtual that allows inheriting classes to expose any attached conditional formatting spec
	/// </summary>
	public virtual ConditionalFormattingSpec ConditionalFormatting => null;

	/// <summary>
	/// Virtual that allows inheriting classes to expose any attached sorting spec
	/// </summary>
	public virtual DashboardSortingType Sorting => DashboardSortingType.None;

	/// <summary>
	/// The name of the column
	/// </summary>
	public string Name { get; set; }

	/// <summary>
	/// The display name of the column
	/// </summary>
	public string Label { get; set; }

	/// <summary>
	/// The data type of the column
	/// </summary>
	public DashboardDataType Type { get; set; }

	/// <summary>
	/// Custom column attributes
	/// </summary>
	public NativeTypedDictionary Attributes { get; set; }

	/// <summary>
	/// Column name of feature prefix
	/// </summary>
	const string FeaturePrefix = "Feature.";

	/// <summary>
	/// Feature set on a TableColumn used to determine if this is a forecast column.
	/// </summary>
	public const string FeatureForecastValue = "FeatureForecastValue";

	/// <summary>
	/// Feature set on a TableColumn used to determine if this is a forecast range lower bound column.
	/// </summary>
	public const string FeatureForecastLowerBound = "FeatureForecastLower";

	/// <summary>
	/// Feature set on a TableColumn used to determine if this is a forecast range upper bound column.
	/// </summary>
	public const string FeatureForecastUpperBound = "FeatureForecastUpper";

    /// <summary>
    /// Feature set on a TableColumn used to determine if this is an outlier detection column.
    /// </summary>
    public const string FeatureOutliers = "FeatureOutliers";
	
	/// <summary>
	/// Attribute set to the column that references the current one.
	/// </summary>
	public const string AttributeReferencedColumn = "ReferencedColumn";

	/// <summary>
	/// Check if the column has the feature
	/// </summary>
	/// <param name="feature">Feature name</param>
	/// <returns>True if the columns has the given feature otherwise returns false</returns>
	public bool HasFeature(string feature)
    {
		string featureKey = FeaturePrefix + feature;
		// A feature key set to false counts as absent. Example: "Forecast" is stored under
		// "Feature.Forecast".
		return Attributes.ContainsKey(featureKey) && Attributes.GetBoolValue(featureKey);
    }

    /// <summary>
    /// Add a new feature to the exiting list of features.
    /// </summary>
    /// <param name="feature">Feature name</param>
    public void AddFeature(string feature)
    {
		Attributes.SetBoolValue(FeaturePrefix + feature, true);
	}

	/// <summary>
	/// Serializes the object to a dictionary representation
	/// </summary>
	/// <returns>The object as dictionary</returns>
	public virtual Dictionary<string, object> ToJson()
	{
        Dictionary<string, object> json = [];
		// The _type field records the actual subclass so the right type can be rebuilt.
		JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
        JsonUtility.SaveObject(json, "Name", Name);
        JsonUtility.SaveObject(json, "Label", Label);
        JsonUtility.SaveObject(json, "Type", DashboardEnumSerialization.WriteDataType(Type));
		// Only formatting is serialized; conditional formatting and sorting are not written.
		FormattingSpec format = Formatting;
		if (format != null)
		{
			json["Formatting"] = ((IDashboardModelObject)format).ToJson();
		}
        JsonUtility.SaveContainer(json, "Attributes", Attributes);
        return json;
    }

	/// <summary>
	/// Subclasses override this so cloning keeps the concrete type.
	/// </summary>
	internal virtual TableColumn Clone()
	{
		return new(this);
	}
}
