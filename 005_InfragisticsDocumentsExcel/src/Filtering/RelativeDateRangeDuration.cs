namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Enumerates relative date range lengths, Day 0 through Year 4, smallest first.
/// </summary>
public enum RelativeDateRangeDuration
{
	Day,
	Week,
	Month,
	Quarter,
	Year
}
