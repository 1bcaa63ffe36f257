/*
 * Lists the ways a cell's content can sit vertically; Default stands apart at -1, before the
 * values 0 to 4.
 */
namespace Infragistics.Documents.Excel
{
	public enum VerticalCellAlignment
	{
		Default = -1,
		Top = 0,
		Center = 1,
		Bottom = 2,
		Justify = 3,
		Distributed = 4,
	}
}
