/*
 * Chart center label content: none, label, value, or label and value.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardChartCenterLabelMode
	{
		None = 0,
		Label,
		Value,
		LabelValue
	}
}
