namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Major or minor gridlines.
/// </summary>
public enum GridLineType
{
	Major,
	Minor,
}
