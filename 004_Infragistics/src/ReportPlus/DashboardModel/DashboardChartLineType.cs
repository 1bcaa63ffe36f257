/*
 * Chart line kinds: none, data, fixed value, highest, lowest and average.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardChartLineType
	{
		None = 0,
		Data,
		FixedValue,
		Highest,
		Lowest,
		Average
	}
}
