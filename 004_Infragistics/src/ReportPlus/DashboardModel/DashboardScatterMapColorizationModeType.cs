/*
 * Scatter map coloring: one color at zero, a range, or conditional formatting.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardScatterMapColorizationModeType
	{
		Single,
		Range,
		ConditionalFormatting
	}
}
