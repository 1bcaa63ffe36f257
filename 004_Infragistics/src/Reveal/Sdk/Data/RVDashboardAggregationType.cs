using System.Linq;

namespace Reveal.Sdk.Data
{
    /// <summary>
    /// Identifies aggregation functions you can use with data sources.
    /// </summary>
    public enum RVDashboardAggregationType
    {
        /// <summary>
        /// Specifies an undefined aggregation function that is replaced with appropriate function depending on the data source used: SUM for the Excel data source, or AVERAGE for the SQLite data source.
        /// </summary>
        Auto = 0,
        /// <summary>
        /// Returns the number of rows.
        /// </summary>
        CountRows = 1,
        /// <summary>
        /// Returns the number of not empty cells in a row.
        /// </summary>
        CountNonEmpty = 2,
        /// <summary>
        /// Returns the number of distinct items in a list such as a range or an array.
        /// </summary>
        CountDistinct = 3,
        /// <summary>
        /// Specifies the minimum value from a list.
        /// </summary>
        Min = 4,
        /// <summary>
        /// Specifies the maximum value from a list.
        /// </summary>
        Max = 5,
        /// <summary>
        /// Returns the sum of all values.
        /// </summary>
        Sum = 6,
        /// <summary>
        /// Returns the average (arithmetic mean) of the specified values.
        /// </summary>
        Avg = 7,
        /// <summary>
        /// Returns an estimate of sample standard deviation in the numbers of a list.
        /// </summary>
        StDev = 8,
        /// <summary>
        /// Returns the variance of the numbers in a list.
        /// </summary>
        Variance = 9
    };
}
