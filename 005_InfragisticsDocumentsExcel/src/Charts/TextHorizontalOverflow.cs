/*
 * Chooses between clipping (0) and overflowing (1) text horizontally.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum TextHorizontalOverflow
{
	Clip,
	Overflow
}
