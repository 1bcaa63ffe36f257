namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Enumerates average-based rule kinds, numbered 0 to 5 in declaration order.
/// </summary>
public enum FormatConditionAboveBelow
{
	AboveAverage,
	BelowAverage,
	EqualAboveAverage,
	EqualBelowAverage,
	AboveStandardDeviation,
	BelowStandardDeviation
}
