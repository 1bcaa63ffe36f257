/*
 * Choropleth map color emphasis: highest values at zero, or lowest.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardChoroplethMapColorType
	{
		Highest = 0,
		Lowest
	}
}
