/*
 * Models one column of a data source item as the dashboard sees it and keeps three paths in step:
 * a copy constructor that duplicates nested settings, a JSON constructor, and ToJson, which write
 * and read the same keys. The parameterless constructor sets Sorting to None and
 * DefaultAggregation to Auto. The name-and-type constructors and the JSON constructor chain to it,
 * so those defaults hold unless something sets them. The remaining methods derive the display
 * name, the fiscal year start and the date aggregation steps by passing the field type and date
 * settings to DashboardModelUtils, and pick a default filter by field type.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// A field of a tabular data source item as the dashboard uses it: name, labels, type,
	/// filter, formatting, sorting and, for calculated fields, the expression.
	/// </summary>
	public class Field : IDashboardModelObject, IJSONSerializable
	{
		public string FieldName { get; set; }
		public string FieldLabel { get; set; }
		public string UserCaption { get; set; }
		public DashboardDataType FieldType { get; set; }
		public bool IsHidden { get; set; }
		public bool IsCalculated { get; set; }
		public string Expression { get; set; }
		public string TableAlias { get; set; }
		public string SortByField { get; set; }
		public DashboardSortingType Sorting { get; set; }
		public DashboardAggregationType DefaultAggregation { get; set; }
		public Filter Filter { get; set; }
		public FormattingSpec Formatting { get; set; }
		public ConditionalFormattingSpec ConditionalFormatting { get; set; }
		public FieldSettings Settings { get; set; }
		public FieldMetadata Metadata { get; set; }
		public NativeTypedDictionary Properties { get; set; }

		public Field()
		{
			Sorting = DashboardSortingType.None;
			DefaultAggregation = DashboardAggregationType.Auto;
		}

		/// <summary>
		/// Same as the three-argument form with a null label.
		/// </summary>
		public Field(string fieldName, DashboardDataType fieldType)
			: this(fieldName, null, fieldType)
		{
		}

		public Field(string fieldName, string fieldLabel, DashboardDataType fieldType)
			: this()
		{
			FieldName = fieldName;
			FieldLabel = fieldLabel;
			FieldType = fieldType;
		}

		/// <summary>
		/// Does not chain to the parameterless constructor, because every property is copied from
		/// other anyway. Nested objects are passed through CloneUtils.CloneObject rather than
		/// shared by reference, and Properties is cloned only when present, so a null stays null.
		/// </summary>
		public Field(Field other)
		{
			FieldName = other.FieldName;
			FieldLabel = other.FieldLabel;
			UserCaption = other.UserCaption;
			FieldType = other.FieldType;
			IsHidden = other.IsHidden;
			IsCalculated = other.IsCalculated;
			Expression = other.Expression;
			TableAlias = other.TableAlias;
			SortByField = other.SortByField;
			Sorting = other.Sorting;
			DefaultAggregation = other.DefaultAggregation;
			Filter = (Filter)CloneUtils.CloneObject(other.Filter);
			Formatting = (FormattingSpec)CloneUtils.CloneObject(other.Formatting);
			ConditionalFormatting = (ConditionalFormattingSpec)CloneUtils.CloneObject(other.ConditionalFormatting);
			Settings = (FieldSettings)CloneUtils.CloneObject(other.Settings);
			Metadata = (FieldMetadata)CloneUtils.CloneObject(other.Metadata);
			Properties = other.Properties != null ? other.Properties.Clone() : null;
		}

		/// <summary>
		/// Keys that are absent keep the defaults from this(): Sorting None, DefaultAggregation
		/// Auto, and null for Filter, Formatting, ConditionalFormatting, Settings, Metadata and
		/// Properties.
		/// </summary>
		public Field(IReadOnlyDictionary<string, object> json)
			: this()
		{
			FieldName = JsonUtility.LoadString(json, "FieldName");
			FieldLabel = JsonUtility.LoadString(json, "FieldLabel");
			UserCaption = JsonUtility.LoadString(json, "UserCaption");
			FieldType = DashboardEnumDeserialization.ReadDataType(JsonUtility.LoadString(json, "FieldType"));
			IsHidden = JsonUtility.LoadBool(json, "IsHidden");
			IsCalculated = JsonUtility.LoadBool(json, "IsCalculated");
			Expression = JsonUtility.LoadString(json, "Expression");
			TableAlias = JsonUtility.LoadString(json, "TableAlias");
			SortByField = JsonUtility.LoadString(json, "SortByField");
			if (JsonUtility.ContainsKey(json, "Sorting"))
				Sorting = DashboardEnumDeserialization.ReadSortingType(JsonUtility.LoadString(json, "Sorting"));
			if (JsonUtility.ContainsKey(json, "DefaultAggregation"))
				DefaultAggregation = DashboardEnumDeserialization.ReadAggregationType(JsonUtility.LoadString(json, "DefaultAggregation"));
			// Filter.FromJson picks the filter subclass from its "_type" and returns null for a
			// missing or unknown tag, so such a filter leaves Filter null.
			if (JsonUtility.ContainsKey(json, "Filter"))
				Filter = Filter.FromJson(NativeDataLayerUtility.GetJsonObject(json["Filter"]));
			if (JsonUtility.ContainsKey(json, "Formatting"))
				Formatting = FormattingSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["Formatting"]));
			if (JsonUtility.ContainsKey(json, "ConditionalFormatting"))
				ConditionalFormatting = new ConditionalFormattingSpec(NativeDataLayerUtility.GetJsonObject(json["ConditionalFormatting"]));
			if (JsonUtility.ContainsKey(json, "Settings"))
				Settings = FieldSettings.FromJson(NativeDataLayerUtility.GetJsonObject(json["Settings"]));
			if (JsonUtility.ContainsKey(json, "Metadata"))
				Metadata = new FieldMetadata(NativeDataLayerUtility.GetJsonObject(json["Metadata"]));
			if (JsonUtility.ContainsKey(json, "Properties"))
				Properties = JsonUtility.LoadTypedDictionary(json, "Properties");
		}

		public virtual object Clone()
		{
			return new Field(this);
		}

		/// <summary>
		/// Sorting and DefaultAggregation are always written as strings, and the JSON constructor
		/// reads them back whenever the key exists. A saved field therefore restores them exactly
		/// instead of falling back to the defaults.
		/// </summary>
		public virtual Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "FieldName", FieldName);
			JsonUtility.SaveObject(json, "FieldLabel", FieldLabel);
			JsonUtility.SaveObject(json, "UserCaption", UserCaption);
			JsonUtility.SaveObject(json, "FieldType", DashboardEnumSerialization.WriteDataType(FieldType));
			JsonUtility.SaveBool(json, "IsHidden", IsHidden);
			JsonUtility.SaveBool(json, "IsCalculated", IsCalculated);
			JsonUtility.SaveObject(json, "Expression", Expression);
			JsonUtility.SaveObject(json, "TableAlias", TableAlias);
			JsonUtility.SaveObject(json, "SortByField", SortByField);
			JsonUtility.SaveObject(json, "Sorting", DashboardEnumSerialization.WriteSortingType(Sorting));
			JsonUtility.SaveObject(json, "DefaultAggregation", DashboardEnumSerialization.WriteAggregationType(DefaultAggregation));
			JsonUtility.SaveObject(json, "Filter", Filter);
			JsonUtility.SaveObject(json, "Formatting", Formatting);
			JsonUtility.SaveObject(json, "ConditionalFormatting", ConditionalFormatting);
			JsonUtility.SaveObject(json, "Settings", Settings);
			JsonUtility.SaveObject(json, "Metadata", Metadata);
			JsonUtility.SaveContainer(json, "Properties", Properties);
			return json;
		}

		/// <summary>
		/// Includes the user caption; use the bool overload to leave it out.
		/// </summary>
		public string GetFieldDisplayName()
		{
			return GetFieldDisplayName(true);
		}

		public string GetFieldDisplayName(bool includeUserCaption)
		{
			return DashboardModelUtils.GetFieldDisplayName(this, includeUserCaption);
		}

		/// <summary>
		/// Returns 0 when Settings is null or is not DateTimeFieldSettings, because the is test
		/// fails in both cases; otherwise returns the month stored in the date settings.
		/// </summary>
		public int GetFiscalYearStartMonth()
		{
			return Settings is DateTimeFieldSettings ? ((DateTimeFieldSettings)Settings).DateFiscalYearStartMonth : 0;
		}

		/// <summary>
		/// The as cast passes null to DashboardModelUtils when Settings is absent or of another
		/// type; GetPreviousDateAggregation below passes the same three arguments.
		/// </summary>
		public DashboardDateAggregationType GetNextDateAggregation(DashboardDateAggregationType aggregation)
		{
			return DashboardModelUtils.GetNextDateAggregation(FieldType, aggregation, Settings as DateTimeFieldSettings);
		}

		public DashboardDateAggregationType GetPreviousDateAggregation(DashboardDateAggregationType aggregation)
		{
			return DashboardModelUtils.GetPreviousDateAggregation(FieldType, aggregation, Settings as DateTimeFieldSettings);
		}

		/// <summary>
		/// An empty filter of the kind that matches the field type: date and time fields get a
		/// date or time filter, numbers a number filter, everything else a string filter.
		/// </summary>
		public Filter CreateDefaultFilter()
		{
			// Date and DateTime share DateTimeFilter, and any type not listed falls to
			// StringFilter.
			switch (FieldType)
			{
				case DashboardDataType.Date:
				case DashboardDataType.DateTime:
					return new DateTimeFilter();
				case DashboardDataType.Time:
					return new TimeFilter();
				case DashboardDataType.Number:
					return new NumberFilter();
				default:
					return new StringFilter();
			}
		}
	}
}
