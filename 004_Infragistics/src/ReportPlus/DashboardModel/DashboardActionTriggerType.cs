/*
 * Two action triggers: row selection, at zero, or maximize.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardActionTriggerType
    {
        SelectRow = 0,
        Maximize
    }
}
