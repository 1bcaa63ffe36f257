/*
 * Flags naming what chart sheet protection covers; values combine bitwise.
 */
namespace Infragistics.Documents.Excel
{
	[System.Flags]
	public enum ChartsheetProtectionType
	{
		None = 0,
		Contents = 1 << 0,
		Objects = 1 << 1,
	}
}
