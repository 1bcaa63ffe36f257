using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Root of the summarization fields. FromJson uses the "_type" tag to decide which concrete
	/// subclass to build.
	/// </summary>
	public abstract class SummarizationBaseField: IDashboardModelObject
	{
		/// <summary>
		/// Name of the dimension, measure or calculated field
		/// </summary>
		public string FieldName { get; set; }

		/// <summary>
		/// Gets or sets field description overriding the one in data source
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Serializes the object to JSON
		/// </summary>
		/// <returns>Object serialized to JSON</returns>
		public abstract Dictionary<string, object> ToJson();

		/// <summary>
		/// Constructs new instance of SummarizationBaseField
		/// </summary>
		protected SummarizationBaseField()
		{
		}

		/// <summary>
		/// Constructs deep clone copy of specified SummarizationBaseField
		/// </summary>
		/// <param name="other">SummarizationBaseField to clone</param>
		protected SummarizationBaseField(SummarizationBaseField other)
		{
			FieldName = other.FieldName;
			Description = other.Description;
		}

	    /// <summary>
	    /// Constructs new instance of SummarizationBaseField from JSON
	    /// </summary>
	    /// <param name="json">JSON to deserialize from</param>
	    protected SummarizationBaseField(IReadOnlyDictionary<string, object> json)
	    {
		    FieldName = JsonUtility.LoadString(json, "FieldName");
		    Description = JsonUtility.LoadString(json, "Description");
	    }

	    /// <summary>
	    /// Returns null when "_type" is missing or matches none of the three names, so callers must
	    /// check the result. These names must agree with what each ToJson writes as "_type", or
	    /// saved fields load as null.
	    /// </summary>
	    public static SummarizationBaseField FromJson(IReadOnlyDictionary<string, object> json)
	    {
		    // A "_type" that is present but not a string makes the cast throw
		    // InvalidCastException.
		    string typeName = json.ContainsKey("_type") ? (string)json["_type"] : null;

		    if (typeName == "SummarizationDateFieldType")
		    {
			    return new SummarizationDateField(json);
		    }
			
		    if (typeName == "SummarizationRegularFieldType")
		    {
			    return new SummarizationRegularField(json);
		    }
			
		    if (typeName == "SummarizationValueFieldType")
		    {
			    return new SummarizationValueField(json);
		    }

		    return null;
	    }

	    /// <summary>
	    /// Returns deep clone of this instance
	    /// </summary>
	    ///<returns>The cloned instance</returns>
	    public abstract object Clone();
    }

    /// <summary>
    /// Class for sorting, drilldown and formatting descriptor for data grid to visualisation summarisation
    /// </summary>
    public class SummarizationDateField : SummarizationDimensionField
    {
		/// <summary>
		///	Gets or sets date aggregation type
		/// </summary>
	    public DashboardDateAggregationType DateAggregationType { get; set; }

		/// <summary>
		///	Gets or sets date formatting of the descriptor
		/// </summary>
		public DateFormattingSpec DateFormatting { get; set; }

	    /// <summary>
	    /// Constructs new instance of SummarizationDateField
	    /// </summary>
	    public SummarizationDateField()
	    {
		    // DateFormatting starts as null. Only DateAggregationType gets a default.
		    DateAggregationType = DashboardDateAggregationType.Year;
	    }

	    /// <summary>
	    /// Constructs deep clone copy of specified SummarizationDateField
	    /// </summary>
	    /// <param name="other">SummarizationDateField to clone</param>
	    public SummarizationDateField(SummarizationDateField other): base(other)
	    {
		    DateAggregationType = other.DateAggregationType;
		    // The formatting is copied rather than shared, so the clone and the original can
		    // change their formatting independently.
		    DateFormatting = (DateFormattingSpec) CloneUtils.CloneObject(other.DateFormatting);
	    }

	    /// <summary>
	    /// Constructs new instance of SummarizationDateField from JSON
	    /// </summary>
	    /// <param name="json">JSON to deserialize from</param>
	    public SummarizationDateField(IReadOnlyDictionary<string, object> json): base(json)
	    {
		    DateAggregationType = DashboardEnumDeserialization.ReadDateAggregationType(JsonUtility.LoadString(json, "DateAggregationType"));

		    // When the key is absent, DateFormatting stays null, as with the parameterless
		    // constructor.
		    if (JsonUtility.ContainsKey(json, "DateFormatting"))
		    {
			    DateFormatting = new DateFormattingSpec(NativeDataLayerUtility.GetJsonObject(json["DateFormatting"]));
		    }
	    }

	    /// <summary>
	    /// Returns deep clone of this instance
	    /// </summary>
	    ///<returns>The cloned instance</returns>
	    public override object Clone()
	    {
		    return new SummarizationDateField(this);
	    }

		/// <summary>
		/// Serializes the object to JSON
		/// </summary>
		/// <returns>Object serialized to JSON</returns>
		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();

			// The fields from both base classes are written here explicitly. A property added to
			// SummarizationBaseField or SummarizationDimensionField needs a matching line here, in
			// the regular field's ToJson, and in the JSON constructors.
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "FieldName", FieldName);
			JsonUtility.SaveObject(json, "Description", Description);
			JsonUtility.SaveStringList(json, "DrillDownElements", DrillDownElements);
			JsonUtility.SaveObject(json, "SortByField", SortByField);
			JsonUtility.SaveObject(json, "DateAggregationType", DashboardEnumSerialization.WriteDateAggregationType(DateAggregationType));
			JsonUtility.SaveJsonObject(json, "DateFormatting", DateFormatting);

			return json;
		}
    }

	/// <summary>
	/// Shared base of the date and regular fields. It holds drill-down members and an optional sort
	/// field.
	/// </summary>
	public abstract class SummarizationDimensionField : SummarizationBaseField
	{
		/// <summary>
		/// Gets or sets persistent members in cube hierarchies with which to drill down Value cell
		/// </summary>
		public List<string> DrillDownElements { get; set; }

		/// <summary>
		/// Gets or sets custom sort expression on which to apply NumberSortMethod, could be only members of Value or RowOrAxis layout
		/// </summary>
		public string SortByField { get; set; }

		/// <summary>
		/// Constructs new instance of SummarizationDimensionField
		/// </summary>
		protected SummarizationDimensionField()
		{
			// A new field always starts with a non-null, empty drill-down list.
			DrillDownElements = new List<string>();
		}

		/// <summary>
		/// Constructs deep clone copy of specified SummarizationDimensionField
		/// </summary>
		/// <param name="other">SummarizationDimensionField to clone</param>
		protected SummarizationDimensionField(SummarizationDimensionField other): base(other)
		{
			// A new list is built, so drill-down edits on the clone leave the original unchanged.
			// The strings inside are immutable.
			DrillDownElements = CloneListUtils.CloneList(other.DrillDownElements, new List<string>());
			SortByField = other.SortByField;
		}

		/// <summary>
		/// Constructs new instance of SummarizationDimensionField from JSON
		/// </summary>
		/// <param name="json">JSON to deserialize from</param>
		protected SummarizationDimensionField(IReadOnlyDictionary<string, object> json): base(json)
		{
			// The JSON constructor takes whatever LoadStringList returns for this key.
			DrillDownElements = JsonUtility.LoadStringList(json, "DrillDownElements");
			SortByField = JsonUtility.LoadString(json, "SortByField");
		}
	}

    /// <summary>
    /// Class for sorting and drilldown descriptor for data grid to visualisation summarisation
    /// </summary>
    public class SummarizationRegularField : SummarizationDimensionField
	{
		/// <summary>
		/// Constructs new instance of SummarizationRegularField
		/// </summary>
		public SummarizationRegularField()
		{
		}

		/// <summary>
		/// Constructs deep clone copy of specified SummarizationRegularField
		/// </summary>
		/// <param name="other">SummarizationRegularField to clone</param>
		public SummarizationRegularField(SummarizationRegularField other): base(other)
		{
		}

		/// <summary>
		/// Constructs new instance of SummarizationRegularField from JSON
		/// </summary>
		/// <param name="json">JSON to deserialize from</param>
		public SummarizationRegularField(IReadOnlyDictionary<string, object> json): base(json)
		{
		}

		/// <summary>
		/// Returns deep clone of this instance
		/// </summary>
		///<returns>The cloned instance</returns>
		public override object Clone()
		{
			return new SummarizationRegularField(this);
		}

		/// <summary>
		/// Serializes the object to JSON
		/// </summary>
		/// <returns>Object serialized to JSON</returns>
		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();

			// This must write the same inherited keys as the date field's ToJson, because both
			// load through the same SummarizationDimensionField constructor.
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "FieldName", FieldName);
			JsonUtility.SaveObject(json, "Description", Description);
			JsonUtility.SaveStringList(json, "DrillDownElements", DrillDownElements);
			JsonUtility.SaveObject(json, "SortByField", SortByField);

			return json;
		}
	}
}
