/*
 * Numeric filter rules: top or bottom by count or percent, and comparisons against the average or
 * a value.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardNumberRuleType
	{
		None = 0,
		TopItems,
		TopPercent,
		BottomItems,
		BottomPercent,
		AboveAverage,
        AboveValue,
        BelowAverage,
        BelowValue,
        AboveEqualsValue,
        BelowEqualsValue
	}
}
