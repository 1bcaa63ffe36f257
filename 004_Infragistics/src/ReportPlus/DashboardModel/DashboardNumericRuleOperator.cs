/*
 * Numeric comparison operators, from Equal at zero through LessThanOrEqual.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardNumericRuleOperator
	{
		Equal = 0,
		NotEqual,
		GreaterThan,
		LessThan,
		GreaterThanOrEqual,
		LessThanOrEqual
	}
}
