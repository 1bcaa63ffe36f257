/*
 * Period units, from Day at zero up to Year.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum PeriodType
	{
		Day = 0,
		Week,
		Month,
		Quarter,
		Semester,
		Year
	}
}
