/*
 * Comparison operators as ushort; Zero is 0, and Between 1 through LessEqual 8 each sit one above
 * FormatConditionOperator.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum CfOperator : ushort
{
	Zero = 0x0000,
	Between = 0x0001,
	NotBetween = 0x0002,
	Equal = 0x0003,
	NotEqual = 0x0004,
	GreaterThan = 0x0005,
	LessThan = 0x0006,
	GreaterEqual = 0x0007,
	LessEqual = 0x0008
}
