namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Chooses the previous (0), current (1) or next (2) period.
/// </summary>
public enum RelativeDateRangeOffset
{
	Previous,
	Current,
	Next
}
