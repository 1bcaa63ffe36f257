using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Newtonsoft.Json;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Spec for the column
	/// </summary>
	public class TabularColumnSpec : BaseColumnSpec
	{	
		private void CopyAdditionalProperties(TabularColumnSpec other)
		{
			this.Location = other.Location;
		}

		/// <summary>
		/// Column identifier
		/// </summary>
		public override string Identifier
		{
			get { return TabularField != null ? TabularField.FieldName : null; }
		}

		/// <summary>
		/// Column name
		/// </summary>
		public override string Name
		{
			get { return Identifier; }
		}

		/// <summary>
		/// Label of the column
		/// </summary>
		public override string Label
		{
			get { return (TabularField != null)? TabularField.GetFieldDisplayName() : null; }
			// Setting a label with no TabularField does nothing, and the getter then returns null.
			set { if (TabularField != null)TabularField.FieldLabel = value; }
		}

		/// <summary>
		/// Column description
		/// </summary>
		public override string Description
		{
			get { return TabularField != null && TabularField.Metadata != null ? TabularField.Metadata.Description : null; }
		}

		/// <summary>
		/// Type of the column
		/// </summary>
		public override DashboardDataType Type
		{
			// With no TabularField the column reports Number and ignores assignments.
			get { return TabularField != null ? TabularField.FieldType : DashboardDataType.Number; }
			set { if (TabularField != null) TabularField.FieldType = value; }
		}

		/// <summary>
		/// Display type of column
		/// </summary>
		/// <remarks>
		/// It's actual to handle edge cases in UI, for example in pie.
		/// The decision whether to use `Aggregation` or `Type` to represent column in such cases
		/// is made in real time.
		/// </remarks>
		public override DashboardDataType DisplayType
		{
			get { return TabularField != null ? TabularField.FieldType : DashboardDataType.Number; }
		}

		/// <summary>
		/// Column aggregation
		/// </summary>
		public override DashboardAggregationType Aggregation
		{
			// Always Auto and assignments are dropped: a tabular column has no aggregation of its
			// own.
			get { return DashboardAggregationType.Auto; }
			set { }
		}

		/// <summary>
		/// Axis association of the column
		/// </summary>
		public override ColumnAxisSpec Axis
		{
			// When no axis was set, each read returns a new empty ColumnAxisSpec, so changes made
			// to that instance are lost; assign the property to keep them.
			get { return this._axis ?? new ColumnAxisSpec(); }
			set { this._axis = value; }
		}

		/// <summary>
		/// Date truncation granularity
		/// </summary>
		public override DashboardDateAggregationType DateAggregation
		{
			// Always Year and assignments are dropped.
			get { return DashboardDateAggregationType.Year; }
			set { }
		}
		public override int DateFiscalYearStartMonth
		{
			// Returns 0 when there is no field or the field's settings are not date settings.
			get { return TabularField == null || !(TabularField.Settings is DateTimeFieldSettings) ? 0 : ((DateTimeFieldSettings)TabularField.Settings).DateFiscalYearStartMonth; }
			// Replaces any non-date settings on the field with new DateTimeFieldSettings before
			// storing the month, so earlier settings of another type are discarded.
			set { if (TabularField == null) return; if (!(TabularField.Settings is DateTimeFieldSettings)) TabularField.Settings = new DateTimeFieldSettings(); ((DateTimeFieldSettings)TabularField.Settings).DateFiscalYearStartMonth = value; }
		}

		private ColumnAxisSpec _axis;

		/// <summary>
		/// Filter details
		/// </summary>
		public override Filter Filter
		{
			get { return TabularField != null ? TabularField.Filter : null; }
			set { if (TabularField != null) TabularField.Filter = value; }
		}

		/// <summary>
		/// Display formatting
		/// </summary>
		public override FormattingSpec Formatting
		{
			get { return TabularField != null ? TabularField.Formatting : null; }
			set { if (TabularField != null) TabularField.Formatting = value; }
		}

		/// <summary>
		/// Display formatting specified in metadata
		/// </summary>
		public override FormattingSpec MetadataFormatting
		{
			get { return TabularField == null || TabularField.Metadata == null ? null : TabularField.Metadata.Formatting; }
		}

		/// <summary>
		/// ConditionalFormatting spec
		/// </summary>
		public override ConditionalFormattingSpec ConditionalFormatting
		{
			get { return TabularField != null ? TabularField.ConditionalFormatting : null; }
			set { if (TabularField != null) TabularField.ConditionalFormatting = value; }
		}

		/// <summary>
		/// Sorting of the column
		/// </summary>
		public override DashboardSortingType Sorting
		{
			get { return TabularField != null ? TabularField.Sorting : DashboardSortingType.None; }
			set { if (TabularField != null) TabularField.Sorting = value; }
		}

		/// <summary>
		/// Identifier of column, which sorts this column
		/// </summary>
		public override string SortByField
		{
			get { return null; }
			set {}
		}

		/// <summary>
		/// Placeholder for the value expression
		/// </summary>
		public override string Expression
		{
			get { return this.TabularField != null ? this.TabularField.Expression : null; }
			set { if (TabularField != null) TabularField.Expression = value; }
		}

		/// <summary>
		/// Indicates measure is based on calculated column, that gets calculation in runtime
		/// </summary>
		public override bool IsCalculated
		{
			get { return TabularField != null && this.TabularField.IsCalculated; }
			set { if (TabularField != null) TabularField.IsCalculated = value; }
		}

		private bool _isHidden;

		/// <summary>
		/// Indicates whether the column is hidden
		/// </summary>
		public override bool IsHidden
		{
			get { return this._isHidden; }
			// Stored locally as well as on the field, so the value survives when TabularField is
			// null or is attached later.
			set { this._isHidden = value; if (TabularField != null) TabularField.IsHidden = value; }
		}

		/// <summary>
		/// Indicates that column sorted by caption
		/// </summary>
		public override bool SortByCaption
		{
			get { return false; }
			set { }
		}

		/// <summary>
		/// Contains column user caption
		/// </summary>
		public override string UserCaption { 
			get { return TabularField != null ? TabularField.UserCaption : null; }
			set { if (TabularField != null) TabularField.UserCaption = value; }}

		/// <summary>
		/// Contains field user caption if it isn't null and blank, otherwise - field display name
		/// </summary>
		public override string DisplayCaption
		{
			get
			{
				// A caption that is blank counts as missing and falls back to the field's display
				// name.
				if (UserCaption != null && !UserCaption.IsBlank()) return UserCaption;
				return TabularField != null ? TabularField.GetFieldDisplayName() : null;
			}
		}

		/// <summary>
		/// The name of the field this column is based for
		/// </summary>
		public string FieldName { get; set; }

		public TabularColumnSpec() { }

		#region Clone

		/// <summary>
		/// The Axis read goes through the getter, so a source with no axis gives the copy a new
		/// empty ColumnAxisSpec instead of null.
		/// </summary>
		public TabularColumnSpec(TabularColumnSpec other) : base(other)
		{
			this.Axis = other.Axis;
			this.FieldName = other.FieldName;
			this.IsHidden = other.IsHidden;
			// Location is copied after the base constructor has run.
			this.CopyAdditionalProperties(other);
		}

		#endregion

		#region IJSONSerializable Members

		public TabularColumnSpec(IReadOnlyDictionary<string, object> json) : base(json)
		{
			if (json.ContainsKey("Axis")) this.Axis = ColumnAxisSpec.FromJson(json["Axis"].GetJsonObject());
			this.FieldName = json.LoadString("FieldName");
			this.IsHidden = json.LoadBool("IsHidden");
		}

		public virtual object Clone()
		{
			return new TabularColumnSpec(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> dic = new Dictionary<string, object>();

			dic.SaveObject("_type", this.GetClassTypeName());
			// Because the getter never returns null, an "Axis" entry is always written, even when
			// none was set.
			if (this.Axis != null)
				dic.SaveObject("Axis", this.Axis.ToJson());
			dic.SaveObject("FieldName", this.FieldName);
			dic.SaveObject("IsHidden", this.IsHidden);

			return dic;
		}
		#endregion

		/// <summary>
		/// Binds the column to a live Field; every delegating property above reads and writes that
		/// field. Throws when field is null.
		/// </summary>
		public TabularColumnSpec(string location, Field field)
		{
			Location = location;
			TabularField = field;
			FieldName = field.FieldName;
		}
	}
}
