/*
 * The contract for objects that hold a cell format, exposing the format, its internal proxy and
 * its resolved form.
 */
namespace Infragistics.Documents.Excel
{
	internal interface ICellFormatOwner
	{
		IWorksheetCellFormat CellFormat { get; }
		WorksheetCellFormatProxy CellFormatInternal { get; }

		IWorksheetCellFormat GetResolvedCellFormat();

		bool HasCellFormat { get; }
	}
}
