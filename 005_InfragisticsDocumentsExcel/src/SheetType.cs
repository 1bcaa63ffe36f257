/*
 * Names the two kinds of sheet a workbook holds: worksheet and chartsheet.
 */
namespace Infragistics.Documents.Excel
{
	public enum SheetType
	{
		Worksheet = 0,
		Chartsheet = 1,
	}
}
