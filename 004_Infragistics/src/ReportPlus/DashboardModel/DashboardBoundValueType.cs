/*
 * Bound kinds: an explicit number at zero, or the lowest or highest value.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardBoundValueType
    {
        NumberValue = 0,
        LowestValue,
        HighestValue
    }
}
