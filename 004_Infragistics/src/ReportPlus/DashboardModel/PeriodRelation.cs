/*
 * Period relations: all at zero, then last, previous, to date, this and next.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum PeriodRelation
	{
		All = 0,
		Last,
		Previous,
		ToDate,
		This,
		Next
	}
}
