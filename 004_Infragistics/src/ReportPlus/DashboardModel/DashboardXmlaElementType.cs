/*
 * XMLA element kinds: dimension at zero, then level, hierarchy, member and set.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardXmlaElementType
    {
        Dimension = 0,
        Level,
        Hierarchy,
        Member,
        Set
    }
}
