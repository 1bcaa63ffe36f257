/*
 * A field-based column for one summarized value field, with a flag marking it as a total column.
 * Its formatting, conditional formatting and sorting all come from that field rather than from the
 * base column.
 */
using System.Collections.Generic;

using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class PivotMeasureColumn : FieldTableColumn
    {
        /* INSTANCE PROPERTIES */
        public SummarizationValueField ValueField { get; set; }
        public bool IsTotalColumn { get; set; }

        /* CONSTRUCTORS */
        public PivotMeasureColumn() {}

        public PivotMeasureColumn(IReadOnlyDictionary<string, object> json) : base(json)
        {
            if (JsonUtility.ContainsKey(json, "ValueField"))
            {
                ValueField = new SummarizationValueField(NativeDataLayerUtility.GetJsonObject(json["ValueField"]));
                // IsTotalColumn is read only inside this branch. JSON without a ValueField entry
                // leaves it false even if the IsTotalColumn key is present.
                IsTotalColumn = JsonUtility.LoadBool(json, "IsTotalColumn");
            }
        }

        public PivotMeasureColumn(PivotMeasureColumn other) : base(other)
        {
            if (other.ValueField != null)
            {
                ValueField = (SummarizationValueField) other.ValueField.Clone();
            }
            IsTotalColumn = other.IsTotalColumn;
        }
        
        /// <summary>
        /// These three overrides read straight through ValueField, so it must be set before any of
        /// them is used.
        /// </summary>
        public override FormattingSpec Formatting => ValueField.Formatting;
        public override ConditionalFormattingSpec ConditionalFormatting => ValueField.ConditionalFormatting;
        public override DashboardSortingType Sorting => ValueField.Sorting;

        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = base.ToJson();
            JsonUtility.SaveJsonObject(json, "ValueField", ValueField);
            JsonUtility.SaveBool(json, "IsTotalColumn", IsTotalColumn);
            return json;
        }

        internal override TableColumn Clone() => new PivotMeasureColumn(this);
    }
}
