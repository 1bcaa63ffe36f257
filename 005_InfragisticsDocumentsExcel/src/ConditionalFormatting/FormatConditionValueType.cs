namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Enumerates how a threshold value is given, 0 to 7, ordered unlike CfValueType.
/// </summary>
public enum FormatConditionValueType
{
	Number,
	Percentage,
	Percentile,
	Formula,
	LowestValue,
	HighestValue,
	AutomaticMinimum,
	AutomaticMaximum
}
