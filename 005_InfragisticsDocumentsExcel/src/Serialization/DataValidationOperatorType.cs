namespace Infragistics.Documents.Excel.Serialization;

/// <summary>
/// Validation operators as bytes 0 to 7, in the same order and numbers as FormatConditionOperator.
/// </summary>
internal enum DataValidationOperatorType : byte
{
	Between = 0,
	NotBetween = 1,
	Equal = 2,
	NotEqual = 3,
	GreaterThan = 4,
	LessThan = 5,
	GreaterThanOrEqual = 6,
	LessThanOrEqual = 7
}
