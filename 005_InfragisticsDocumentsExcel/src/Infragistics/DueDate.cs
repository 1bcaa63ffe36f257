namespace Infragistics
{
    /// <summary>
    /// Specifies when payment is due in a payment period
    /// </summary>
    internal enum DueDate
    {
        /// <summary>
        /// End of period
        /// </summary>
        EndOfPeriod = 0,

        /// <summary>
        /// Begining of period
        /// </summary>
        BegOfPeriod = 1,
    }
}
