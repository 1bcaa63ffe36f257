/*
 * A field-based table column tied to a summarization dimension field, which supplies the hierarchy
 * name. For date fields that carry their own formatting, the field also supplies the column
 * formatting. The JSON constructor picks the concrete field class from the nested object's
 * "_type". The copy constructor copies the field through the field's own Clone.
 */
using System.Collections.Generic;

using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class PivotDimensionColumn : FieldTableColumn, IHierarchyColumn
    {
        /* INSTANCE PROPERTIES */
        public SummarizationDimensionField DimensionField { get; set; }

        /* CONSTRUCTORS */
        public PivotDimensionColumn() {}
        public string HierarchyName => DimensionField != null ? DimensionField.FieldName : null;

        public PivotDimensionColumn(IReadOnlyDictionary<string, object> json) : base(json)
        {
            // Only the two listed "_type" values create a field. A missing key or any other type
            // leaves DimensionField null, and HierarchyName then returns null.
            if (JsonUtility.ContainsKey(json, "DimensionField"))
            {
                IReadOnlyDictionary<string, object> fieldJson =
                    NativeDataLayerUtility.GetJsonObject(json["DimensionField"]);

                string type = JsonUtility.LoadString(fieldJson, "_type");
                if (type == "SummarizationDateFieldType")
                {
                    DimensionField = new SummarizationDateField(fieldJson);
                }
                else if (type == "SummarizationRegularFieldType")
                {
                    DimensionField = new SummarizationRegularField(fieldJson);
                }
            }
        }

        public PivotDimensionColumn(PivotDimensionColumn other) : base(other)
        {
            if (other.DimensionField != null)
            {
                DimensionField = (SummarizationDimensionField) other.DimensionField.Clone();
            }
        }

        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = base.ToJson();
            JsonUtility.SaveJsonObject(json, "DimensionField", DimensionField);
            return json;
        }

        public override FormattingSpec Formatting
        {
            get
            {
                // A date field's DateFormatting takes precedence over the base formatting. Regular
                // fields, date fields without it and a null DimensionField all fall back to
                // base.Formatting.
                if (DimensionField is SummarizationDateField dateField && dateField.DateFormatting != null)
                {
                    return dateField.DateFormatting;
                }
                
                return base.Formatting;
            }
        }
        
        internal override TableColumn Clone() => new PivotDimensionColumn(this);
    }
}
