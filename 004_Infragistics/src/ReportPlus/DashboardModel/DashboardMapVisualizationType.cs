/*
 * Map views: standard at zero, then satellite and hybrid.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardMapVisualizationType
	{
		Standard = 0,
        Satellite,
        Hybrid
	}
}
