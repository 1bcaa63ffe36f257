/*
 * Four pane positions, numbered 0 to 3 from BottomRight to TopLeft.
 */
namespace Infragistics.Documents.Excel
{
	public enum PaneLocation
	{
		BottomRight = 0,
		TopRight = 1,
		BottomLeft = 2,
		TopLeft = 3,
	}
}
