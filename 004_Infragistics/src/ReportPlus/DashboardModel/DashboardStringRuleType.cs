/*
 * String rule kinds: None at zero, then six matching operations.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardStringRuleType
	{
		None = 0,
		Equals,
		NotEquals,
		Contains,
		NotContains,
		StartsWith,
		EndsWith
	}
}
