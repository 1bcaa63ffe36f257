using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using SkiaSharp;
using System;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// Represents the measure in a data model.
	/// </summary>
	public class RVDataModelMeasure
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RVDataModelMeasure"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="expression">The measure expression based on the target data source. 
		/// To override the default aggregation in a measure, also include the aggregation in the expression like: Sum([fieldname])</param>
		/// <param name="description">The description.</param>
		public RVDataModelMeasure(string name, string expression, string description)
		{
			this.Name = name;
			this.Expression = expression;
			this.Description = description;
		}

		/// <summary>
		/// Gets or sets the name of the field/measure.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the measure expression.
		/// </summary>
		/// <value>
		/// The measure expression.
		/// </value>
		public string Expression { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; set; }
	}

	/// <summary>
	/// Represents a field in a data model.
	/// </summary>
	public class RVDataModelField
	{
		/// <summary>
		/// Gets the field name.
		/// </summary>
		/// <value>
		/// The field name.
		/// </value>
		public string Name { get; }

		/// <summary>
		/// Gets or sets the field label.
		/// </summary>
		/// <value>
		/// The field label.
		/// </value>
		public string Label { get; set; }

		/// <summary>
		/// The description
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// The data type
		/// </summary>
		public RVDashboardDataType Type { get; set; }

		/// <summary>
		/// Indicates whether the week aggregate level is enabled for this field.
		/// </summary>
		public bool WeekLevelEnabled { get; set; }

		/// <summary>
		/// Gets or sets the aggregation to use on the field when the aggregation is set 
		/// to Auto in a dashboard. This setting does not impact field types that do
		/// not support aggregation such as bool, string, etc...
		/// </summary>
		public RVDashboardAggregationType DefaultAggregation { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="RVDataModelField"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="label">The label.</param>
		/// <param name="type">The type.</param>
		public RVDataModelField(string name, string label, RVDashboardDataType type)
		{
			this.Type = type;
			this.Name = name;
			this.Label = label;
			this.DefaultAggregation = RVDashboardAggregationType.Auto;
		}

		/// <summary>
		/// Builds an SDK field from a model field; Label, Type and Description are copied, while
		/// WeekLevelEnabled and DefaultAggregation keep their constructor defaults.
		/// </summary>
		internal RVDataModelField(Field f)
			: this(name: f.FieldName, label: f.FieldLabel, type: Utility.ConvertToRVDashboardDataType(f.FieldType))
		{
			if (f.Metadata != null)
			{
				this.Description = f.Metadata.Description;
			}
		}

		/// <summary>
		/// Sets FieldType before UpdateField, because UpdateField checks the type to decide whether
		/// date settings are needed.
		/// </summary>
		internal Field ToNonCalcField()
		{
			var field = new Field();
			field.FieldType = Utility.ConvertToDashboardDataType(this.Type);
			UpdateField(field);
			return field;
		}

		/// <summary>
		/// Writes this field's values onto an existing model field without touching its FieldType.
		/// </summary>
		internal void UpdateField(Field field)
		{
			field.FieldName = this.Name;
			field.FieldLabel = this.Label;
			// The cast relies on both aggregation enums sharing the same numeric values.
			field.DefaultAggregation = (DashboardAggregationType)this.DefaultAggregation;

			// Week level only applies to Date and DateTime fields; other types leave Settings
			// unchanged.
			if (DashboardModelUtils.IsDateOrDateTime(field.FieldType))
			{
				DateTimeFieldSettings dtSettings = field.Settings as DateTimeFieldSettings;
				// Settings are created only when absent. Settings of another type make the as-cast
				// yield null.
				if (field.Settings == null)
				{
					dtSettings = new DateTimeFieldSettings();
					field.Settings = dtSettings;
				}

				dtSettings.WeekLevelEnabled = this.WeekLevelEnabled;
			}


			// A null Description leaves any existing metadata description untouched rather than
			// clearing it.
			if (this.Description != null)
			{
				if (field.Metadata == null)
				{
					field.Metadata = new FieldMetadata();
				}
				field.Metadata.Description = this.Description;
			}
		}
	}

	/// <summary>
	/// Represents a calculated field in a data model.
	/// </summary>
	public class RVDataModelCalculatedField : RVDataModelField
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RVDataModelCalculatedField"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="label">The label.</param>
		/// <param name="type">The type.</param>
		/// <param name="expression">The expression.</param>
		public RVDataModelCalculatedField(string name, string label, RVDashboardDataType type, string expression)
			: base(name, label, type)
		{
			this.Expression = expression;
		}
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		/// <value>
		/// The expression.
		/// </value>
		public string Expression { get; set; }
	}
}
