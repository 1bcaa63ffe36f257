namespace Infragistics
{
    /// <summary>
    /// The units date differences and additions are counted in.
    /// </summary>
    internal enum DateInterval
    {
        Year = 0,

        Quarter = 1,

        Month = 2,

        DayOfYear = 3,

        Day = 4,

        WeekOfYear = 5,

        Weekday = 6,

        Hour = 7,

        Minute = 8,

        Second = 9,
    }
}
