namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Enumerates trendline fits numbered 0 to 5, Exponential being the zero default.
/// </summary>
public enum TrendlineType
{
	Exponential,
	Linear,
	Logarithmic,
	MovingAverage,
	Polynomial,
	Power
}
