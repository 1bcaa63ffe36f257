namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Enumerates conditional format rule kinds, implicitly numbered 0 to 14 from CellValue to
/// NoErrors; CfTemplate uses different numbers.
/// </summary>
public enum FormatConditionType
{
	CellValue,
	Expression,
	ColorScale,
	DataBar,
	Rank,
	IconSets,
	UniqueValues,
	DuplicateValues,
	TextString,
	Blanks,
	TimePeriod,
	Average,
	NoBlanks,
	Errors,
	NoErrors
}
