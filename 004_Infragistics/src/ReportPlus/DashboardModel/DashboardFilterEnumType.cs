/*
 * Filter modes: all values, empty-value filtering, selected values, or a rule.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public enum DashboardFilterEnumType
    {
        AllValues = 0,
        FilterEmptyValues,
        SelectedValues,
        FilterByRule
    }
}
