/*
 * Describes a dimension column that draws its data from one of three sources: the base
 * TabularField, a summarization dimension field, or an XMLA dimension element. Nearly every
 * overridden property checks these sources in a fixed order, forwards to the first one present,
 * and falls back to a fixed default. Getters and setters do not always use the same order; for
 * example, the Label getter tries XMLA first while its setter tries the tabular field first. The
 * date drill methods step the stored date level through the tabular field's next and previous
 * helpers. The copy and JSON constructors rebuild the three sources together with an optional
 * axis.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class DimensionColumnSpec : BaseColumnSpec, IDashboardModelObject, IJSONSerializable
	{

		#region Constructors
		public DimensionColumnSpec()
		{ }

		public DimensionColumnSpec(DimensionColumnSpec other):base(other)
		{
			// The summarization field and XMLA element are deep-copied through CloneUtils. Axis is
			// read through its getter, so a source with no stored axis gives the copy a fresh
			// default that then becomes stored.
			this.SummarizationField = (SummarizationDimensionField)CloneUtils.CloneObject(other.SummarizationField);
			this.XmlaElement = (XmlaDimensionElement)CloneUtils.CloneObject(other.XmlaElement);
			this.Axis = other.Axis;
			// Location is copied here, after the base copy constructor has run.
			CopyAdditionalProperties(other);
		}

		/// <summary>
		/// Each of the three keys is optional. A missing key leaves its member unset, so Axis falls
		/// back to a default instance and the other two stay null.
		/// </summary>
		public DimensionColumnSpec(IReadOnlyDictionary<string, object> json) : base(json)
		{
			if (JsonUtility.ContainsKey(json, nameof(Axis)))
			{
				Axis = ColumnAxisSpec.FromJson(json[nameof(Axis)].GetJsonObject());
			}
			if (JsonUtility.ContainsKey(json, nameof(SummarizationField)))
			{
				// The shared factory picks the concrete summarization type from the JSON. A result
				// that is not a SummarizationDimensionField fails this cast.
				SummarizationField = (SummarizationDimensionField)SummarizationBaseField.FromJson(json[nameof(SummarizationField)].GetJsonObject());
			}
			if (JsonUtility.ContainsKey(json, nameof(XmlaElement)))
			{
				XmlaElement = XmlaDimensionElement.FromJson(json[nameof(XmlaElement)].GetJsonObject());
			}
		}

		public virtual object Clone()
		{
			return new DimensionColumnSpec(this);
		}

		/// <summary>
		/// Axis is read through its getter, so a spec with no stored axis writes a default
		/// ColumnAxisSpec. SaveJsonObject is handed the two sources even when they are null.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			var result = new Dictionary<string, object>();
			JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
			if (Axis != null)
			{
				JsonUtility.SaveObject(result, nameof(Axis), Axis.ToJson());
			}
			JsonUtility.SaveJsonObject(result,nameof(SummarizationField), SummarizationField);
			JsonUtility.SaveJsonObject(result,nameof(XmlaElement), XmlaElement);
			return result;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Builds a tabular-backed column. The base default constructor runs, and XmlaElement stays
		/// null.
		/// </summary>
		public DimensionColumnSpec(string location, Field field, SummarizationDimensionField dimensionField)
		{
			this.Location = location;
			this.TabularField = field;
			this.SummarizationField = dimensionField;
		}

		/// <summary>
		/// Builds an XMLA-backed column. TabularField and SummarizationField stay null, so every
		/// property forwards to the element.
		/// </summary>
		public DimensionColumnSpec(string location, XmlaDimensionElement dimensionElement)
		{
			this.Location = location;
			this.XmlaElement = dimensionElement;
		}

		private void CopyAdditionalProperties(DimensionColumnSpec other)
		{
			this.Location = other.Location;
		}

		public SummarizationDimensionField SummarizationField { get; set; }

		public XmlaDimensionElement XmlaElement { get; set; }
        #endregion
        #region Properties

        /// <summary>
        /// Checks the sources in this order: the XMLA caption, then the tabular field name, then
        /// the summarization field name. Returns null when all three are absent.
        /// </summary>
        public override string Name
		{
			get
			{
				if (XmlaElement != null)
				{
					return XmlaElement.Caption;
				}
				else if (TabularField != null)
				{
					return TabularField.FieldName;
				}
				else if (SummarizationField != null)
				{
					return SummarizationField.FieldName;
				}
				return null;
			}
		}

		/// <summary>
		/// For XMLA, a non-empty user caption wins over the plain caption. The setter writes the
		/// tabular field before XMLA, and a column backed only by a summarization field ignores the
		/// assignment.
		/// </summary>
		public override string Label
		{
			get
			{
				if (XmlaElement != null)
				{
					if(!StringIsNullOrEmpty(XmlaElement.UserCaption))
                        return XmlaElement.UserCaption;
					return XmlaElement.Caption;
				}
				else if (TabularField != null)
				{
					return DashboardModelUtils.GetFieldDisplayName(TabularField);
				}
				else if (SummarizationField != null)
				{
					return SummarizationField.FieldName;
				}
				return null;
			}
			set
			{
				if (TabularField != null)
				{
					TabularField.FieldLabel = value;
				}
				else if (XmlaElement != null)
				{
					XmlaElement.UserCaption = value;
				}
			}
		}

		/// <summary>
		/// This is an else-if chain, so a tabular field without Metadata returns null even when
		/// other sources exist. For XMLA, a blank metadata description falls back to the hierarchy
		/// description, but only when the element is an XmlaHierarchy.
		/// </summary>
		public override string Description
		{
			get
			{
				if (TabularField != null)
				{
					if (TabularField.Metadata != null)
					{
						return TabularField.Metadata.Description;
					}
				}
				else if (XmlaElement != null)
				{
					if (XmlaElement.Metadata != null && !CPStringUtility.IsBlank(XmlaElement.Metadata.Description))
					{
						return XmlaElement.Metadata.Description;
					}
					else if (XmlaElement is XmlaHierarchy)
					{
						return ((XmlaHierarchy)XmlaElement).Description;
					}
				}
				else if (SummarizationField != null)
				{
					return SummarizationField.Description;
				}
				return null;
			}
		}
		/// <summary>
		/// XMLA elements report Date only for Date-type dimensions and String otherwise. The setter
		/// does nothing, so the type is always derived.
		/// </summary>
		public override DashboardDataType Type
		{
			get
			{
				if (TabularField != null)
				{
					return TabularField.FieldType;
				}
				else if (XmlaElement != null)
				{
					if (XmlaElement.DimensionType == DashboardXmlaDimensionEnumType.Date)
					{
						return DashboardDataType.Date;
					}
					else
					{
						return DashboardDataType.String;
					}
				}
				return DashboardDataType.String;
			}
			set
			{
			}
		}

		public override DashboardDataType DisplayType { get { return this.Type; } }

		/// <summary>
		/// TabularField is not consulted here. A purely tabular column without a summarization
		/// field therefore has a null identifier.
		/// </summary>
		public override string Identifier
		{
			get
			{
				if (SummarizationField != null)
				{
					return SummarizationField.FieldName;
				}
				else if (XmlaElement != null)
				{
					return XmlaElement.UniqueName;
				}
				return null;
			}
		}

		/// <summary>
		/// Dimensions never aggregate: the getter always returns Auto, and assignments are ignored.
		/// </summary>
		public override DashboardAggregationType Aggregation
		{
			get
			{
				return DashboardAggregationType.Auto;
			}
			set
			{
			}
		}

		ColumnAxisSpec _axis;
		/// <summary>
		/// When no axis has been assigned, each read returns a new instance. Changes made to that
		/// returned default are lost unless the object is assigned back.
		/// </summary>
		public override ColumnAxisSpec Axis
		{
			get
			{
				if (_axis != null)
				{
					return _axis;
				}
				else
				{
					return new ColumnAxisSpec();
				}
			}
			set
			{
				_axis = value;
			}
		}
		/// <summary>
		/// Returns 0 when neither XMLA nor a DateTimeFieldSettings on the tabular field supplies a
		/// value. The setter replaces any tabular settings object of another type with a new
		/// DateTimeFieldSettings before writing the month.
		/// </summary>
		public override int DateFiscalYearStartMonth
		{
			get
			{
				if (XmlaElement != null)
				{
					return XmlaElement.DateFiscalYearStartMonth;
				}
				else if (TabularField != null && TabularField.Settings is DateTimeFieldSettings)
				{
					return (TabularField.Settings as DateTimeFieldSettings).DateFiscalYearStartMonth;
				}
				return 0;
			}
			set
			{
				if (TabularField != null)
				{
					if (!(TabularField.Settings is DateTimeFieldSettings)) TabularField.Settings = new DateTimeFieldSettings();
					(TabularField.Settings as DateTimeFieldSettings).DateFiscalYearStartMonth = value;
				}
				else if (XmlaElement != null)
				{
					XmlaElement.DateFiscalYearStartMonth = value;
				}
			}
		}
		/// <summary>
		/// Only a SummarizationDateField or an XMLA element carries a date level. All other columns
		/// read Year, and writes to them are ignored.
		/// </summary>
		public override DashboardDateAggregationType DateAggregation
		{
			get
			{
				if (SummarizationField is SummarizationDateField)
				{
					return (SummarizationField as SummarizationDateField).DateAggregationType;
				}
				else if (XmlaElement != null)
				{
					return XmlaElement.DateAggregationType;
				}
				return DashboardDateAggregationType.Year;
			}
			set
			{
				if (SummarizationField is SummarizationDateField)
				{
					(SummarizationField as SummarizationDateField).DateAggregationType = value;
				}
				else if (XmlaElement != null)
				{
					XmlaElement.DateAggregationType = value;
				}
			}
		}
		/// <summary>
		/// Requires a non-null TabularField and a SummarizationField that is a
		/// SummarizationDateField; otherwise the dereference fails.
		/// </summary>
		public DashboardDateAggregationType GetNextDateAggregation()
		{
			return TabularField.GetNextDateAggregation((SummarizationField as SummarizationDateField).DateAggregationType);
		}

		public DashboardDateAggregationType GetPreviousDateAggregation()
		{
			return TabularField.GetPreviousDateAggregation((SummarizationField as SummarizationDateField).DateAggregationType);
		}

		/// <summary>
		/// Steps back one level from the drilled-down level, not from the stored level. With one
		/// drill-down element, the two steps cancel out and the result is the stored level again.
		/// </summary>
		public DashboardDateAggregationType GetDrillUpDateAggregation()
		{
			var drilledDown = GetDrilledDownDateAggregation();
			return TabularField.GetPreviousDateAggregation(drilledDown);
		}
		/// <summary>
		/// Starts at the stored date level and advances once for each drill-down element. For
		/// example, two elements apply GetNextDateAggregation twice. A null list counts as zero,
		/// which returns the stored level unchanged.
		/// </summary>
		public DashboardDateAggregationType GetDrilledDownDateAggregation()
		{
			var drillDown = SummarizationField.DrillDownElements;
			var drillDownCount = drillDown == null ? 0 : drillDown.Count;
			var next = (SummarizationField as SummarizationDateField).DateAggregationType;
			for (int i = 0; i < drillDownCount; i++) next = TabularField.GetNextDateAggregation(next);
			return next;
		}
		public override Filter Filter
		{
			get
			{
				if (TabularField != null)
				{
					return TabularField.Filter;
				}
				else if (XmlaElement != null)
				{
					return XmlaElement.XmlaFilter?.Filter;
				}
				return null;
			}
			// For XMLA, the first assignment creates the XmlaFilter wrapper. The wrapper takes its
			// data type (Date for Date dimensions, otherwise String) and its unique name from the
			// element, and the filter is stored inside it.
			set
			{
				if (TabularField != null)
				{
					TabularField.Filter = value;
				}
				else if (XmlaElement != null)
				{
					if (XmlaElement.XmlaFilter == null)
					{
						XmlaElement.XmlaFilter = new XmlaFilter();
						XmlaElement.XmlaFilter.DataType = XmlaElement.DimensionType == DashboardXmlaDimensionEnumType.Date ? DashboardDataType.Date : DashboardDataType.String;
						XmlaElement.XmlaFilter.UniqueName = XmlaElement.UniqueName;
					}
					XmlaElement.XmlaFilter.Filter = value;
				}
			}
		}

		/// <summary>
		/// A date summarization's own formatting takes precedence over the tabular field's
		/// formatting. Setting a value that is not a DateFormattingSpec on a date-summarized column
		/// skips the date field and goes to TabularField.Formatting when one exists.
		/// </summary>
		public override FormattingSpec Formatting
		{
			get
			{
				if (SummarizationField is SummarizationDateField)
				{
					return (SummarizationField as SummarizationDateField).DateFormatting;
				}
				else if (TabularField != null)
				{
					return TabularField.Formatting;
				}
				return null;
			}
			set
			{
				if (SummarizationField is SummarizationDateField && value is DateFormattingSpec)
				{
					(SummarizationField as SummarizationDateField).DateFormatting = value as DateFormattingSpec;
				}
				else if (TabularField != null)
				{
					TabularField.Formatting = value;
				}
			}
		}

		/// <summary>
		/// Only tabular columns carry conditional formatting. Other columns read null and ignore
		/// assignments.
		/// </summary>
		public override ConditionalFormattingSpec ConditionalFormatting
		{
			get
			{
				if (TabularField != null)
				{
					return TabularField.ConditionalFormatting;
				}
				return null;
			}
			set
			{
				if (TabularField != null)
				{
					TabularField.ConditionalFormatting = value;
				}
			}
		}

		/// <summary>
		/// Returns None when neither a tabular field nor an XMLA element is present. The setter
		/// follows the same order.
		/// </summary>
		public override DashboardSortingType Sorting
		{
			get
			{
				if (TabularField != null)
				{
					return TabularField.Sorting;
				}
				else if (XmlaElement != null)
				{
					return XmlaElement.Sorting;
				}
				return DashboardSortingType.None;
			}
			set
			{
				if (TabularField != null)
				{
					TabularField.Sorting = value;
				}
				else if (XmlaElement != null)
				{
					XmlaElement.Sorting = value;
				}
			}
		}

		/// <summary>
		/// SortByField is stored only on the summarization field.
		/// </summary>
		public override string SortByField
		{
			get
			{
				if (SummarizationField != null)
				{
					return SummarizationField.SortByField;
				}
				return null;
			}
			set
			{
				if (SummarizationField != null)
				{
					SummarizationField.SortByField = value;
				}
			}
		}

		/// <summary>
		/// IsHidden, IsCalculated and Expression are fixed for dimensions (false, false and null),
		/// and their setters do nothing.
		/// </summary>
		public override bool IsHidden
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public override bool IsCalculated
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
		public override string Expression
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public override bool SortByCaption
		{
			get
			{
				return XmlaElement != null ? XmlaElement.FieldSortingByLabel : false;
			}
			set
			{
				if (XmlaElement != null)
				{
					XmlaElement.FieldSortingByLabel = value;
				}
			}
		}

		/// <summary>
		/// The getter checks XMLA first, while the setter writes the tabular field first. When both
		/// sources exist, a value that has been set may therefore not be the one read back.
		/// </summary>
		public override string UserCaption
		{
			get
			{
				if (XmlaElement != null)
				{
					return XmlaElement.UserCaption;
				}
				else if(TabularField != null)
				{
					return TabularField.UserCaption;
				}
				return null;
			}
			set
			{
				if (TabularField != null)
				{
					TabularField.UserCaption = value;
				}
				else if (XmlaElement != null)
				{
					XmlaElement.UserCaption = value;
				}
			}
		}

		/// <summary>
		/// A caption that is null, empty or blank does not count as a user caption. In that case
		/// the tabular display name is used, then the XMLA display caption, and otherwise null.
		/// </summary>
		public override string DisplayCaption
		{
			get
			{
				if(UserCaption != null && !CPStringUtility.IsBlank(UserCaption))
				{
					return UserCaption;
				}
				else if(TabularField != null)
				{
					return DashboardModelUtils.GetFieldDisplayName(TabularField);
				}
				else if(XmlaElement != null)
				{
					return XmlaElement.DisplayCaption;
				}
				return null;
			}
		}

        #endregion
    }
}
