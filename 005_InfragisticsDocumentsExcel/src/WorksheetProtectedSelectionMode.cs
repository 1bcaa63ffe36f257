/*
 * Lists which cells can be selected on a protected worksheet.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetProtectedSelectionMode
	{
		AllCells,
		UnlockedCells,
		NoCells,
	}
}
