namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// The side of the plot area an axis is drawn on.
/// </summary>
public enum AxisPosition
{
	Automatic,
	Left,
	Right,
	Top,
	Bottom,
}
