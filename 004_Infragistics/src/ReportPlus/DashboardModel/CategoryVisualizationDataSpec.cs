using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// The base data spec for category/series charts.
    /// </summary>
    public class CategoryVisualizationDataSpec : LabelsVisualizationDataSpec
    {
        /// <summary>
        /// The Category dimension column specification.
        /// </summary>
        public DimensionColumnSpec Category { get; set; }

        /// <summary>
        /// The fixed lines of the category visualization.
        /// </summary>
        public List<IFixedLine> FixedLines { get; set; }

        /// <summary>
        /// The Values measures .
        /// </summary>
        public List<MeasureColumnSpec> Values { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryVisualizationDataSpec"/> class.
        /// </summary>
        public CategoryVisualizationDataSpec()
        {
            this.Values = new List<MeasureColumnSpec>();
            this.FixedLines = new List<IFixedLine>();
        }

        /// <summary>
        /// Copy constructor behind Clone; the category, values and fixed lines are cloned, so edits
        /// to the copy do not reach the original.
        /// </summary>
        public CategoryVisualizationDataSpec(CategoryVisualizationDataSpec other) : base(other)
        {
            this.Category = (DimensionColumnSpec)CloneUtils.CloneObject(other.Category);
            this.Values = CloneListUtils.CloneList(other.Values, new List<MeasureColumnSpec>());
            this.FixedLines = CloneListUtils.CloneList(other.FixedLines, new List<IFixedLine>());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryVisualizationDataSpec"/> class.
        /// </summary>
        /// <param name="json">A dictionary of structures (dictionaries, arrays, strings, integers)
        /// that represents a serialized instance of this data spec.</param>
        public CategoryVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
            // A missing "Category" key leaves Category null; GetAllColumns, RemoveColumn and
            // ToJson all run with a null category.
            if(JsonUtility.ContainsKey(json, "Category"))
            {
                this.Category = new DimensionColumnSpec(NativeDataLayerUtility.GetJsonObject(json["Category"]));
            }

            // Values and FixedLines are always created, even when their keys are absent, so
            // callers can add to them without a null check.
            this.Values = new List<MeasureColumnSpec>();
            if (JsonUtility.ContainsKey(json, "Values"))
            {
                var arr = NativeDataLayerUtility.GetJsonList(json, "Values");
                for(int i = arr.Count, n = 0; n < i; n++)
                {
                    this.Values.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(arr[n])));
                }
            }

            this.FixedLines = new List<IFixedLine>();

            if (JsonUtility.ContainsKey(json, "FixedLines"))
            {
                var arr = NativeDataLayerUtility.GetJsonList(json, "FixedLines");
                for (int i = arr.Count, n = 0; n < i; n++)
                {
                    var jsonObject = NativeDataLayerUtility.GetJsonObject(arr[n]);
                    // Lines whose type is not Data, FixedValue, Highest, Lowest or Average match
                    // no branch and are dropped without error, so they vanish on the next save.
                    var lineType = DashboardEnumDeserialization.ReadDashboardChartLineType(JsonUtility.LoadString(jsonObject, "LineType"));
                    if (lineType == DashboardChartLineType.Data)
                        this.FixedLines.Add(new FixedLineData(jsonObject));
                    else if (lineType == DashboardChartLineType.FixedValue)
                        this.FixedLines.Add(new FixedLineFixedValue(jsonObject));
                    else if (lineType == DashboardChartLineType.Highest)
                        this.FixedLines.Add(new FixedLineHighest(jsonObject));
                    else if (lineType == DashboardChartLineType.Lowest)
                        this.FixedLines.Add(new FixedLineLowest(jsonObject));
                    else if (lineType == DashboardChartLineType.Average)
                        this.FixedLines.Add(new FixedLineAverage(jsonObject));
                }
            }
        }

        /// <summary>
        /// Clones the category visualization data spec. Inherited classes should implement this method.
        /// </summary>
        /// <returns>The cloned category visualization data spec.</returns>
        public virtual object Clone()
        {
            // Subclasses need their own override; otherwise a clone of a subclass comes back as
            // this base type and loses its extra fields.
            return new CategoryVisualizationDataSpec(this);
        }


        /// <summary>
        /// Generates a dictionary that can be serialized to JSON.
        /// </summary>
        /// <returns>A JSON-compatible object.</returns>
        public override Dictionary<string, object> ToJson()
        {
            // A fresh dictionary is built here and base.ToJson is not called, so any field added
            // to a base class must also be written here or it is lost on save.
            Dictionary<string, object> json = new Dictionary<string, object>();
            // The "_type" entry carries the runtime class name, so a subclass that inherits this
            // method still saves under its own type.
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveOptionalInt(json, "AdHocFields", this.AdHocFields);
            JsonUtility.SaveInt(json, "FormatVersion", this.FormatVersion);
            JsonUtility.SaveContainer(json, "AdHocExpandedElements", this.AdHocExpandedElements);
            JsonUtility.SaveContainer(json, "Rows", this.Rows);
            JsonUtility.SaveJsonObject(json, "Category", this.Category);
            JsonUtility.SaveContainer(json, "Values", this.Values);
            JsonUtility.SaveContainer(json, "FixedLines", this.FixedLines);

            return json;
        }

        /// <summary>
        /// Gets a list of all column specifications in the editor.
        /// </summary>
        /// <returns>The list of all column specifications in the editor.</returns>
        public override CPList GetAllColumns()
        {
            CPList cpList = base.GetAllColumns();
            VisualizationDataSpec.AddMeasureColumns(cpList, this.Values, VisualizationDataSpec.ValuesSection);
            VisualizationDataSpec.AddDimensionColumn(cpList, this.Category, VisualizationDataSpec.CategorySection);

            return cpList;
        }

        /// <summary>
        /// Unlike GetAllColumns, this also lists every fixed line as a measure column, so the
        /// editor shows them together with the real fields.
        /// </summary>
        public override CPList GetAllSectionItems()
        {
            CPList list = GetAllColumns();
            AddFixedLineColumns(list, this.FixedLines);
            return list;
        }

        /// <summary>
        /// Returns the unique section names.
        /// </summary>
        /// <param name="dataSpec">The data spec of the visualization.</param>
        /// <param name="settings">The settings of the visualization.</param>
        /// <returns>List with the unique sections for that visualization.</returns>
        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            CPList list = base.GetSections(dataSpec, settings);

            // Values and fixed lines take any number of items (-1); the category section holds at
            // most one.
            list.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.ValuesSection, -1, true, false, false, false, dataSpec.IsXmla));
            list.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.CategorySection, 1, false, false, false, true, dataSpec.IsXmla));
            list.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.FixedLinesSection, -1, true, false, false, false, dataSpec.IsXmla));

            return list;
        }

        /// <summary>
        /// Gets a value indicating whether the data specification is empty such that
        /// a visualization cannot be created based on it.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                // A chart with no visible measure in Values counts as empty even when a category
                // and fixed lines are set, since fixed lines are left out of this check.
                return base.IsEmpty
                    || VisualizationDataSpec.GetVisibleMeasureCount(this.Values) == 0;
            }
        }

        /// <summary>
        /// Adds the given column specification to the specified section of the editor.
        /// </summary>
        /// <param name="section">The section name in which to add the given column specification.</param>
        /// <param name="column">The column specification to add.</param>
        public override void AddColumn(string section, BaseColumnSpec column)
        {
            // Sections this type does not know are ignored without error, and fixed lines are not
            // handled here; they go through AddFixedLine.
            if (section == VisualizationDataSpec.LabelSection)
            {
                base.AddColumn(section, column);
            }
            else if (section == VisualizationDataSpec.ValuesSection)
            {
                // The cast throws InvalidCastException when a column of the wrong kind is dropped
                // into the values section.
                this.Values.Add((MeasureColumnSpec)column);
            }
            else if (section == VisualizationDataSpec.CategorySection)
            {
                // The category holds one column, so adding replaces any existing one rather than
                // appending.
                this.Category = (DimensionColumnSpec)column;
            }
        }

        /// <summary>
        /// Fixed lines are not column specs, so they have their own add path; any section other
        /// than the fixed lines section is ignored.
        /// </summary>
        public void AddFixedLine(string section, IFixedLine fixedLine)
        {
            if (section == VisualizationDataSpec.FixedLinesSection)
                FixedLines.Add(fixedLine);
        }

        static void AddFixedLineColumns(CPList list, List<IFixedLine> lines)
        {
            // The order of fixed lines is kept; any IFixedLine of another type gives no column.
            for (int i = lines.Count, n = 0; n < i; n++)
            {
                if (lines[n] is FixedLineFixedValue)
                {
                    list.Add(DashboardModelUtils.CreateMeasureColumnSpecFromFixedLine((FixedLineFixedValue)lines[n]));
                }

                else if (lines[n] is FixedLineAverage)
                {
                    list.Add(DashboardModelUtils.CreateMeasureColumnSpecFromFixedLine((FixedLineAverage)lines[n]));
                }
                else if (lines[n] is FixedLineHighest)
                {
                    list.Add(DashboardModelUtils.CreateMeasureColumnSpecFromFixedLine((FixedLineHighest)lines[n]));
                }
                else if (lines[n] is FixedLineLowest)
                {
                    list.Add(DashboardModelUtils.CreateMeasureColumnSpecFromFixedLine((FixedLineLowest)lines[n]));
                }
                else if (lines[n] is FixedLineData)
                {
                    list.Add(DashboardModelUtils.CreateMeasureColumnSpecFromFixedLine((FixedLineData)lines[n]));
                }
            }
        }

        /// <summary>
        /// Returns false for any spec that is not a category spec, and true once a single Data line
        /// is found.
        /// </summary>
        public static bool HasFixedLineDataFields(VisualizationDataSpec vizSpec)
        {
            if (!(vizSpec is CategoryVisualizationDataSpec))
                return false;

            var catSpec = (CategoryVisualizationDataSpec)vizSpec;

            for (int i = 0; i < catSpec.FixedLines.Count; i++)
            {
                if (catSpec.FixedLines[i].GetLineType() == DashboardChartLineType.Data)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Inserts the given column specification to the specified section of the editor in the specified position.
        /// </summary>
        /// <param name="section">The section name in which to insert the given column specification.</param>
        /// <param name="position">The position in which to insert the given column specification.</param>
        /// <param name="column">The column specification to add.</param>
        public override void InsertColumn(string section, int position, BaseColumnSpec column)
        {
            if (section == VisualizationDataSpec.LabelSection)
            {
                base.InsertColumn(section, position, column);
            }
            else if (section == VisualizationDataSpec.ValuesSection)
            {
                // Position must be between 0 and Values.Count, or List.Insert throws
                // ArgumentOutOfRangeException.
                this.Values.Insert(position, (MeasureColumnSpec)column);
            }
            else if (section == VisualizationDataSpec.CategorySection)
            {
                // The category has one slot, so position is ignored and the new column replaces
                // the old one.
                this.Category = (DimensionColumnSpec)column;
            }
        }

        public void InsertFixedLine(string section, int position, IFixedLine fixedLine)
        {
            if (section == VisualizationDataSpec.FixedLinesSection)
                FixedLines.Insert(position, fixedLine);
        }

        /// <summary>
        /// Removes the specified column from the editor, based on its identifier.
        /// </summary>
        /// <param name="section">The section name in which to remove the given column specification.</param>
        /// <param name="identifier">The identifier of the column specification in the specified section of the editor.</param>
        /// <returns>The position in which the column was removed; -1 if the column is not found.</returns>
        public override int RemoveColumn(string section, string identifier)
        {
            if (section == VisualizationDataSpec.LabelSection)
            {
                return base.RemoveColumn(section, identifier);
            }
            if (section == VisualizationDataSpec.ValuesSection)
            {
                return RemoveFromMeasures(this.Values, identifier);
            }
            if (section == VisualizationDataSpec.CategorySection)
            {
                // Reports 0 if a category was there and -1 if not; the identifier is not compared,
                // so the category is always cleared.
                int res = this.Category == null ? -1 : 0;
                this.Category = null;
                return res;
            }
            if (section == VisualizationDataSpec.FixedLinesSection)
            {
                return RemoveFixedLine(section, identifier);
            }

            // Any unknown section returns -1 and changes nothing.
            return -1;
        }

        public int RemoveFixedLine(string section, string identifier)
        {
            if (section == VisualizationDataSpec.FixedLinesSection)
                return RemoveFromFixedLines(this.FixedLines, identifier);
            return -1;
        }

        public int RemoveFromFixedLines(List<IFixedLine> list, string identifier)
        {
            int i;
            int n;
            for (i = list.Count, n = 0; n < i; n++)
            {
                IFixedLine spec = list[n];
                // A null entry stops the search with -1, so matching lines after it are never
                // reached.
                if (spec == null)
                {
                    return -1;
                }
                if (spec.Identifier == identifier)
                {
                    // Only the first match is removed; on duplicate identifiers the later ones
                    // stay.
                    list.RemoveAt(n);
                    return n;
                }
            }
            return -1;
        }

        public override bool IsAggregationDisabledForColumn(BaseColumnSpec column, string section)
        {
            // Aggregation can be disabled only in the fixed lines section, and there only for
            // columns whose name carries the fixed line prefix.
            if (!section.Equals(VisualizationDataSpec.FixedLinesSection))
            {
                return false;
            }

            return FixedLine.ContainsFixedLinePrefix(column.Name);
        }

        protected override CPList LoadFromColumns(CPList columns)
        {
            columns = base.LoadFromColumns(columns);
            columns = this.AddNumericColumns(VisualizationDataSpec.ValuesSection, columns);
            // The category section takes at most one column from the loaded list.
            columns = AddSectionColumns(VisualizationDataSpec.CategorySection, columns, VisualizationDataSpec.CategorySection, 1);            
            return columns;
        }

        protected override void LoadAdditionalSettings(VisualizationDataSpec otherSpec)
        {
            if (otherSpec is CategoryVisualizationDataSpec)
            {
                CategoryVisualizationDataSpec catSpec = (CategoryVisualizationDataSpec)otherSpec;
                // An empty source list leaves the current fixed lines as they are instead of
                // clearing them.
                if (catSpec.FixedLines.Count == 0)
                    return;
                FixedLines.Clear();
                for (int i = 0; i < catSpec.FixedLines.Count; i++)
                {
                    var fixedLine = catSpec.FixedLines[i];
                    // Each line is cloned so the two specs never share fixed line objects.
                    AddFixedLine(VisualizationDataSpec.FixedLinesSection, (IFixedLine)fixedLine.Clone());
                }
            }
        }

        public override bool CanDropColumnInSection(string colName, bool isDataModelMeasure, string section)
        {
            bool isFixedLines = section == VisualizationDataSpec.FixedLinesSection;
            // Data model measures are never allowed in the fixed lines section.
            if (isFixedLines && isDataModelMeasure)
                return false;

            // A null section accepts any column that does not carry the fixed line prefix.
            if (section == null)
                return !FixedLine.ContainsFixedLinePrefix(colName);

            // Columns with the fixed line prefix may only go into the fixed lines section; all
            // other columns may go into any named section.
            if (FixedLine.ContainsFixedLinePrefix(colName))
                return isFixedLines;
            return true;
        }
    }
}
