namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// How empty cells are plotted.
/// </summary>
public enum DisplayBlanksAs
{
	NotPlotted,
	Zero,
	Interpolated,
}
