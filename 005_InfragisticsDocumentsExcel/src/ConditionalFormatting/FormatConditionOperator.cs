namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Enumerates value comparison operators 0 to 7; each is one less than the same-named CfOperator
/// code, e.g. Between 0 versus 1.
/// </summary>
public enum FormatConditionOperator
{
	Between,
	NotBetween,
	Equal,
	NotEqual,
	Greater,
	Less,
	GreaterEqual,
	LessEqual
}
