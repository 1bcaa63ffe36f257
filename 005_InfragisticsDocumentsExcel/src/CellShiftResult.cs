/*
 * The outcome of a cell shift: zero is success, and each other value names what blocked it.
 */
namespace Infragistics.Documents.Excel
{
	internal enum CellShiftResult
	{
		Success = 0,
		ErrorLossOfData = 0x1,
		ErrorLossOfObject = 0x2,
		ErrorSplitTable = 0x3,
		ErrorSplitFilterArea = 0x4,
		ErrorSplitMergedRegion = 0x5,
		ErrorSplitBlockingValue = 0x6,
	}
}
