namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Describes how one field may be used when a SQL query is built: whether it may be aggregated,
    /// and an optional expression that replaces it.
    /// </summary>
    public class FieldAggregationInfo
    {
        public string FieldName { get; private set; }
        public bool Aggregatable { get; private set; }
        public string ReplacementExpression { get; private set; }


        /// <summary>
        /// Unlike Aggregatable, which is to prevent SQL aggregation functions to be applied to fields that must support being used in GROUP BY statements,
        /// this flag indicates wether this field have an expression that must be put instead of the original.
        /// </summary>
        public bool MustReplace { get { return ReplacementExpression != null; } }


        public FieldAggregationInfo(string fieldName, bool aggregatable, string replacementExpression)
        {
            this.FieldName = fieldName;
            this.Aggregatable = aggregatable;
            this.ReplacementExpression = replacementExpression;
        }
    }
}
