namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Distinguishes up bars (0) from down bars (1) in a chart.
/// </summary>
public enum UpDownBarType
{
	Up,
	Down
}
