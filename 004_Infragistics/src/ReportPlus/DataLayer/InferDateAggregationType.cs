namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Date aggregation levels that can be inferred for a date field.
    /// </summary>
    public enum InferDateAggregationType
    {
        /// <summary>
        /// No aggregation
        /// </summary>
        None = 0,

        /// <summary>
        /// Aggregation by year
        /// </summary>
        Year = 1,

        /// <summary>
        /// Aggregation by month
        /// </summary>
        Month = 2,

        /// <summary>
        /// Aggregation by day
        /// </summary>
        Day = 3,

        /// <summary>
        /// Aggregation by hour
        /// </summary>
        Hour = 4
    }
}
