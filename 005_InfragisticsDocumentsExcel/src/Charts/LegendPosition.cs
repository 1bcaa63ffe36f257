/*
 * Enumerates legend placements; implicit values run 0 to 9, so TopLeft is 7.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum LegendPosition
{
	Bottom,
	Left,
	Right,
	Top,
	TopRight,
	Custom,
	Default,
	TopLeft,
	BottomLeft,
	BottomRight
}
