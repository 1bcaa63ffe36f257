/*
 * A formatted string that can be attached to a workbook.
 */
namespace Infragistics.Documents.Excel
{
	internal interface IFormattedString
	{
		void SetWorkbook(Workbook workbook);
	}
}
