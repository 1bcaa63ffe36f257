/*
 * Kinds of item a color applies to: cell parts, the grid and the tab.
 */
namespace Infragistics.Documents.Excel
{
	internal enum ColorableItem
	{
		CellBorder,
		CellFill,
		CellFont,
		WorksheetGrid,
		WorksheetTab
	}
}
