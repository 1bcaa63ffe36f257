/*
 * Text alignment: Inherit at zero, then left, center and right.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardTextAlignment
    {
        Inherit = 0,
        Left,
        Center,
        Right,
    }
}
