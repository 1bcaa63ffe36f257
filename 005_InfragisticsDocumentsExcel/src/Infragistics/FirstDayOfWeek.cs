namespace Infragistics
{
    /// <summary>
    /// The day weeks start on; System takes it from the culture. Sunday is 1, as in date functions.
    /// </summary>
    internal enum FirstDayOfWeek
    {
        System = 0,

        Sunday = 1,

        Monday = 2,

        Tuesday = 3,

        Wednesday = 4,

        Thursday = 5,

        Friday = 6,

        Saturday = 7,
    }
}
