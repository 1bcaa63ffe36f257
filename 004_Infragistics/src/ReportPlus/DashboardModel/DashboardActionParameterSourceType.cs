/*
 * Sources an action parameter can draw from: column, literal or global filter.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardActionParameterSourceType
    {
        Column = 0,
        Literal,
        GlobalFilter
    }
}
