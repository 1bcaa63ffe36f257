/*
 * Chart grid line directions: none, horizontal, vertical or both.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardChartGridLinesMode
	{
		None = 0,
		Horizontal,
		Vertical,
		Both
	}
}
