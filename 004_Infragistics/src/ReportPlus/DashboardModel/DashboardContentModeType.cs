/*
 * Content fitting modes: aspect fit at zero, aspect fill and full size.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardContentModeType
	{
		AspectFit = 0,
		AspectFill,
		FullSize
	}
}
