/*
 * XMLA dimension kinds: regular at zero, or date.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardXmlaDimensionEnumType
	{
		Regular = 0,
		Date
	}
}
