/*
 * Extends the scatter data spec with a Radius list of measure columns. Every section-based
 * operation (add, insert, remove and load) checks for RadiusSection and passes any other section
 * to the scatter base. ToJson writes the inherited fields itself, followed by Radius. The spec
 * counts as empty unless the base is non-empty and Radius has exactly one visible measure.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class BubbleVisualizationDataSpec : ScatterVisualizationDataSpec, IDashboardModelObject {
        public List<MeasureColumnSpec> Radius {
            get;
            set;
        }

        public BubbleVisualizationDataSpec() {
            Radius = new List<MeasureColumnSpec>();
        }

        public BubbleVisualizationDataSpec(BubbleVisualizationDataSpec other)
            : base(other) {
            Radius = CloneListUtils.CloneList(other.Radius, new List<MeasureColumnSpec>());
        }

        /// <summary>
        /// Radius always starts as an empty list, so a missing "Radius" key leaves it empty rather
        /// than null. Each list entry becomes a MeasureColumnSpec.
        /// </summary>
        public BubbleVisualizationDataSpec(IReadOnlyDictionary<string, object> json)
            : base(json) {
            Radius = new List<MeasureColumnSpec>();
            if (JsonUtility.ContainsKey(json, "Radius")) {
                CPList list = NativeDataLayerUtility.GetJsonList(json, "Radius");
                for (int i = 0, count = list.Count; i < count; ++i) {
                    Radius.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(list[i])));
                }
            }
        }

        public override object Clone() {
            return new BubbleVisualizationDataSpec(this);
        }

        /// <summary>
        /// Does not call base.ToJson; each inherited field is written here, so a field added to the
        /// base must also be added to this method.
        /// </summary>
        public override Dictionary<string, object> ToJson() {
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveOptionalInt(json, "AdHocFields", AdHocFields);
            JsonUtility.SaveInt(json, "FormatVersion", FormatVersion);
            JsonUtility.SaveContainer(json, "AdHocExpandedElements", AdHocExpandedElements);
            JsonUtility.SaveContainer(json, "Rows", Rows);
            JsonUtility.SaveJsonObject(json, "Category", Category);
            JsonUtility.SaveContainer(json, "XAxis", XAxis);
            JsonUtility.SaveContainer(json, "YAxis", YAxis);
            JsonUtility.SaveContainer(json, "Radius", Radius);
            return json;
        }

        /// <summary>
        /// The radius measure columns are appended after all columns the base returns.
        /// </summary>
        public override CPList GetAllColumns() {
            CPList all = base.GetAllColumns();
            AddMeasureColumns(all, Radius, RadiusSection);
            return all;
        }

        /// <summary>
        /// The radius section is inserted at Count - 1, just before the last section the base
        /// returned. For example, base sections [A, B, C] become [A, B, Radius, C].
        /// </summary>
        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings) {
            var sections = base.GetSections(dataSpec, settings);
            sections.Insert(sections.Count - 1, new VisualizationEditorSectionInfo(RadiusSection, 1, true, false, false, false, dataSpec.IsXmla));
            return sections;
        }

        /// <summary>
        /// For example, with zero or two visible radius measures the spec counts as empty even when
        /// the base is not empty.
        /// </summary>
        public override bool IsEmpty {
            get {
                return base.IsEmpty || GetVisibleMeasureCount(Radius) != 1;
            }
        }

        /// <summary>
        /// The column is cast to MeasureColumnSpec, so passing any other column type for the radius
        /// section throws.
        /// </summary>
        public override void AddColumn(string section, BaseColumnSpec column) {
            if (section == RadiusSection)
                Radius.Add((MeasureColumnSpec)column);
            else
                base.AddColumn(section, column);
        }

        /// <summary>
        /// An out-of-range position appends instead of throwing. For example, with 2 radius
        /// columns, position -1 or 5 inserts at index 2.
        /// </summary>
        public override void InsertColumn(string section, int position, BaseColumnSpec column) {
            if (section == RadiusSection)
                Radius.Insert(position < 0 || position > Radius.Count ? Radius.Count : position, (MeasureColumnSpec)column);
            else
                base.InsertColumn(section, position, column);
        }

        public override int RemoveColumn(string section, string identifier) {
            if (section == RadiusSection)
                return RemoveFromMeasures(Radius, identifier);
            else
                return base.RemoveColumn(section, identifier);
        }

        /// <summary>
        /// The list left over by the base load is passed on to AddNumericColumns for the radius
        /// section, and its result is returned.
        /// </summary>
        protected override CPList LoadFromColumns(CPList columns) {
            columns = base.LoadFromColumns(columns);
            columns = AddNumericColumns(RadiusSection, columns, 1);
            return columns;
        }    
    }
}
