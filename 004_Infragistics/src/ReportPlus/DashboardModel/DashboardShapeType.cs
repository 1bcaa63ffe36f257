/*
 * Shapes with None at zero, then a circle, four arrows and a dash.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    
    // Shape Direction Type
    public enum DashboardShapeType
    {
        None = 0,
        Circle,
        ArrowUp,
        ArrowRight,
        ArrowDown,
        ArrowLeft,
        Dash
    }
}
