/*
 * Horizontal cell alignment choices; Default (-1) defers to the style.
 */
namespace Infragistics.Documents.Excel
{
	public enum HorizontalCellAlignment
	{
		Default = -1,
		General = 0,
		Left = 1,
		Center = 2,
		Right = 3,
		Fill = 4,
		Justify = 5,
		CenterAcrossSelection = 6,
		Distributed = 7,
	}
}
