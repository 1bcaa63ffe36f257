namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Enumerates data bar axis placements: Automatic 0, Midpoint 1, None 2.
/// </summary>
public enum DataBarAxisPosition
{
	Automatic,
	Midpoint,
	None
}
