/*
 * Chart legend placement: top at zero, or bottom.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardChartLegendLocation
	{
		Top = 0,
		Bottom
	}
}
