/*
 * Chart legend horizontal alignment: left at zero, then center and right.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardChartLegendHorizontalAlignment
	{
		Left = 0,
		Center,
		Right
	}
}
