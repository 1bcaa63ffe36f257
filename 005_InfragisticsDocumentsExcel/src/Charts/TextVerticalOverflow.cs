/*
 * Chooses vertical text overflow handling: Clip 0, Overflow 1, Ellipsis 2.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum TextVerticalOverflow
{
	Clip,
	Overflow,
	Ellipsis
}
