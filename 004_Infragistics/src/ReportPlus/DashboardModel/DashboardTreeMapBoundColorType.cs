/*
 * Tree map bound colors: green at zero, or red.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardTreeMapBoundColorType
	{
		Green = 0,
		Red
	}
}
