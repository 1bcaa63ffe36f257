namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Where a data label is placed relative to its data point.
/// </summary>
public enum DataLabelPosition
{
	Default,
	BestFit,
	Center,
	InsideBase,
	InsideEnd,
	OutsideEnd,
	Left,
	Right,
	Above,
	Below,
	Custom,
}
