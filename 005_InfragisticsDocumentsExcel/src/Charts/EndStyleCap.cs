namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Whether error bars end in a cap.
/// </summary>
public enum EndStyleCap
{
	Cap,
	NoCap,
}
