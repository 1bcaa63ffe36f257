namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Chooses whether a threshold test is inclusive (GreaterEqual, 0) or strict (Greater, 1).
/// </summary>
public enum ThresholdComparison
{
	GreaterEqual,
	Greater
}
