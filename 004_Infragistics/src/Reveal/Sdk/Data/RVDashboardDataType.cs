using System;

namespace Reveal.Sdk.Data
{
    /// <summary>
    /// Specifies the type of data that a data source returns to a client request.
    /// </summary>
    public enum RVDashboardDataType
    {
        /// <summary>
        /// Specifies that the data returned by the data source is a sequence of characters.
        /// </summary>
        String = 0,
        /// <summary>
        /// Specifies that the data returned by the data source is a numeric value.
        /// </summary>
        Number = 1,
        /// <summary>
        /// Specifies that the data returned by the data source is a date.
        /// </summary>
        Date = 2,
        /// <summary>
        /// Specifies that the data returned by the data source is a date and time.
        /// </summary>
        DateTime = 3,
        /// <summary>
        /// Specifies that the data returned by the data source is a time.
        /// </summary>
        Time = 4
    }
}
