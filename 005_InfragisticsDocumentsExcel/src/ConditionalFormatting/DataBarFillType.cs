namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Chooses solid (0) or gradient (1) data bar fills.
/// </summary>
public enum DataBarFillType
{
	SolidColor,
	Gradient
}
