/*
 * Indicator comparisons: period-to-date against previous periods, or trailing years, quarters,
 * months, days, hours and minutes, with YearToDatePreviousYear at zero.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardIndicatorVisualizationType
	{
		YearToDatePreviousYear = 0,
		QuarterToDatePreviousQuarter,
		QuarterToDatePreviousYear,
		MonthToDatePreviousMonth,
		MonthToDatePreviousYear,
		LastYears,
		LastQuarters,
		LastMonths,
		LastDays,
		LastHours,
		LastMinutes
	}
}
