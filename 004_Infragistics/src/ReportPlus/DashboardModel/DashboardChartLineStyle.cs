/*
 * Chart line dash patterns, with Dashed at zero rather than Solid.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardChartLineStyle
	{
		Dashed = 0,
		Solid,
		Dotted,
		DashDot,
		DashDotDot		
	}
}
