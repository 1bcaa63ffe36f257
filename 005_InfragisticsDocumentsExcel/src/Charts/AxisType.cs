namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// The kind of an axis.
/// </summary>
public enum AxisType
{
	Category = 1,
	Value = 2,
	SeriesAxis = 3,
}
