/*
 * Sort directions: none at zero, then ascending and descending.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardSortingType
	{
		None = 0,
		Asc,
		Desc
	}
}
