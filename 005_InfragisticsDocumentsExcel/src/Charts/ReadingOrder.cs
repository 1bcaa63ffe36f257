/*
 * Enumerates reading orders with explicit values -5002 to -5004; zero names no member.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum ReadingOrder
{
	Context = -5002,
	LeftToRight = -5003,
	RightToLeft = -5004
}
