/*
 * Conditional formatting styles: None is zero, then Rules, Scales and Bars.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum ConditionalFormattingStyle
	{
		None = 0,
		Rules,
		Scales,
		Bars
	}
}
