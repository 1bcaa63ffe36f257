/*
 * The contract for an operation that can take the place of a cell shift on a worksheet. It reports
 * its position, its kind and which rows or columns it shifts, and it is called before the shift
 * and then to perform it.
 */
namespace Infragistics.Documents.Excel
{
	internal interface ICellShiftOperationOverride
	{
		int Count { get; }
		int Index { get; }
		bool IsRemoveOperation { get; }
		bool IsUndoOperation { get; }
		bool PerformsShift { get; }
		bool ShiftsColumns { get; }
		bool ShiftsRows { get; }
		Worksheet Worksheet { get; }

		void OnBeforeShift(CellShiftOperation shiftOperation);
		bool PerformShift(CellShiftOperation shiftOperation);
	}
}
