using Infragistics.ReportPlus.DataLayer;
using System;
using System.Collections.Generic;


namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// The Data Spec used to fed the Scatter and Bubble visualization. Defines the columns used in the visualization.
    /// </summary>
    public class ScatterVisualizationDataSpec : LabelsVisualizationDataSpec
    {
        /// <summary>
        /// The dimension column used for coloring the visualization values.
        /// </summary>
        public DimensionColumnSpec Category { get; set; }

        /// <summary>
        /// The measure columns used for the X axis.
        /// </summary>
        public List<MeasureColumnSpec> XAxis { get; set; }

        /// <summary>
        /// The measure columns used for the Y axis.
        /// </summary>
        public List<MeasureColumnSpec> YAxis { get; set; }

        /// <summary>
        /// Creates a Data Spec instance.
        /// </summary>
        public ScatterVisualizationDataSpec()
        {
            // Both axis lists start empty, never null, so AddColumn, InsertColumn,
            // RemoveFromMeasures and IsEmpty can use them on a new instance without null checks.
            XAxis = new List<MeasureColumnSpec>();
            YAxis = new List<MeasureColumnSpec>();
        }

        /// <summary>
        /// Creates a deep copy of the specified instance
        /// </summary>
        /// <param name="other"></param>
        public ScatterVisualizationDataSpec(ScatterVisualizationDataSpec other) : base(other)
        {
            this.Category = (DimensionColumnSpec)CloneUtils.CloneObject(other.Category);
            // A new list is passed as the target for each axis, so adding or removing columns on
            // the copy does not change the source's axis lists.
            this.XAxis = CloneListUtils.CloneList<MeasureColumnSpec>(other.XAxis, new List<MeasureColumnSpec>());
            this.YAxis = CloneListUtils.CloneList<MeasureColumnSpec>(other.YAxis, new List<MeasureColumnSpec>());
        }

        /// <summary>
        /// Creates a DataSpec instance from a JSON object
        /// </summary>
        /// <param name="json"></param>
        public ScatterVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
            // When the key is absent, Category stays null and the Color section is empty.
            if (JsonUtility.ContainsKey(json, "Category"))
                this.Category = new DimensionColumnSpec(NativeDataLayerUtility.GetJsonObject(json["Category"]));

            // The list is created before the key check, so JSON without "XAxis" loads as an empty
            // axis rather than null. YAxis below follows the same rule.
            this.XAxis = new List<MeasureColumnSpec>();
            if (JsonUtility.ContainsKey(json, "XAxis"))
            {
                var JsonList = NativeDataLayerUtility.GetJsonList(json, "XAxis");
                for (int i = 0; i < JsonList.Count; i++)
                {
                    this.XAxis.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(JsonList[i])));
                }
            }

            this.YAxis = new List<MeasureColumnSpec>();
            if (JsonUtility.ContainsKey(json, "YAxis"))
            {
                var JsonList = NativeDataLayerUtility.GetJsonList(json, "YAxis");
                for (int i = 0; i < JsonList.Count; i++)
                {
                    this.YAxis.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(JsonList[i])));
                }
            }
        }

        /// <summary>
        /// Creates a deep copy of the instance
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            return new ScatterVisualizationDataSpec(this);
        }

        /// <summary>
        /// Serializes the instance to JSON
        /// </summary>
        /// <returns></returns>
        public override Dictionary<String, Object> ToJson()
        {
            var json = new Dictionary<String, Object>();
            // The base fields are written here rather than through base.ToJson. A field added to
            // the base class is not saved for scatter specs until it is added here as well. The
            // key names must match the ones the JSON constructors read.
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveOptionalInt(json, "AdHocFields", this.AdHocFields);
            JsonUtility.SaveInt(json, "FormatVersion", this.FormatVersion);
            JsonUtility.SaveContainer(json, "AdHocExpandedElements", this.AdHocExpandedElements);
            JsonUtility.SaveContainer(json, "Rows", this.Rows);
            JsonUtility.SaveJsonObject(json, "Category", this.Category);
            JsonUtility.SaveContainer(json, "XAxis", this.XAxis);
            JsonUtility.SaveContainer(json, "YAxis", this.YAxis);

            return json;
        }

        /// <summary>
        /// Fetches all columns used in the Data Spec instance
        /// </summary>
        /// <returns></returns>
        public override CPList GetAllColumns()
        {
            var allColumns = base.GetAllColumns();

            // Columns are appended after the base columns in the order X axis, Y axis, Color, and
            // each is tagged with its section name.
            VisualizationDataSpec.AddMeasureColumns(allColumns, this.XAxis, VisualizationDataSpec.XAxisSection);
            VisualizationDataSpec.AddMeasureColumns(allColumns, this.YAxis, VisualizationDataSpec.YAxisSection);
            VisualizationDataSpec.AddDimensionColumn(allColumns, this.Category, VisualizationDataSpec.ColorSection);

            return allColumns;
        }

        /// <summary>
        /// Fetches the data editor sections provided by the Data Spec
        /// </summary>
        /// <param name="dataSpec"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            var resultList = base.GetSections(dataSpec, settings);
            // Sections follow the base sections in the order X, Y, Color. Color gets the argument
            // pattern used for dimension sections in these specs (third false, sixth true), and
            // the axes get the pattern used for measure sections.
            resultList.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.XAxisSection, 1, true, false, false, false, dataSpec.IsXmla));
            resultList.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.YAxisSection, 1, true, false, false, false, dataSpec.IsXmla));
            resultList.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.ColorSection, 1, false, false, false, true, dataSpec.IsXmla));
            return resultList;
        }

        /// <summary>
        /// Checks whether the Data Spec instance is empty. It is empty if there is not enough data in order to execute the visualization.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                // Each axis needs exactly one visible measure. Zero or two visible X measures both
                // count as empty, even though AddColumn lets the lists grow past one.
                return base.IsEmpty || GetVisibleMeasureCount(this.XAxis) != 1 ||
                    GetVisibleMeasureCount(this.YAxis) != 1;
            }
        }

        /// <summary>
        /// Adds a column to the specified Data Editor section
        /// </summary>
        /// <param name="section"></param>
        /// <param name="column"></param>
        public override void AddColumn(string section, BaseColumnSpec column)
        {
            // Sections not listed are ignored without error. A column of the wrong kind makes the
            // cast throw InvalidCastException. Color replaces the current Category instead of
            // appending.
            switch (section)
            {
                case VisualizationDataSpec.LabelSection:
                    base.AddColumn(section, column);
                    break;
                case VisualizationDataSpec.XAxisSection:
                    this.XAxis.Add((MeasureColumnSpec)column);
                    break;
                case VisualizationDataSpec.YAxisSection:
                    this.YAxis.Add((MeasureColumnSpec)column);
                    break;
                case VisualizationDataSpec.ColorSection:
                    this.Category = (DimensionColumnSpec)column;
                    break;
            }
        }

        /// <summary>
        /// Inserts a column at the specified position within the given Data Editor section
        /// </summary>
        /// <param name="section"></param>
        /// <param name="position"></param>
        /// <param name="column"></param>
        public override void InsertColumn(string section, int position, BaseColumnSpec column)
        {
            switch (section)
            {
                case VisualizationDataSpec.LabelSection:
                    base.InsertColumn(section, position, column);
                    break;
                case VisualizationDataSpec.XAxisSection:
                    // Out-of-range positions append. With two X columns, position 5 or -1 inserts
                    // at index 2, and position 0 puts the column first.
                    this.XAxis.Insert(position < 0 || position > this.XAxis.Count ? this.XAxis.Count : position, (MeasureColumnSpec)column);
                    break;
                case VisualizationDataSpec.YAxisSection:
                    this.YAxis.Insert(position < 0 || position > this.YAxis.Count ? this.YAxis.Count : position, (MeasureColumnSpec)column);
                    break;
                case VisualizationDataSpec.ColorSection:
                    this.Category = (DimensionColumnSpec)column;
                    break;
            }
        }

        /// <summary>
        /// Removes a column with the specified identifier from the given Data Editor section
        /// </summary>
        /// <param name="section"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public override int RemoveColumn(string section, string identifier)
        {
            switch (section)
            {
                // Label and Category removal is left to the base class.
                case VisualizationDataSpec.LabelSection:
                case VisualizationDataSpec.CategorySection:
                    return base.RemoveColumn(section, identifier);
                case VisualizationDataSpec.XAxisSection:
                    return RemoveFromMeasures(this.XAxis, identifier);
                case VisualizationDataSpec.YAxisSection:
                    return RemoveFromMeasures(this.YAxis, identifier);
                case VisualizationDataSpec.ColorSection:
                    // The identifier is not checked: any identifier clears the color column.
                    // Returns 0 when a column was present and -1 when there was nothing to remove.
                    int retVal = this.Category == null ? -1 : 0;
                    this.Category = null;
                    return retVal;
            }
            // An unknown section reports -1, the same as a failed removal.
            return -1;
        }

        protected override CPList LoadFromColumns(CPList columns)
        {
            // Each step gets the list returned by the previous one, so the base claims its columns
            // first. Then one numeric column is tried for X, then one for Y. Color candidates come
            // from columns tagged Color first, then Category. Reordering these calls changes which
            // column lands in which section.
            columns = base.LoadFromColumns(columns);
            columns = AddNumericColumns(VisualizationDataSpec.XAxisSection, columns, 1);
            columns = AddNumericColumns(VisualizationDataSpec.YAxisSection, columns, 1);
            columns = AddSectionColumns(VisualizationDataSpec.ColorSection, columns, VisualizationDataSpec.ColorSection, 1);
            columns = AddSectionColumns(VisualizationDataSpec.ColorSection, columns, VisualizationDataSpec.CategorySection, 1);

            return columns;
        }
    }
}
