namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Chooses bottom (0) or top (1) ranking.
/// </summary>
public enum FormatConditionTopBottom
{
	Bottom,
	Top
}
