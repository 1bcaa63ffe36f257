/*
 * Global filter binding operators: equals at zero, contains and between.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardGlobalFilterBindingOperatorType
	{
		Equals = 0,
		Contains,
		Between
	}
}
