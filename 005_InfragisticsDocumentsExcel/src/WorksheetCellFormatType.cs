/*
 * Kinds of format data; a format proxy with no data creates CellFormat.
 */
namespace Infragistics.Documents.Excel
{
	internal enum WorksheetCellFormatType
	{
		CellFormat,
		StyleFormat,
		DifferentialFormat,
	}
}
