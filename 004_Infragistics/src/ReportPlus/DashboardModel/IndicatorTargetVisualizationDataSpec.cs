/*
 * Indicator spec with a target. On top of Date and Value it keeps a Target measure list, a date
 * filter type that defaults to year-to-date, and an optional custom date range. Column editing
 * routes by section name: Date holds a single column, Value and Target are measure lists, and
 * Label goes to the inherited logic. GetSections offers these four sections, and LoadFromColumns
 * fills them from an existing column list. IsEmpty requires a Date plus exactly one visible Value
 * and one visible Target.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class IndicatorTargetVisualizationDataSpec : IndicatorBaseVisualizationDataSpec{
		public List<MeasureColumnSpec> Target { get; set; }
		public DashboardIndicatorTargetDateFilterType DateFilterType { get; set; }
		public DateRange CustomDateRange { get; set; }
		public IndicatorTargetVisualizationDataSpec() {
			Target = new List<MeasureColumnSpec>();
			DateFilterType = DashboardIndicatorTargetDateFilterType.YearToDate;
		}
		public IndicatorTargetVisualizationDataSpec(IndicatorTargetVisualizationDataSpec other ) : base(other) {
			Target = CloneListUtils.CloneList<MeasureColumnSpec>( other.Target, new List<MeasureColumnSpec>());
			DateFilterType = other.DateFilterType;
			CustomDateRange = (DateRange)CloneUtils.CloneObject( other.CustomDateRange );
		}
		public IndicatorTargetVisualizationDataSpec(IReadOnlyDictionary<string, object> json ) : base(json) {
			// Target is created before the key check, so it is never null after a JSON load.
			Target = new List<MeasureColumnSpec>();
			if ( JsonUtility.ContainsKey( json, "Target" ) ) {
				CPList targetArray = NativeDataLayerUtility.GetJsonList(json, "Target");
				int count = targetArray.Count;
				for(int i = 0;i < count; i++) {
					Target.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(targetArray[i])));
				}
			};
			// The date filter type is stored as a string and mapped back through the enum
			// deserializer, matching WriteIndicatorTargetDateFilterType in ToJson.
			DateFilterType = DashboardEnumDeserialization.ReadIndicatorTargetDateFilterType( JsonUtility.LoadString( json, "DateFilterType" ) );
			if ( JsonUtility.ContainsKey( json, "CustomDateRange" ) ) {
				CustomDateRange = new DateRange( NativeDataLayerUtility.GetJsonObject( json["CustomDateRange"] ) );
			}
		}
		public override object Clone() {
			return new IndicatorTargetVisualizationDataSpec(this);
		}
		public override Dictionary<string, object> ToJson() {
			Dictionary<string, object> a = new Dictionary<string,object>();
			JsonUtility.SaveObject(a, "_type", JsonUtility.GetClassTypeName(this));
			// Every inherited field is written here as well, because this method replaces the base
			// ToJson instead of calling it.
			JsonUtility.SaveOptionalInt(a,"AdHocFields",AdHocFields);
			JsonUtility.SaveInt(a,"FormatVersion",FormatVersion);
			JsonUtility.SaveContainer(a,"AdHocExpandedElements",AdHocExpandedElements);
			JsonUtility.SaveContainer(a,"Rows",Rows);
			JsonUtility.SaveJsonObject(a,"Date",Date);
			JsonUtility.SaveContainer(a,"Value",Value);
			JsonUtility.SaveContainer(a,"Target",Target);
			JsonUtility.SaveObject(a, "DateFilterType", DashboardEnumSerialization.WriteIndicatorTargetDateFilterType( DateFilterType ));
			JsonUtility.SaveJsonObject(a,"CustomDateRange",CustomDateRange);
			return a;
		}
		public override CPList GetAllColumns() {
			// Starts from the inherited columns and appends Date, Value and Target, each tagged
			// with its section name.
			CPList a = base.GetAllColumns();
			VisualizationDataSpec.AddDimensionColumn( a, Date, VisualizationDataSpec.DateSection );
			VisualizationDataSpec.AddMeasureColumns( a, Value, VisualizationDataSpec.SingleValueSection );
			VisualizationDataSpec.AddMeasureColumns( a, Target, VisualizationDataSpec.TargetSection );
			return a;
		}
		public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings) {
			CPList a = new CPList();
			// {Date} {Value} {Target} {Label}
			a.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.DateSection, 1, false, false, true, false, dataSpec.IsXmla));
			a.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.SingleValueSection, 1, true, false, false, false, dataSpec.IsXmla));
			a.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.TargetSection, 1, true, false, false, false, dataSpec.IsXmla));
			// The Label section is shown under the Category localization key, while its columns
			// are still routed by LabelSection.
			VisualizationEditorSectionInfo b = new VisualizationEditorSectionInfo(VisualizationDataSpec.LabelSection, 1, false, dataSpec.IsTabular, false, true, dataSpec.IsXmla );
			b.SectionLocalizationKey = VisualizationDataSpec.CategorySection;
			a.Add(b);
			return a;
		}
		/// <summary>
		/// Date replaces any previous column, while Value and Target append. A section name that
		/// matches none of the four is ignored.
		/// </summary>
		public override void AddColumn(string section, BaseColumnSpec column) {
			if ( section == VisualizationDataSpec.DateSection ) {
				Date = (DimensionColumnSpec)column;
				return;
			}
			if ( section == VisualizationDataSpec.SingleValueSection ) {
				Value.Add( (MeasureColumnSpec)column );
				return;
			}
			if ( section == VisualizationDataSpec.TargetSection ) {
				Target.Add( (MeasureColumnSpec)column );
				return;
			}
			if ( section == VisualizationDataSpec.LabelSection ) {
				base.AddColumn( section, column );
				return;
			}
		}
		public override int RemoveColumn(string section, string identifier) {
			if ( section == VisualizationDataSpec.DateSection ) {
				// Returns 0 when a Date was set and -1 otherwise, like a position in a one-column
				// section. The identifier is not checked.
				int a = (Date != null) ? 0 : -1;
				Date = null;
				return a;
			}
			if ( section == VisualizationDataSpec.SingleValueSection ) {
				return RemoveFromMeasures( Value, identifier );
			}
			if ( section == VisualizationDataSpec.TargetSection ) {
				return RemoveFromMeasures( Target, identifier );
			}
			if ( section == VisualizationDataSpec.LabelSection ) {
				return base.RemoveColumn( section, identifier );
			}
			return -1;
		}
		public override void InsertColumn(string section, int position, BaseColumnSpec column) {
			if ( section == VisualizationDataSpec.DateSection ) {
				// Date ignores the position because it holds only one column.
				AddColumn( section, column );
				return;
			}
			if ( section == VisualizationDataSpec.SingleValueSection ) {
				// Positions below 0 or past the end append to the list.
				Value.Insert(( position < 0 ) || ( position > Value.Count ) ? Value.Count : position, (MeasureColumnSpec)column );
				return;
			}
			if ( section == VisualizationDataSpec.TargetSection ) {
				Target.Insert(( position < 0 ) || ( position > Target.Count ) ? Target.Count : position, (MeasureColumnSpec)column );
				return;
			}

			// Every other section, Label included, falls through to the inherited insert.
			base.InsertColumn( section, position, column );
		}
		public override bool IsEmpty {
			get {
				// For example, a Date with two visible Value measures still counts as empty, and
				// so does a spec with no visible Target.
				return ( ( ( Date == null ) || ( VisualizationDataSpec.GetVisibleMeasureCount( Value ) != 1 ) )
				|| ( VisualizationDataSpec.GetVisibleMeasureCount( Target ) != 1 ) );
			}
		}
		/// <summary>
		/// Each helper's returned list feeds the next call, so the order of these calls matters:
		/// date first, then one value, one target, then labels from Rows and Label, and grid
		/// columns only when no label was found.
		/// </summary>
		protected override CPList LoadFromColumns(CPList columns) {
			// Add date column
			columns = AddDateColumn( VisualizationDataSpec.DateSection, columns );
			// Add value column
			columns = AddNumericColumns( VisualizationDataSpec.SingleValueSection, columns, 1 );
			// Add target column
			columns = AddNumericColumns( VisualizationDataSpec.TargetSection, columns, 1 );
			// Add columns to label section from rows section
			columns = AddSectionColumns( VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.RowsSection );
			// Add columns belonging to label section
			columns = AddSectionColumns( VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.LabelSection );
			// Add grid columns when there is no column on label section
			if ( Labels.Count == 0 ) {
				columns = AddSectionColumns( VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.GridColumnsSection, 1 );
			}
			return columns;
		}
	}
}
