/*
 * Bit flags for which format groups apply. Combine them with OR; All sets the six group bits.
 */
namespace Infragistics.Documents.Excel
{
	[System.Flags]
	public enum WorksheetCellFormatOptions
	{
		None = 0,
		ApplyNumberFormatting = 1,
		ApplyAlignmentFormatting = 2,
		ApplyFontFormatting = 4,
		ApplyBorderFormatting = 8,
		ApplyFillFormatting = 16,
		ApplyProtectionFormatting = 32,
		All = ApplyNumberFormatting | ApplyAlignmentFormatting | ApplyFontFormatting | ApplyBorderFormatting | ApplyFillFormatting | ApplyProtectionFormatting,
	}
}
