/*
 * Lists the patterns a cell fill can use, numbered 0 to 18, plus Default at -1, which lies outside
 * that run and is a separate value from None (0).
 */
namespace Infragistics.Documents.Excel
{
	public enum FillPatternStyle
	{
		Default = -1,
		None = 0,
		Solid = 1,
		Gray50percent = 2,
		Gray75percent = 3,
		Gray25percent = 4,
		HorizontalStripe = 5,
		VerticalStripe = 6,
		ReverseDiagonalStripe = 7,
		DiagonalStripe = 8,
		DiagonalCrosshatch = 9,
		ThickDiagonalCrosshatch = 10,
		ThinHorizontalStripe = 11,
		ThinVerticalStripe = 12,
		ThinReverseDiagonalStripe = 13,
		ThinDiagonalStripe = 14,
		ThinHorizontalCrosshatch = 15,
		ThinDiagonalCrosshatch = 16,
		Gray12percent = 17,
		Gray6percent = 18,
	}
}
