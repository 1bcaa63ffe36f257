namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Chooses a two-color (0) or three-color (1) scale.
/// </summary>
public enum ColorScaleType
{
	TwoColor,
	ThreeColor
}
