/*
 * Band colors with Blue at zero and None last, after White.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
	public enum DashboardBandColorType
	{
		Blue = 0,
		Green,
		Red,
		Yellow,
		Gray,
		White,
        None,
    }
}
