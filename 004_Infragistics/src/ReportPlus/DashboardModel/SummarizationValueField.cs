using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Summarization value field
	/// </summary>
	public class SummarizationValueField : SummarizationBaseField
	{
		/// <summary>
		/// Label of the field
		/// </summary>
		public string FieldLabel { get; set; }

		/// <summary>
		/// Flag indicating if the field is hidden
		/// </summary>
		public bool IsHidden { get; set; }

		/// <summary>
		/// Aggregation type of the field
		/// </summary>
		public DashboardAggregationType AggregationType { get; set; }

		/// <summary>
		/// Sorting type of the field
		/// </summary>
		public DashboardSortingType Sorting { get; set; }

		/// <summary>
		/// Flag indicating if the field is calculated or has an expression
		/// </summary>
		public bool IsCalculated { get; set; }

		/// <summary>
		/// Expression of the field
		/// </summary>
		public string Expression { get; set; }

		/// <summary>
		/// Visual formatting
		/// </summary>
		public FormattingSpec Formatting { get; set; }

		/// <summary>
		/// Metadata formatting
		/// </summary>
		public FormattingSpec MetadataFormatting { get; set; }

		/// <summary>
		/// ConditionalFormatting spec
		/// </summary>
		public ConditionalFormattingSpec ConditionalFormatting { get; set; }

		/// <summary>
		/// Field filter
		/// </summary>
		public Filter Filter { get; set; }

		/// <summary>
		/// Contains value field user caption
		/// </summary>
		public string UserCaption { get; set; }

		/// <summary>
		/// Flag indicating whether field is of type IDataModelMeasure in data model, if model is used
		/// </summary>
		public bool IsDataModelMeasure { get; set; } = false;

		/// <summary>
		/// Starts as a sum with no sorting, so a field added without further setup aggregates as
		/// Sum.
		/// </summary>
		public SummarizationValueField()
		{
			this.AggregationType = DashboardAggregationType.Sum;
			this.Sorting = DashboardSortingType.None;
		}

		#region Clone

		/// <summary>
		/// Copy constructor: formatting, conditional formatting and filter go through CloneUtils,
		/// so the copy gets its own objects for them and strings and enums are assigned directly.
		/// </summary>
		public SummarizationValueField(SummarizationValueField other) : base(other)
		{
			this.FieldLabel = other.FieldLabel;
			this.IsHidden = other.IsHidden;
			this.AggregationType = other.AggregationType;
			this.Sorting = other.Sorting;
			this.IsCalculated = other.IsCalculated;
			this.Expression = other.Expression;
			this.Formatting = (FormattingSpec)CloneUtils.CloneObject(other.Formatting);
			this.MetadataFormatting = (FormattingSpec)CloneUtils.CloneObject(other.MetadataFormatting);
			this.ConditionalFormatting = (ConditionalFormattingSpec)CloneUtils.CloneObject(other.ConditionalFormatting);
			this.Filter = (Filter)CloneUtils.CloneObject(other.Filter);
			this.UserCaption = other.UserCaption;
			this.IsDataModelMeasure = other.IsDataModelMeasure;
		}

		#endregion

		#region IJSONSerializable Members

		/// <summary>
		/// Absent keys for the formatting specs, conditional formatting and filter leave those
		/// properties null, and ToJson writes them back through SaveJsonObject.
		/// </summary>
		public SummarizationValueField(IReadOnlyDictionary<string, object> json) : base(json)
		{
			this.FieldLabel = json.LoadString("FieldLabel");
			this.IsHidden = json.LoadBool("IsHidden");
			// The aggregation and sorting enums are read from strings, so the text written by
			// DashboardEnumSerialization must stay readable by DashboardEnumDeserialization.
			this.AggregationType = DashboardEnumDeserialization.ReadAggregationType(json.LoadString("AggregationType"));
			this.Sorting = DashboardEnumDeserialization.ReadSortingType(json.LoadString("Sorting"));
			this.IsCalculated = json.LoadBool("IsCalculated");
			this.Expression = json.LoadString("Expression");

			if (json.ContainsKey("Formatting"))
				this.Formatting = FormattingSpec.FromJson(json["Formatting"].GetJsonObject());

			if (json.ContainsKey("MetadataFormatting"))
				this.MetadataFormatting = FormattingSpec.FromJson(json["MetadataFormatting"].GetJsonObject());

			if (json.ContainsKey("ConditionalFormatting"))
				this.ConditionalFormatting = new ConditionalFormattingSpec(json["ConditionalFormatting"].GetJsonObject());

			if (json.ContainsKey("Filter"))
				this.Filter = Filter.FromJson(json["Filter"].GetJsonObject());

			this.UserCaption = json.LoadString("UserCaption");
			// Older JSON without this key loads as false, matching the property default.
			this.IsDataModelMeasure = json.LoadBool("IsDataModelMeasure", false);
		}

		public override object Clone()
		{
			return new SummarizationValueField(this);
		}

		/// <summary>
		/// FieldName and Description are written here as well as this class's own fields, so a
		/// field added to the base class also has to be added here to survive a save.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> dic = new Dictionary<string, object>();

			// The "_type" entry carries the class type name alongside the data.
			dic.SaveObject("_type", this.GetClassTypeName());
			dic.SaveObject("FieldName", this.FieldName);
			dic.SaveObject("Description", this.Description);
			dic.SaveObject("FieldLabel", this.FieldLabel);
			dic.SaveBool("IsHidden", this.IsHidden);
			dic.SaveObject("AggregationType", DashboardEnumSerialization.WriteAggregationType(this.AggregationType));
			dic.SaveObject("Sorting", DashboardEnumSerialization.WriteSortingType(this.Sorting));
			dic.SaveBool("IsCalculated", this.IsCalculated);
			dic.SaveObject("Expression", this.Expression);
			dic.SaveJsonObject("Formatting", this.Formatting);
			dic.SaveJsonObject("MetadataFormatting", this.MetadataFormatting);
			dic.SaveJsonObject("ConditionalFormatting", this.ConditionalFormatting);
			dic.SaveJsonObject("Filter", this.Filter);
			dic.SaveObject("UserCaption", this.UserCaption);
			dic.SaveBool("IsDataModelMeasure", this.IsDataModelMeasure);

			return dic;
		}

		#endregion
	}
}
