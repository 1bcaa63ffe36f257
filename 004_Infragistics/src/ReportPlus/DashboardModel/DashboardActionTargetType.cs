/*
 * Two action targets: open a dashboard, at zero, or open a URL.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardActionTargetType
    {
        OpenDashboard = 0,
        OpenUrl
    }
}
