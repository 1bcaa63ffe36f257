namespace Infragistics
{
    /// <summary>
    /// Specifies the first week of year
    /// </summary>
    internal enum FirstWeekOfYear
    {
        /// <summary>
        /// Use system first week of year
        /// </summary>
        System = 0,

        /// <summary>
        /// Week of the first day in year
        /// </summary>
        Jan1 = 1,

        /// <summary>
        /// Seven-day week which has at least four days in the new year
        /// </summary>
        FirstFourDays = 2,

        /// <summary>
        /// A full seven-day week that begins after the first day of the new year
        /// </summary>
        FirstFullWeek = 3,
    }
}
