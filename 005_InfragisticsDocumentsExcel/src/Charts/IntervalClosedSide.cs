namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Which side of a histogram bin interval is closed.
/// </summary>
public enum IntervalClosedSide
{
	Left,
	Right,
}
