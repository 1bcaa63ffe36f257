/*
 * Names each file format a workbook may have, with fixed numbers.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorkbookFormat
	{
		Excel97To2003 = 0,
		Excel97To2003Template = 1,
		Excel2007 = 2,
		Excel2007MacroEnabled = 3,
		Excel2007MacroEnabledTemplate = 4,
		Excel2007Template = 5,
		StrictOpenXml = 6,
	}
}
