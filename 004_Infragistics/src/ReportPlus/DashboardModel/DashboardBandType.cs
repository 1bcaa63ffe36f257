/*
 * Band value kinds: Percentage at zero, otherwise a plain number value.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardBandType
	{
		Percentage = 0,
		NumberValue
	}
}
