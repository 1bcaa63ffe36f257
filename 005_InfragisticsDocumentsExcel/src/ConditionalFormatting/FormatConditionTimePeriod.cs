namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Enumerates relative date periods 0 to 9, ordered unlike CfDateOperator and the CfTemplate date
/// codes.
/// </summary>
public enum FormatConditionTimePeriod
{
	Today,
	Tomorrow,
	Yesterday,
	ThisWeek,
	NextWeek,
	LastWeek,
	LastSevenDays,
	ThisMonth,
	NextMonth,
	LastMonth
}
