namespace Infragistics.Documents.Excel.ConditionalFormatting;

/// <summary>
/// Chooses whether negative data bars use their own color (0) or the positive one (1).
/// </summary>
public enum DataBarNegativeBarColorType
{
	Color,
	SameAsPositive
}
