/*
 * Gauge views: circular at zero, linear, single value and bullet graph.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardGaugeViewType
	{
		Circular = 0,
		Linear,
		SingleValue,
        BulletGraph
	}
}
