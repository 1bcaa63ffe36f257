/*
 * Implemented by objects whose formulas must be rewritten when cells shift; ShiftFormulas receives
 * the shift, an override and a callback.
 */
using System;

namespace Infragistics.Documents.Excel.ConditionalFormatting;

internal interface ISupportFormulaShifts
{
	void ShiftFormulas(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride);
}
