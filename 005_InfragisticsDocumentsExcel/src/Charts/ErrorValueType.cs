namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// How the size of error bars is computed.
/// </summary>
public enum ErrorValueType
{
	FixedValue,
	Percentage,
	PercentOfValue = Percentage,
	StandardDeviation,
	StandardError,
	AbsoluteError = FixedValue,
}
