/*
 * Enumerates tick label positions; explicit values mix negatives and 4, so zero names no member.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum TickLabelPosition
{
	High = -4127,
	Low = -4134,
	NextToAxis = 4,
	None = -4142
}
