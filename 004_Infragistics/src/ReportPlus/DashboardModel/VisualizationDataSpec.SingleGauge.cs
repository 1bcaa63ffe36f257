using Infragistics.ReportPlus.DataLayer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Specifies the content in the Single Value Gauge visualization. It contains the definition of the columns that are used in this visualization.
    /// </summary>
    public class SingleGaugeVisualizationDataSpec : SingleValueVisualizationDataSpec
    {
        /// <summary>
        /// Constructs a Single Gauge Data Spec instance
        /// </summary>
        public SingleGaugeVisualizationDataSpec()
        {
        }

        /// <summary>
        /// Clones the specified Single Gauge Data Spec instance and its underlying dimension and measure columns
        /// </summary>
        /// <param name="other"></param>
        public SingleGaugeVisualizationDataSpec(SingleGaugeVisualizationDataSpec other) : base(other)
        {
            // The base copy constructor handles Value. Only the Label column is copied here.
            this.Label = (DimensionColumnSpec)CloneUtils.CloneObject(other.Label);
        }

        /// <summary>
        /// The label column of the Single Gauge runtime visualization.
        /// </summary>
        public DimensionColumnSpec Label { get; set; }

        /// <summary>
        /// Constructs a Single Gauge Data Spec instance and initializes its properties from JSON
        /// </summary>
        /// <param name="json"></param>
        public SingleGaugeVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
            // When the key is absent, Label stays null. The gauge is still usable because IsEmpty
            // ignores Label.
            if (JsonUtility.ContainsKey(json, "Label"))
                this.Label = new DimensionColumnSpec(NativeDataLayerUtility.GetJsonObject(json["Label"]));
        }        

        /// <summary>
        /// Clones the Single Gauge Data Spec instance and its underlying dimension and measure columns        
        /// </summary>
        /// <returns></returns>
        public override Object Clone()
        {
            return new SingleGaugeVisualizationDataSpec(this);
        }

        /// <summary>
        /// Serializes the Single Gauge Data Spec instance and its underlying columns to JSON
        /// </summary>
        /// <returns></returns>
        public override Dictionary<String, Object> ToJson()
        {
            var json = new Dictionary<String, Object>();
            // Only "_type", "Value" and "Label" are written. Other base fields (such as Rows or
            // FormatVersion in the sibling specs) are not saved by this override.
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveContainer(json, "Value", this.Value);
            JsonUtility.SaveJsonObject(json, "Label", this.Label);
            return json;
        }

        /// <summary>
        /// Checks whether the Single Gauge Data Spec instance is empty. It is empty unless exactly one visible value column is defined.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                // base.IsEmpty is not consulted. Exactly one visible Value measure is required,
                // and zero or two visible measures both count as empty. Label is optional.
                return GetVisibleMeasureCount(this.Value) != 1;
            }
        }

        /// <summary>
        /// Fetches the Data Editor sections supported by the Single Gauge Data Spec instance. These are the single value and label section.
        /// </summary>
        /// <param name="dataSpec"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
        {
            // A new list is built instead of calling base.GetSections. Only Label and SingleValue
            // are offered, in that order, and base sections do not appear.
            CPList resultList = new CPList();            
            resultList.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.LabelSection, 1, false, false, false, true, dataSpec.IsXmla));
            resultList.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.SingleValueSection, 1, true, false, false, false, dataSpec.IsXmla));            
            return resultList;
        }

        /// <summary>
        /// Adds the specified column to a given Data Editor section
        /// </summary>
        /// <param name="section"></param>
        /// <param name="column"></param>
        public override void AddColumn(string section, BaseColumnSpec column)
        {
            // Label replaces any existing label. Every other section, including unknown ones, is
            // handled by the base class.
            if (section == VisualizationDataSpec.LabelSection)
            {
                this.Label = (DimensionColumnSpec)column;
            }
            else
            {
                base.AddColumn(section, column);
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
            if (section == VisualizationDataSpec.LabelSection)
            {
                this.Label = (DimensionColumnSpec)column;
            }
            else
                base.InsertColumn(section, position, column);
        }

        /// <summary>
        /// Removes the specified column from a Data Editor section whose scope has the given identifier.
        /// Returns the position of the removed column.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public override int RemoveColumn(string section, string identifier)
        {
            if (section == VisualizationDataSpec.LabelSection)
            {
                // The identifier is not checked: any identifier clears the label. Returns 0 if a
                // label was present and -1 otherwise.
                int retVal = this.Label == null ? -1 : 0;
                this.Label = null;
                return retVal;
            }
            return base.RemoveColumn(section, identifier);
        }

        /// <summary>
        /// Fetches a flat collection of all dimension and measure columns used in this Single Gauge Data Spec instance
        /// </summary>
        /// <returns></returns>
        public override CPList GetAllColumns()
        {
            var columns = base.GetAllColumns();
            // The label is appended after the base columns and tagged with the Label section.
            VisualizationDataSpec.AddDimensionColumn(columns, this.Label, VisualizationDataSpec.LabelSection);
            return columns;
        }

        protected override CPList LoadFromColumns(CPList columns)
        {
            // base.LoadFromColumns is not called. The label is tried from Rows columns, then Label
            // columns. Date and GridColumns are tried next, but only while Label is still null.
            // The numeric value is taken last, from whatever the earlier steps left.
            columns = AddSectionColumns(
                VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.RowsSection, 1);
            columns = AddSectionColumns(
                VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.LabelSection, 1);

            if (this.Label == null)
            {
                columns = AddSectionColumns(
                VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.DateSection, 1);
            }

            if (this.Label == null)
            {
                columns = AddSectionColumns(
                VisualizationDataSpec.LabelSection, columns, VisualizationDataSpec.GridColumnsSection, 1);
            }

            columns = AddNumericColumns(VisualizationDataSpec.SingleValueSection, columns, 1);
            return columns;
        }
    }
}
