/*
 * Time rules: none at zero, then custom range and all time.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardTimeRuleType
	{
		None = 0,
		CustomRange,
        AllTime
    }
}
