/*
 * Label content: percentage at zero, value, or value and percentage.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardLabelDisplayMode
	{
		Percentage = 0,
		Value,
		ValueAndPercentage
	}
}
