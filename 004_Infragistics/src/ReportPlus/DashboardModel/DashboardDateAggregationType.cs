/*
 * Date grouping granularity, running from Year at zero down to Minute.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardDateAggregationType
	{
		Year = 0,
		Semester,
		Quarter,
		Month,
		Week,
		Day,
        Hour,
        Minute
    }
}
