using System;

namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Implemented by the chart and the objects it owns, so changes, formulas and shifts reach every part of a chart.
/// </summary>
internal interface IChartObject
{
	WorksheetChart Chart { get; }
	void OnPropertyChanged();
	bool IsReferencingAnythingInRegion(Worksheet ws, WorksheetRegionAddress region);
	void IterateFormulas(Action<Sheet, Formula> callback);
	void OnShiftRegion(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride);
	object UndoShift(object context);
	void VerifyFormulas(Worksheet removedWorksheet);
}
