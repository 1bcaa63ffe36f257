namespace Infragistics.Documents.Excel.Filtering;

/// <summary>
/// Enumerates top or bottom filters by count (0, 1) or percentage (2, 3).
/// </summary>
public enum TopOrBottomFilterType
{
	TopValues,
	BottomValues,
	TopPercentage,
	BottomPercentage
}
