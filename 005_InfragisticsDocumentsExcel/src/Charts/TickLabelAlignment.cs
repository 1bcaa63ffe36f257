/*
 * Enumerates tick label alignments with explicit negative values; Center shares -4108 with
 * VerticalTitleAlignment.Center.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum TickLabelAlignment
{
	Left = -4131,
	Center = -4108,
	Right = -4152
}
