namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Enumerates date grouping units in alphabetical order, not by size, so Hour (1) precedes Month
/// (3).
/// </summary>
public enum FixedDateGroupType
{
	Day,
	Hour,
	Minute,
	Month,
	Second,
	Year
}
