/*
 * Extends the labels data spec with four measure lists, Open, High, Low and Close, one for each
 * editor section, and routes the generic column operations to them. GetMeasures maps a section
 * name to its list and returns null for any other section, so AddColumn, InsertColumn and
 * RemoveColumn fall back to the base class for the label rows. Every constructor leaves all four
 * lists non-null, which the methods below rely on. The spec counts as complete only when each list
 * has exactly one visible measure.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Financial (candlestick, OHLC) chart: labels plus one open, high, low and close measure.
    /// </summary>
    public class FinancialVisualizationDataSpec : LabelsVisualizationDataSpec, IDashboardModelObject
    {
        public List<MeasureColumnSpec> Open { get; set; }
        public List<MeasureColumnSpec> High { get; set; }
        public List<MeasureColumnSpec> Low { get; set; }
        public List<MeasureColumnSpec> Close { get; set; }

        public FinancialVisualizationDataSpec()
        {
            Open = new List<MeasureColumnSpec>();
            High = new List<MeasureColumnSpec>();
            Low = new List<MeasureColumnSpec>();
            Close = new List<MeasureColumnSpec>();
        }

        public FinancialVisualizationDataSpec(FinancialVisualizationDataSpec other)
            : base(other)
        {
            Open = CloneListUtils.CloneList(other.Open, new List<MeasureColumnSpec>());
            High = CloneListUtils.CloneList(other.High, new List<MeasureColumnSpec>());
            Low = CloneListUtils.CloneList(other.Low, new List<MeasureColumnSpec>());
            Close = CloneListUtils.CloneList(other.Close, new List<MeasureColumnSpec>());
        }

        /// <summary>
        /// The base constructor reads the label part first; LoadMeasures then returns an empty list
        /// for any section key that is missing.
        /// </summary>
        public FinancialVisualizationDataSpec(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            Open = LoadMeasures(json, "Open");
            High = LoadMeasures(json, "High");
            Low = LoadMeasures(json, "Low");
            Close = LoadMeasures(json, "Close");
        }

        private static List<MeasureColumnSpec> LoadMeasures(IReadOnlyDictionary<string, object> json, string name)
        {
            var result = new List<MeasureColumnSpec>();
            if (JsonUtility.ContainsKey(json, name))
            {
                CPList list = NativeDataLayerUtility.GetJsonList(json, name);
                for (int i = 0, count = list.Count; i < count; ++i)
                {
                    result.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(list[i])));
                }
            }
            return result;
        }

        public virtual object Clone()
        {
            return new FinancialVisualizationDataSpec(this);
        }

        /// <summary>
        /// Writes the inherited AdHocFields, FormatVersion, AdHocExpandedElements and Rows itself,
        /// without calling base.ToJson, so only these inherited values are saved alongside the four
        /// measure lists.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveOptionalInt(json, "AdHocFields", AdHocFields);
            JsonUtility.SaveInt(json, "FormatVersion", FormatVersion);
            JsonUtility.SaveContainer(json, "AdHocExpandedElements", AdHocExpandedElements);
            JsonUtility.SaveContainer(json, "Rows", Rows);
            JsonUtility.SaveContainer(json, "Open", Open);
            JsonUtility.SaveContainer(json, "High", High);
            JsonUtility.SaveContainer(json, "Low", Low);
            JsonUtility.SaveContainer(json, "Close", Close);
            return json;
        }

        private List<MeasureColumnSpec> GetMeasures(string section)
        {
            switch (section)
            {
                case OpenSection: return Open;
                case HighSection: return High;
                case LowSection: return Low;
                case CloseSection: return Close;
                default: return null;
            }
        }

        /// <summary>
        /// Returns the base columns followed by the measures in Open, High, Low, Close order, each
        /// list passed with its section name.
        /// </summary>
        public override CPList GetAllColumns()
        {
            CPList all = base.GetAllColumns();
            AddMeasureColumns(all, Open, OpenSection);
            AddMeasureColumns(all, High, HighSection);
            AddMeasureColumns(all, Low, LowSection);
            AddMeasureColumns(all, Close, CloseSection);
            return all;
        }

        /// <summary>
        /// Appends the four measure sections after the base sections, in the same order as
        /// GetAllColumns; each one passes dataSpec.IsXmla as its last argument.
        /// </summary>
        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            CPList sections = base.GetSections(dataSpec, settings);
            sections.Add(new VisualizationEditorSectionInfo(OpenSection, 1, true, false, false, false, dataSpec.IsXmla));
            sections.Add(new VisualizationEditorSectionInfo(HighSection, 1, true, false, false, false, dataSpec.IsXmla));
            sections.Add(new VisualizationEditorSectionInfo(LowSection, 1, true, false, false, false, dataSpec.IsXmla));
            sections.Add(new VisualizationEditorSectionInfo(CloseSection, 1, true, false, false, false, dataSpec.IsXmla));
            return sections;
        }

        /// <summary>
        /// Example: one visible measure in each of Open, High and Low but none in Close makes the
        /// spec empty, and so do two visible measures in any one list.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                return base.IsEmpty || GetVisibleMeasureCount(Open) != 1 || GetVisibleMeasureCount(High) != 1
                    || GetVisibleMeasureCount(Low) != 1 || GetVisibleMeasureCount(Close) != 1;
            }
        }

        /// <summary>
        /// The column must be a MeasureColumnSpec when the section is one of the four, because
        /// otherwise the cast throws InvalidCastException.
        /// </summary>
        public override void AddColumn(string section, BaseColumnSpec column)
        {
            List<MeasureColumnSpec> measures = GetMeasures(section);
            if (measures != null)
                measures.Add((MeasureColumnSpec)column);
            else
                base.AddColumn(section, column);
        }

        public override void InsertColumn(string section, int position, BaseColumnSpec column)
        {
            List<MeasureColumnSpec> measures = GetMeasures(section);
            // Out-of-range positions append: with two measures in the list, position -1 or 5
            // inserts at index 2, while 0 to 2 insert where asked.
            if (measures != null)
                measures.Insert(position < 0 || position > measures.Count ? measures.Count : position, (MeasureColumnSpec)column);
            else
                base.InsertColumn(section, position, column);
        }

        public override int RemoveColumn(string section, string identifier)
        {
            List<MeasureColumnSpec> measures = GetMeasures(section);
            if (measures != null)
                return RemoveFromMeasures(measures, identifier);
            return base.RemoveColumn(section, identifier);
        }

        /// <summary>
        /// Each step receives the list returned by the previous one, so the base sections are
        /// filled first and then Open, High, Low and Close in that order; the order of these calls
        /// sets the order in which the sections draw from the columns.
        /// </summary>
        protected override CPList LoadFromColumns(CPList columns)
        {
            columns = base.LoadFromColumns(columns);
            columns = AddNumericColumns(OpenSection, columns, 1);
            columns = AddNumericColumns(HighSection, columns, 1);
            columns = AddNumericColumns(LowSection, columns, 1);
            columns = AddNumericColumns(CloseSection, columns, 1);
            return columns;
        }
    }
}
