namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Which sides of a data point error bars are drawn on.
/// </summary>
public enum ErrorBarDirection
{
	Both,
	Minus,
	Plus,
}
