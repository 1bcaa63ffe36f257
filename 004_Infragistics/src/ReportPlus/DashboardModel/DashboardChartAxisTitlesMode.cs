/*
 * Which chart axes show titles: none, X, Y or both.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardChartAxisTitlesMode
	{
		None = 0,
		XAxis,
		YAxis,
		Both
	}
}
