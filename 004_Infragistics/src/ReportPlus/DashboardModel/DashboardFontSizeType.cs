/*
 * Font sizes: small at zero, then medium and large.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardFontSizeType
	{
		Small=0,
		Medium,
		Large
	}
}
