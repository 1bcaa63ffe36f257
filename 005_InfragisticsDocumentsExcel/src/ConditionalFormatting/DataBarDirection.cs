namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Enumerates data bar directions with the same names and values as ReadingOrder, -5002 to -5004.
/// </summary>
public enum DataBarDirection
{
	Context = -5002,
	LeftToRight = -5003,
	RightToLeft = -5004
}
