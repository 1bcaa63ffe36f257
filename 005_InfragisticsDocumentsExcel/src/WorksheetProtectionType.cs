/*
 * Flags that can be combined, one bit each from bit 0 to bit 12, so any set of protection types
 * fits in one value; None is zero and has no bit set.
 */
namespace Infragistics.Documents.Excel
{
	[System.Flags]
	public enum WorksheetProtectionType
	{
		None = 0,
		AutoFilter = 1 << 0,
		DeleteColumns = 1 << 1,
		DeleteRows = 1 << 2,
		FormatCells = 1 << 3,
		FormatColumns = 1 << 4,
		FormatRows = 1 << 5,
		InsertColumns = 1 << 6,
		InsertHyperlinks = 1 << 7,
		InsertRows = 1 << 8,
		Objects = 1 << 9,
		PivotTables = 1 << 10,
		Scenarios = 1 << 11,
		Sort = 1 << 12,
	}
}
