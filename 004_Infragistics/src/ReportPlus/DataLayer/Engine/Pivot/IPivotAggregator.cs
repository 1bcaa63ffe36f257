#nullable enable

namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
    /// <summary>
    /// An IPivotAggregator instance aggregates multiple data rows, for the purpose of undoing the group-by
    /// operations applied to entities fetched from Postgres or AliSQL in spark services, in order to produce
    /// a pivotted table ready for crosstab presentation.
    /// </summary>
    public interface IPivotAggregator
    {
        /// <summary>
        /// Results the amount of memory needed by this aggregator for its aggregation. This is the minimum needed.
        /// </summary>
        public int GetRequiredSpace();

        /// <summary>
        /// Starts the aggregation process.
        /// </summary>
        /// <param name="data">the array containing all the data to be aggregated.</param>
        /// <param name="position">the position within the array where this instance should write its data.</param>
        public void StartAggregation(double[] data, int position);

        /// <summary>
        /// Given a value to incorporate into the aggregation, currently stored in the provided data buffer,
        /// and a value to incorporate into the aggregation now, aggregate it, and
        /// </summary>
        /// <param name="value"></param>
        /// <param name="data"></param>
        /// <param name="position"></param>
        public void Aggregate(double value, double[] data, int position);

        /// <summary>
        /// Given an object, aggregates it.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="data"></param>
        /// <param name="position"></param>
        public void AggregateObject(object value, double[] data, int position);

        /// <summary>
        /// Ends the aggregation process and returns the aggregated result.
        /// </summary>
        /// <param name="data">the array containing all the data to be aggregated.</param>
        /// <param name="position">the position within the array where this instance should write its data.</param>
        public double EndAggregation(double[] data, int position);
    }
}
