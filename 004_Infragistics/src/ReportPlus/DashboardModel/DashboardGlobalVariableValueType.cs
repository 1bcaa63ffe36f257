/*
 * Global variable value types: string at zero, number and date-time.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardGlobalVariableValueType
	{
		String=0,
		Number,
		DateTime
	}
}
