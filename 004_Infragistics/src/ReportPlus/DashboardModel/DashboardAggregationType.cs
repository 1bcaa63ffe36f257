/*
 * Aggregation kinds: Auto is zero, followed by counts, extremes and statistics.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardAggregationType
	{
		Auto = 0,
		CountRows,
		CountNonEmpty,
		CountDistinct,
		Min,
		Max,
		Sum,
		Avg,
		StDev,
		Variance
	}
}
