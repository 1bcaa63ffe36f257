namespace Infragistics.ReportPlus.DashboardModel
{
    // Changing the order of these values will break all viz pack dashboards
	public enum DashboardDateRuleType
	{
		/// <summary>
		/// Values are positional: LastWeek is 2, TrailingTwelveMonths 20 and CustomRule 21; add new
		/// members only at the end.
		/// </summary>
		None = 0,
		CustomRange,

		// Periodic
		LastWeek,
		LastMonth,
		LastYear,
        YearToDate,
        QuarterToDate,
        MonthToDate,
		AllTime,
		Yesterday,
		Today,
		ThisMonth,
        ThisQuarter,
        ThisYear,
		PreviousMonth,
		PreviousQuarter,
		PreviousYear,
        NextMonth,
        NextQuarter,
        NextYear,
        TrailingTwelveMonths,
		
        // Custom Rule
        CustomRule
	}
}
