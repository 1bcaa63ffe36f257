/*
 * Date filters for indicator targets: AllTime at zero, then a custom range and period-based
 * choices.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardIndicatorTargetDateFilterType
	{
		AllTime=0,
		CustomRange,
		YearToDate,
		QuarterToDate,
		MonthToDate,
		PreviousYear,
		PreviousQuarter,
		PreviousMonth,
		ThisYear,
        ThisQuarter,
        ThisMonth
	}
}
