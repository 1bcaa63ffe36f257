namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Chooses month (0) or quarter (1) date period filters.
/// </summary>
public enum DatePeriodFilterType
{
    Month,
    Quarter
}
