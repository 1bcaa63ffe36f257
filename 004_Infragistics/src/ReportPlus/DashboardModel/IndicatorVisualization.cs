/*
 * Defines the indicator visualization's model: settings for how a difference is shown (mode,
 * colour sense, whether today counts) and a data spec that binds a date dimension, value measures
 * and optional labels. Each class can be built three ways: empty with defaults, as a copy of
 * another instance, or from a JSON dictionary. ToJson writes the fields into a fresh dictionary
 * tagged with a "_type" class name. The data spec routes editor add, insert and remove calls by
 * section name to its Date and Value fields and passes label work to its base class. It reports
 * itself empty until a date and exactly one visible measure are bound.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Adds no state of its own, but its Clone returns this subclass rather than the base type, and
	/// its JSON carries its own "_type" tag.
	/// </summary>
	public class IndicatorTargetVisualizationSettings : IndicatorVisualizationSettings, IDashboardModelObject, IJSONSerializable
	{
		public IndicatorTargetVisualizationSettings()
		{
		}

		public IndicatorTargetVisualizationSettings(IndicatorTargetVisualizationSettings other)
			: base(other)
		{
		}

		public IndicatorTargetVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
		}

		public override object Clone()
		{
			return new IndicatorTargetVisualizationSettings(this);
		}

		/// <summary>
		/// Repeats the base ToJson body field for field, so a field added to
		/// IndicatorVisualizationSettings must also be saved here or it is lost when a target
		/// indicator is saved.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "VisualizationType", this.VisualizationType);
			JsonUtility.SaveObject(json, "DifferenceMode", DashboardEnumSerialization.WriteIndicatorDifferenceMode(this.DifferenceMode));
			JsonUtility.SaveBool(json, "PositiveIsRed", this.PositiveIsRed);
			JsonUtility.SaveBool(json, "IncludeToday", this.IncludeToday);
			return json;
		}
	}

	public class IndicatorVisualizationDataSpec : IndicatorBaseVisualizationDataSpec, IDashboardModelObject, IJSONSerializable
	{
		public DashboardIndicatorVisualizationType IndicatorType { get; set; }

		public IndicatorVisualizationDataSpec()
		{
			this.IndicatorType = DashboardIndicatorVisualizationType.YearToDatePreviousYear;
		}

		public IndicatorVisualizationDataSpec(IndicatorVisualizationDataSpec other)
			: base(other)
		{
			this.IndicatorType = other.IndicatorType;
		}

		public IndicatorVisualizationDataSpec(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			// The indicator type is stored as a string and mapped back to the enum; ToJson writes
			// it through the matching enum serializer.
			this.IndicatorType = DashboardEnumDeserialization.ReadIndicatorVisualizationType(JsonUtility.LoadString(json, "IndicatorType"));
		}

		public override object Clone()
		{
			return new IndicatorVisualizationDataSpec(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			// Built field by field instead of from a base ToJson, so inherited fields such as
			// Rows, Date and Value must be listed here to survive a save.
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveOptionalInt(json, "AdHocFields", this.AdHocFields);
			JsonUtility.SaveInt(json, "FormatVersion", this.FormatVersion);
			JsonUtility.SaveContainer(json, "AdHocExpandedElements", this.AdHocExpandedElements);
			JsonUtility.SaveContainer(json, "Rows", this.Rows);
			JsonUtility.SaveJsonObject(json, "Date", this.Date);
			JsonUtility.SaveContainer(json, "Value", Value);
			JsonUtility.SaveObject(json, "IndicatorType", DashboardEnumSerialization.WriteIndicatorVisualizationType(this.IndicatorType));
			return json;
		}

		public override CPList GetAllColumns()
		{
			// Appends the date dimension and the value measures after the base class's columns,
			// each tagged with its section name.
			var columns = base.GetAllColumns();
			VisualizationDataSpec.AddDimensionColumn(columns, Date, VisualizationDataSpec.DateSection);
			VisualizationDataSpec.AddMeasureColumns(columns, Value, VisualizationDataSpec.SingleValueSection);
			return columns;
		}

		public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
		{
			var sections = new CPList();
			// The three editor sections come in a fixed order: date, single value, then labels.
			sections.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.DateSection, 1, false, false, true, false, dataSpec.IsXmla));
			sections.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.SingleValueSection, 1, true, false, false, false, dataSpec.IsXmla));
			// The label section keeps LabelSection as its id, which AddColumn and RemoveColumn
			// match on, but it is displayed under the Category localization key.
			var sectionInfo = new VisualizationEditorSectionInfo(VisualizationDataSpec.LabelSection, 1, false, dataSpec.IsTabular, false, true, dataSpec.IsXmla) {
				SectionLocalizationKey = VisualizationDataSpec.CategorySection
			};

			sections.Add(sectionInfo);
			return sections;
		}

		/// <summary>
		/// Unrecognised section names are ignored. A column of the wrong spec type for its section
		/// makes the cast throw an InvalidCastException.
		/// </summary>
		public override void AddColumn(string section, BaseColumnSpec column)
		{
			if (section == VisualizationDataSpec.DateSection)
			{
				this.Date = (DimensionColumnSpec)column;
			}
			else if (section == VisualizationDataSpec.SingleValueSection)
			{
				this.Value.Add((MeasureColumnSpec)column);
			}
			else if (section == VisualizationDataSpec.LabelSection)
			{
				base.AddColumn(section, column);
			}
		}

		public override int RemoveColumn(string section, string identifier)
		{
			if (section == VisualizationDataSpec.DateSection)
			{
				// Returns 0 when a date was bound and -1 when none was, so callers can tell
				// whether anything was removed; Date is cleared in both cases.
				var pos = this.Date == null ? -1 : 0;
				this.Date = null;
				return pos;
			}
			else if (section == VisualizationDataSpec.SingleValueSection)
			{
				return RemoveFromMeasures(this.Value, identifier);
			}
			else if (section == VisualizationDataSpec.LabelSection)
			{
				return base.RemoveColumn(section, identifier);
			}
			// Any other section name reports -1 because nothing was removed.
			return -1;
		}

		public override void InsertColumn(string section, int position, BaseColumnSpec column)
		{
			// Date holds at most one column, so position is ignored and the new column replaces
			// any existing date.
			if (section == VisualizationDataSpec.DateSection)
			{
				this.AddColumn(section, column);
			}
			else if (section == VisualizationDataSpec.SingleValueSection)
			{
				// Out-of-range positions append: with two measures, a position of 5 or -1 inserts
				// at index 2.
				this.Value.Insert(position < 0 || position > this.Value.Count ? this.Value.Count : position, (MeasureColumnSpec)column);
			}
			else
			{
				// Unlike AddColumn, every unmatched section, not only LabelSection, is passed to
				// the base class.
				base.InsertColumn(section, position, column);
			}
		}

		public override bool IsEmpty
		{
			get
			{
				// A spec with a date but two visible measures, or none, still counts as empty.
				return this.Date == null || VisualizationDataSpec.GetVisibleMeasureCount(this.Value) != 1;
			}
		}

		protected override CPList LoadFromColumns(CPList columns)
		{
			// Each step receives the list returned by the previous one, so the order decides which
			// section sees the columns first: date, then one numeric value, then labels from the
			// rows and label sections.
			columns = AddDateColumn(VisualizationDataSpec.DateSection, columns);
			columns = AddNumericColumns(VisualizationDataSpec.SingleValueSection, columns, 1);
			columns = AddSectionColumns(VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.RowsSection);
			columns = AddSectionColumns(VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.LabelSection);
			// Only when no label was found is a single column taken from the grid columns section.
			if (this.Labels.Count == 0)
				columns = AddSectionColumns(VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.GridColumnsSection, 1);
			return columns;
		}
	}

	public class IndicatorVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
	{
		public DashboardIndicatorDifferenceMode DifferenceMode { get; set; }

		public bool PositiveIsRed { get; set; }

		public bool IncludeToday { get; set; }

		/// <summary>
		/// New settings default to Percentage difference with IncludeToday on; PositiveIsRed stays
		/// false.
		/// </summary>
		public IndicatorVisualizationSettings()
		{
			this.DifferenceMode = DashboardIndicatorDifferenceMode.Percentage;
			this.IncludeToday = true;
		}

		public IndicatorVisualizationSettings(IndicatorVisualizationSettings other)
			: base(other)
		{
			this.DifferenceMode = other.DifferenceMode;
			this.PositiveIsRed = other.PositiveIsRed;
			this.IncludeToday = other.IncludeToday;
		}

		public IndicatorVisualizationSettings(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			this.DifferenceMode = DashboardEnumDeserialization.ReadIndicatorDifferenceMode(JsonUtility.LoadString(json, "DifferenceMode"));
			this.PositiveIsRed = JsonUtility.LoadBool(json, "PositiveIsRed");
			// A document without IncludeToday loads as true, matching the parameterless
			// constructor.
			this.IncludeToday = JsonUtility.LoadBool(json, "IncludeToday", true);
		}

		/// <summary>
		/// Virtual so the target subclass can return its own type.
		/// </summary>
		public virtual object Clone()
		{
			return new IndicatorVisualizationSettings(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "VisualizationType", this.VisualizationType);
			JsonUtility.SaveObject(json, "DifferenceMode", DashboardEnumSerialization.WriteIndicatorDifferenceMode(this.DifferenceMode));
			JsonUtility.SaveBool(json, "PositiveIsRed", this.PositiveIsRed);
			JsonUtility.SaveBool(json, "IncludeToday", this.IncludeToday);
			return json;
		}
	}

}
