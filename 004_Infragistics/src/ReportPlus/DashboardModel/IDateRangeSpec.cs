/*
 * Date range contract: a rule type, a custom rule and a custom range, plus a read-only
 * IncludeToday.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public interface IDateRangeSpec
	{
		DashboardDateRuleType RuleType { get; set; }
		DateRule CustomRule { get; set; }
		DateRange CustomDateRange { get; set; }
		bool IncludeToday { get; }
	}
}
