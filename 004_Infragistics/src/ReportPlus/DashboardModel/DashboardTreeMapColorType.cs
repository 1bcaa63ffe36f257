/*
 * Tree map coloring: a single color at zero, or a gradient.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardTreeMapColorType
	{
		SingleColor = 0,
		Gradient
	}
}
