/*
 * String comparison operators with Equals at zero, including Empty and NotEmpty checks.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardStringRuleOperator
	{
		Equals = 0,
		NotEquals,
		Contains,
		NotContains,
		StartsWith,
		EndsWith,
		Empty,
		NotEmpty
	}
}
