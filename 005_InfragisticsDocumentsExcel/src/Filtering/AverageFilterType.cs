namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Chooses above (0) or below (1) average filtering.
/// </summary>
public enum AverageFilterType
{
	AboveAverage,
	BelowAverage
}
