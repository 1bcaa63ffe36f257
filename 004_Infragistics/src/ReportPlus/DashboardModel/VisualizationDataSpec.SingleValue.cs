using Infragistics.ReportPlus.DataLayer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Descibes the data sources supported by the Single Value visualization.
    /// </summary>
    public class SingleValueCategoryVisualizationDataSpec : LabelsVisualizationDataSpec
    {
        /// <summary>
        /// Creates a Data Spec instance.
        /// </summary>
        public SingleValueCategoryVisualizationDataSpec()
        {
            // Value starts as an empty list and Category starts null. AddColumn and InsertColumn
            // can append to Value without null checks.
            Value = new List<MeasureColumnSpec>();
        }

        /// <summary>
        /// Creates a Data Spec instance by cloning another.
        /// </summary>
        /// <param name="other"></param>
        public SingleValueCategoryVisualizationDataSpec(SingleValueCategoryVisualizationDataSpec other) : base(other)
        {
            // A new list is passed as the target, so changing Value on the copy does not change
            // the source's list.
            this.Value = CloneListUtils.CloneList<MeasureColumnSpec>(other.Value, new List<MeasureColumnSpec>());
            this.Category = (DimensionColumnSpec)CloneUtils.CloneObject(other.Category);
        }

        /// <summary>
        /// Creates a Data Spec instance from a JSON string.
        /// </summary>
        /// <param name="json"></param>
        public SingleValueCategoryVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
            // The list is created before the key check, so JSON without "Value" loads as an empty
            // list rather than null.
            this.Value = new List<MeasureColumnSpec>();
            if (JsonUtility.ContainsKey(json, "Value"))
            {
                var JsonList = NativeDataLayerUtility.GetJsonList(json, "Value");
                for (int i = 0; i < JsonList.Count; i++)
                {
                    this.Value.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(JsonList[i])));
                }
            }

            // When the key is absent, Category stays null and the Category section is empty.
            if (JsonUtility.ContainsKey(json, "Category"))
                this.Category = new DimensionColumnSpec(NativeDataLayerUtility.GetJsonObject(json["Category"]));
        }

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            return new SingleValueCategoryVisualizationDataSpec(this);
        }

        /// <summary>
        /// Serializes the Data Spec to JSON.
        /// </summary>
        /// <returns></returns>
        public override Dictionary<String, Object> ToJson()
        {
            var json = new Dictionary<String, Object>();
            // The base fields are written here rather than through base.ToJson. A field added to
            // the base class is not saved for this spec until it is added here. The key names must
            // match those the JSON constructor reads.
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveOptionalInt(json, "AdHocFields", this.AdHocFields);
            JsonUtility.SaveInt(json, "FormatVersion", this.FormatVersion);
            JsonUtility.SaveContainer(json, "AdHocExpandedElements", this.AdHocExpandedElements);
            JsonUtility.SaveContainer(json, "Rows", this.Rows);
            JsonUtility.SaveContainer(json, "Value", this.Value);
            JsonUtility.SaveJsonObject(json, "Category", this.Category);
            return json;
        }

        /// <summary>
        /// The measure column from the redecribed data source used for calculating the visualization values.
        /// </summary>
        public System.Collections.Generic.List<MeasureColumnSpec> Value { get; set; }

        /// <summary>
        /// Fetches all columns used in this instance.
        /// </summary>
        /// <returns></returns>
        public override CPList GetAllColumns()
        {
            var FieldList = base.GetAllColumns();
            // Columns are appended after the base columns: the Value measures, then Category.
            VisualizationDataSpec.AddMeasureColumns(FieldList, this.Value, VisualizationDataSpec.SingleValueSection);
            VisualizationDataSpec.AddDimensionColumn(FieldList, this.Category, VisualizationDataSpec.CategorySection);
            return FieldList;
        }

        /// <summary>
        /// The dimension column from the redecribed data source used for grouping the visualization values.
        /// </summary>
        public DimensionColumnSpec Category { get; set; }

        /// <summary>
        /// Fetches the data editor sections supported by the data source of the instance.
        /// </summary>
        /// <param name="dataSpec"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            var resultList = base.GetSections(dataSpec, settings);
            // Both sections follow the base sections, in the order SingleValue, then Category.
            resultList.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.SingleValueSection, 1, true, false, false, false, dataSpec.IsXmla));
            resultList.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.CategorySection, 1, false, false, false, true, dataSpec.IsXmla));
            return resultList;
        }

        /// <summary>
        /// Checks whether the Data Spec instance is empty. It is empty if there is not enough data in order to execute the visualization.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                // Exactly one visible Value measure is required. Zero or two visible measures both
                // count as empty. Category is optional.
                return base.IsEmpty || GetVisibleMeasureCount(this.Value) != 1;
            }
        }

        /// <summary>
        /// Adds a column to the Data Editor with the specified section identifier.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="column"></param>
        public override void AddColumn(string section, BaseColumnSpec column)
        {
            // Sections not listed are ignored without error, unlike
            // SingleValueLabelsVisualizationDataSpec, which forwards them to the base. A wrong
            // column kind makes the cast throw InvalidCastException. Category replaces the current
            // column.
            switch (section)
            {
                case VisualizationDataSpec.LabelSection:
                    base.AddColumn(section, column);
                    break;
                case VisualizationDataSpec.SingleValueSection:
                    this.Value.Add((MeasureColumnSpec)column);
                    break;
                case VisualizationDataSpec.CategorySection:
                    this.Category = (DimensionColumnSpec)column;
                    break;
            }
        }

        /// <summary>
        /// Inserts a column at the specified position within the specified section of the Data Editor.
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
                case VisualizationDataSpec.SingleValueSection:
                    // Out-of-range positions append. With one measure, position 3 or -1 inserts at
                    // index 1.
                    this.Value.Insert(position < 0 || position > this.Value.Count ? this.Value.Count : position, (MeasureColumnSpec)column);
                    break;
                case VisualizationDataSpec.CategorySection:
                    this.Category = (DimensionColumnSpec)column;
                    break;
            }
        }

        /// <summary>
        /// Removes the column with the specified identifier from the section in the Data Editor. 
        /// Returns the index of the column being removed.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public override int RemoveColumn(string section, string identifier)
        {
            switch (section)
            {
                case VisualizationDataSpec.LabelSection:
                    return base.RemoveColumn(section, identifier);
                case VisualizationDataSpec.SingleValueSection:
                    return RemoveFromMeasures(this.Value, identifier);
                case VisualizationDataSpec.CategorySection:
                    // The identifier is not checked: any identifier clears Category. Returns 0 if
                    // one was present and -1 otherwise.
                    int retVal = this.Category == null ? -1 : 0;
                    this.Category = null;
                    return retVal;
            }
            return -1;
        }

        protected override CPList LoadFromColumns(CPList columns)
        {
            // The base takes its columns first. Then one numeric column is taken for the value.
            // Category comes from Category columns, falling back to Columns columns only while
            // Category is still null.
            columns = base.LoadFromColumns(columns);

            columns = AddNumericColumns(VisualizationDataSpec.SingleValueSection, columns, 1);
            columns = AddSectionColumns(
                VisualizationDataSpec.CategorySection,
                columns,
                VisualizationDataSpec.CategorySection, 1);

            if (this.Category == null)
            {
                columns = AddSectionColumns(
                    VisualizationDataSpec.CategorySection,
                    columns,
                    VisualizationDataSpec.ColumnsSection, 1);
            }

            return columns;
        }
    }

    /// <summary>
    /// Describes the data source for all single value visualizations that look like plate in the designer.
    /// </summary>
    public class SingleValueLabelsVisualizationDataSpec : LabelsVisualizationDataSpec
    {
        /// <summary>
        /// Creates a Data Spec instance.
        /// </summary>
        public SingleValueLabelsVisualizationDataSpec()
        {
            // Value starts as an empty list, so AddColumn and InsertColumn can append without null
            // checks.
            Value = new List<MeasureColumnSpec>();
        }

        /// <summary>
        /// Creates a Data Spec instance by cloning another.
        /// </summary>
        /// <param name="other"></param>
        public SingleValueLabelsVisualizationDataSpec(SingleValueLabelsVisualizationDataSpec other) : base(other)
        {
            // A new list is passed as the target, so changing Value on the copy does not change
            // the source's list.
            this.Value = CloneListUtils.CloneList<MeasureColumnSpec>(other.Value, new List<MeasureColumnSpec>());
        }

        /// <summary>
        /// Creates a Data Spec instance from a JSON string.
        /// </summary>
        /// <param name="json"></param>
        public SingleValueLabelsVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
            // The list is created before the key check, so JSON without "Value" loads as an empty
            // list rather than null.
            this.Value = new System.Collections.Generic.List<MeasureColumnSpec>();
            if (JsonUtility.ContainsKey(json, "Value"))
            {
                var JsonList = NativeDataLayerUtility.GetJsonList(json, "Value");
                for (int i = 0; i < JsonList.Count; i++)
                {
                    this.Value.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(JsonList[i])));
                }
            }
        }

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            return new SingleValueLabelsVisualizationDataSpec(this);
        }

        /// <summary>
        /// Serializes the Data Spec to JSON.
        /// </summary>
        /// <returns></returns>
        public override Dictionary<String, Object> ToJson()
        {
            var json = new Dictionary<String, Object>();
            // This spec has no Category, so nothing beyond the base fields and "Value" is written.
            // Base fields are listed here explicitly and must be kept in step with the base class.
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveOptionalInt(json, "AdHocFields", this.AdHocFields);
            JsonUtility.SaveInt(json, "FormatVersion", this.FormatVersion);
            JsonUtility.SaveContainer(json, "AdHocExpandedElements", this.AdHocExpandedElements);
            JsonUtility.SaveContainer(json, "Rows", this.Rows);
            JsonUtility.SaveContainer(json, "Value", this.Value);
            return json;
        }

        /// <summary>
        /// The measure column from the redecribed data source used for calculating the visualization values.
        /// </summary>
        public System.Collections.Generic.List<MeasureColumnSpec> Value { get; set; }

        /// <summary>
        /// Fetches all columns used in this instance.
        /// </summary>
        /// <returns></returns>
        public override CPList GetAllColumns()
        {
            var FieldList = base.GetAllColumns();
            VisualizationDataSpec.AddMeasureColumns(FieldList, this.Value, VisualizationDataSpec.SingleValueSection);
            return FieldList;
        }

        /// <summary>
        /// Fetches the data editor sections supported by the data source of the instance.
        /// </summary>
        /// <param name="dataSpec"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            var resultList = base.GetSections(dataSpec, settings);
            resultList.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.SingleValueSection, 1, true, false, false, false, dataSpec.IsXmla));
            return resultList;
        }

        /// <summary>
        /// Checks whether the Data Spec instance is empty. It is empty if there is not enough data in order to execute the visualization.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                // Exactly one visible Value measure is required. Zero or two visible measures both
                // count as empty.
                return base.IsEmpty || GetVisibleMeasureCount(this.Value) != 1;
            }
        }

        /// <summary>
        /// Adds a column to the Data Editor with the specified section identifier.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="column"></param>
        public override void AddColumn(string section, BaseColumnSpec column)
        {
            // Every section except SingleValue is forwarded to the base, including unknown ones.
            // The base decides whether to accept them.
            switch (section)
            {
                case VisualizationDataSpec.SingleValueSection:
                    this.Value.Add((MeasureColumnSpec)column);
                    break;
                default:
                    base.AddColumn(section, column);
                    break;
            }
        }

        /// <summary>
        /// Inserts a column at the specified position within the specified section of the Data Editor.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="position"></param>
        /// <param name="column"></param>
        public override void InsertColumn(string section, int position, BaseColumnSpec column)
        {
            switch (section)
            {
                case VisualizationDataSpec.SingleValueSection:
                    // Out-of-range positions append. With two measures, position 9 or -1 inserts
                    // at index 2.
                    this.Value.Insert(position < 0 || position > this.Value.Count ? this.Value.Count : position, (MeasureColumnSpec)column);
                    break;
                default:
                    base.InsertColumn(section, position, column);
                    break;

            }
        }

        /// <summary>
        /// Removes the column with the specified identifier from the section in the Data Editor. 
        /// Returns the index of the column being removed.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public override int RemoveColumn(string section, string identifier)
        {
            // For sections other than SingleValue, the return value comes from the base class.
            switch (section)
            {
                case VisualizationDataSpec.SingleValueSection:
                    return RemoveFromMeasures(this.Value, identifier);
                default:
                    return base.RemoveColumn(section, identifier);
            }
        }

        protected override CPList LoadFromColumns(CPList columns)
        {
            // The base takes its columns first, then one numeric column is taken for the value
            // from what remains.
            columns = base.LoadFromColumns(columns);
            columns = AddNumericColumns(VisualizationDataSpec.SingleValueSection, columns, 1);

            return columns;
        }
    }
}
