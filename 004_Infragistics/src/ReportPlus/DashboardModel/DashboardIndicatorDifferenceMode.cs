/*
 * Indicator difference shown as percentage at zero, value, or both.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardIndicatorDifferenceMode
    {
        Percentage = 0,
        Value,
        ValueAndPercentage
    }
}
