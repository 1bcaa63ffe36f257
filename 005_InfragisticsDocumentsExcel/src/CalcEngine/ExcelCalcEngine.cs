/*
 * Drives formula recalculation for a workbook. Formulas are registered in a dependency graph and
 * with a map from worksheet tables to the formulas that name them, and value changes dirty
 * references in that graph. Recalculate builds a work item and runs it: dirty data tables first,
 * then repeated passes over dirty references until no circular reference needs another pass, then
 * cleanup of stale dynamic references. Data tables are computed one input value at a time by
 * pointing the input-cell source/target fields at cells, which TryReplaceDataTableInputCell reads
 * while formulas evaluate. The flags for recalculating, cancelling and data-table evaluation are
 * shared by every step and reset in finally blocks. A static helper class forwards date arithmetic
 * and wraps debug and enum calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Infragistics;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.CalcEngine {


internal class ExcelCalcEngine
{
	#region Member Variables

	/// <summary>
	/// Evaluation count per circular reference, compared with the workbook's
	/// MaxRecursionIterations; cleared at the end of each EvaluateAllReferences call, so each call
	/// starts every reference at zero.
	/// </summary>
	private readonly Dictionary<RefBase, ushort> _circularIterationCounts;
	/// <summary>
	/// Circular references to dirty again before the next outer pass of EvaluateAllReferences; an
	/// empty list after a pass ends the loop.
	/// </summary>
	private readonly List<RefBase> _circularReferencesToReDirty;
	/// <summary>
	/// The data table's column input cell; while set, TryReplaceDataTableInputCell hands back
	/// _columnInputCellTarget in its place.
	/// </summary>
	private RefBase _columnInputCellSource;
	/// <summary>
	/// Cell in the first column of the data table row being computed, whose value stands in for the
	/// column input cell; null between rows.
	/// </summary>
	private RefBase _columnInputCellTarget;
	private readonly DependencyGraph _dependencyGraph;
	/// <summary>
	/// Data tables awaiting recalculation; RecalculateImpl swaps in a new set before evaluating
	/// them and refills it with the unfinished tables on cancellation.
	/// </summary>
	private HashSet<WorksheetDataTable> _dirtyTables;
	/// <summary>
	/// Formulas with dynamic references that were evaluated in the current recalculation; each gets
	/// ClearStaleDynamicReferences afterwards, and the set is emptied in the finally step.
	/// </summary>
	private readonly HashSet<SingleTargetFormula> _evaluatedFormulasWithDynamicReferences;
	/// <summary>
	/// Starts as the shared default factory until EnsureFunctionFactoryIsNotShared gives this
	/// engine its own instance.
	/// </summary>
	private UltraCalcFunctionFactory _functionFactory;
	/// <summary>
	/// True while data tables are evaluated; NotifyDataTableModified and NotifyValueChanged then
	/// record no data table changes.
	/// </summary>
	private bool _isEvaluatingDataTables;
	/// <summary>
	/// Guards against reentrant recalculation: a Recalculate that arrives while this is true
	/// returns without starting another.
	/// </summary>
	private bool _isRecalculating;
	/// <summary>
	/// Maps a worksheet table to the target references of formulas that name it; built and trimmed
	/// by UpdateReferencedTableMap and read by NotifyTableDirtied.
	/// </summary>
	private readonly Dictionary<WorksheetTable, List<RefBase>> _referencedTableMap;
	/// <summary>
	/// The data table's row input cell; while set, TryReplaceDataTableInputCell hands back
	/// _rowInputCellTarget in its place.
	/// </summary>
	private RefBase _rowInputCellSource;
	/// <summary>
	/// Cell in the data table's first row at the column being computed, whose value stands in for
	/// the row input cell; null between columns.
	/// </summary>
	private RefBase _rowInputCellTarget;
	private readonly Workbook _workbook;
	/// <summary>
	/// Set by CancelCalculations; the evaluation loops test it to stop early, and RecalculateImpl
	/// clears it when the run ends.
	/// </summary>
	private bool _isCancellingCalculation;
	/// <summary>
	/// Set when a value change cancelled a running calculation; a later Recalculate that allows
	/// async passes true as the forceRecalc argument.
	/// </summary>
	private bool _mutationCancelledLastAsyncCalc;
	/// <summary>
	/// When not null, CancelCalculations and a reentrant synchronous Recalculate call
	/// SwitchToSynchronous on it.
	/// </summary>
	private WorkItemScheduler _asyncScheduler;

	#endregion Member Variables

	#region Constructor

	public ExcelCalcEngine(Workbook workbook)
	{
		this._workbook = workbook;
		this._circularIterationCounts = new Dictionary<RefBase, ushort>();
		this._circularReferencesToReDirty = new List<RefBase>();
		this._dependencyGraph = new DependencyGraph(this);
		this._dirtyTables = new HashSet<WorksheetDataTable>();
		this._evaluatedFormulasWithDynamicReferences = new HashSet<SingleTargetFormula>();
		this._functionFactory = UltraCalcFunctionFactory.Default;
		this._referencedTableMap = new Dictionary<WorksheetTable, List<RefBase>>();
	}

	#endregion Constructor

	#region Methods
	#region Public Methods
	#region AddDynamicDependency

	/// <summary>
	/// Only a RefBase can sit in the graph, so a predecessor that does not resolve to one is
	/// ignored.
	/// </summary>
	public void AddDynamicDependency(IExcelCalcReference predecessor, RefBase successor)
	{
		RefBase reference = ExcelCalcEngine.GetResolvedReference(predecessor) as RefBase;
		if (reference == null)
			return;

		this._dependencyGraph.AddDynamicDependency(reference, successor);
	}

	#endregion //AddDynamicDependency

	#region AddFormula

	/// <summary>
	/// A null formula is ignored; the table map is updated before the graph learns of the formula.
	/// </summary>
	public void AddFormula(SingleTargetFormula formula)
	{
		if (formula == null)
			return;

		this.UpdateReferencedTableMap(formula, formula.TargetReference, true);
		this._dependencyGraph.AddFormula(formula);
	}

	#endregion //AddFormula

	#region CancelCalculations

	/// <summary>
	/// Sets the cancel flag whenever a recalculation is running, but returns true only when a
	/// scheduler exists and was switched to synchronous.
	/// </summary>
	public bool CancelCalculations()
	{
		if (this._isRecalculating)
		{
			this._isCancellingCalculation = true;
			if (this._asyncScheduler != null)
			{
				this._asyncScheduler.SwitchToSynchronous();
				return true;
			}
		}
		return false;
	}

	#endregion //CancelCalculations

	#region DirtyAllFormulas

	public void DirtyAllFormulas()
	{
		this._dependencyGraph.DirtyAllFormulas();
	}

	#endregion //DirtyAllFormulas

	#region DirtyVolatileFormulasDelayed

	/// <summary>
	/// A cancelled running calculation is recorded first; the workbook's OnVolatileFormulasDirtied
	/// is raised only when the graph call returns false.
	/// </summary>
	public void DirtyVolatileFormulasDelayed(bool clearIgnoreNextCalculatedValue = true)
	{
		if (this.CancelCalculations())
			this._mutationCancelledLastAsyncCalc = true;
		if (!this._dependencyGraph.DirtyVolatileFormulasDelayed(clearIgnoreNextCalculatedValue))
			this._workbook.OnVolatileFormulasDirtied();
	}

	#endregion //DirtyVolatileFormulasDelayed

	#region EnsureCalculated

	/// <summary>
	/// Runs synchronously; with a non-null reference, ShouldRecalculate can skip the work when that
	/// reference is clean and its data table is not dirty.
	/// </summary>
	public void EnsureCalculated(RefBase reference, bool shouldCalculateDataTables)
	{
		this.Recalculate(reference, shouldCalculateDataTables, false);
	}

	#endregion //EnsureCalculated

	#region EnsureFunctionFactoryIsNotShared

	/// <summary>
	/// Swaps in a private factory only while the shared default is in use, so a second call keeps
	/// the instance from the first.
	/// </summary>
	public void EnsureFunctionFactoryIsNotShared()
	{
		if (_functionFactory == UltraCalcFunctionFactory.Default)
		{
			this._functionFactory = new UltraCalcFunctionFactory();
		}
	}

	#endregion //EnsureFunctionFactoryIsNotShared

	#region GetInternalContext

	/// <summary>
	/// A null or cell reference is returned as resolved; any other reference yields its Context
	/// instead.
	/// </summary>
	internal static object GetInternalContext(IExcelCalcReference reference)
	{
		reference = GetResolvedReference(reference);

		if (reference == null || reference is CellCalcReferenceBase || reference is TempCellCalcReference)
			return reference;

		return reference.Context;
	}

	#endregion //GetInternalContext

	#region GetResolvedReference

	/// <summary>
	/// A RefBase becomes its ResolvedReference; any other reference, including null, is returned
	/// unchanged.
	/// </summary>
	public static IExcelCalcReference GetResolvedReference(IExcelCalcReference reference)
	{
		RefBase refBase = reference as RefBase;
		if (refBase != null)
			return refBase.ResolvedReference;

		return reference;
	}

	#endregion //GetResolvedReference

	#region IsReferenced

	public bool IsReferenced(RefBase reference)
	{
		return this._dependencyGraph.IsReferenced(reference);
	}

	#endregion //IsReferenced

	#region NotifyDataTableModified

	public void NotifyDataTableModified(WorksheetDataTable dataTable)
	{
		// Changes reported while data tables are being evaluated are not recorded.
		if (this._isEvaluatingDataTables)
			return;

		this._dirtyTables.Add(dataTable);
	}

	#endregion //NotifyDataTableModified

	#region NotifyDataTableRemoved

	public void NotifyDataTableRemoved(WorksheetDataTable dataTable)
	{
		this._dirtyTables.Remove(dataTable);
	}

	#endregion //NotifyDataTableRemoved

	#region NotifyNamedReferenceChange

	/// <summary>
	/// Only Create and Remove change the engine; other action codes are ignored.
	/// </summary>
	public void NotifyNamedReferenceChange(NamedCalcReferenceBase changedReference, ReferenceActionCode action)
	{
		switch (action)
		{
			case ReferenceActionCode.Create:
				this.AddFormula(changedReference.Formula);
				break;
			case ReferenceActionCode.Remove:
				this.RemoveFormula(changedReference.Formula);
				break;
		}
	}

	#endregion //NotifyNamedReferenceChange

	#region NotifyTableDirtied

	public void NotifyTableDirtied(WorksheetTable table)
	{
		List<RefBase> referencesToTable;
		// A table no formula names has no entry, so there is nothing to dirty.
		if (!this._referencedTableMap.TryGetValue(table, out referencesToTable))
			return;

		for (int i = 0; i < referencesToTable.Count; i++)
		{
			this._dependencyGraph.DirtyReference(referencesToTable[i]);
		}
	}

	#endregion //NotifyTableDirtied

	#region NotifyTableRemoved

	public void NotifyTableRemoved(WorksheetTable table)
	{
		this._referencedTableMap.Remove(table);
	}

	#endregion //NotifyTableRemoved

	#region NotifyValueChanged

	/// <summary>
	/// The data table check runs even when the graph is empty; after that an empty graph ends the
	/// call.
	/// </summary>
	public void NotifyValueChanged(CellCalcReference reference)
	{
		if (!this._isEvaluatingDataTables)
		{
			WorksheetDataTable dataTable = reference.Row.GetDataTableFromExternalCellInternal(reference.ColumnIndex);
			if (dataTable != null)
				this.NotifyDataTableModified(dataTable);
		}

		if (this._dependencyGraph.IsEmpty)
			return;

		// Cancels a running calculation and dirties volatile formulas before the changed cell is
		// dirtied.
		this.DirtyVolatileFormulasDelayed();

		// A cell outside the network is added only if some formula refers to it, so DirtyReference
		// can reach its dependents.
		if (!reference.IsInCalcNetwork)
			this._dependencyGraph.AddIfReferenced(reference);

		this._dependencyGraph.DirtyReference(reference);
	}

	#endregion //NotifyValueChanged

	#region OnCachedValueLoaded

	/// <summary>
	/// Passes only the reference to the graph; ignoreIsLoaded is not used here.
	/// </summary>
	public void OnCachedValueLoaded(CellCalcReference calcReference, bool ignoreIsLoaded)
	{
		this._dependencyGraph.OnCachedValueLoaded(calcReference);
	}

	#endregion //OnCachedValueLoaded

	#region Recalculate

	/// <summary>
	/// Re-evaluates any formulas that need to be recalculated and calculates data tables if <paramref name="shouldCalculateDataTables"/> is true.
	/// </summary>
	/// <param name="shouldCalculateDataTables">True to re-evaluate any formulas in data tables, false to leave data tables intact.</param>
	/// <param name="allowAsync">Whether or not allow asynchronous calculation. When false, all calculations run synchronously,
	/// when true, calculations will run asynchronously if no mutations occur in the meantime.</param>
	public void Recalculate(bool shouldCalculateDataTables, bool allowAsync)
	{
		// A null reference makes ShouldRecalculate return true, so a full pass is attempted unless
		// a recalculation is already running.
		this.Recalculate(null, shouldCalculateDataTables, allowAsync);
	}

	#endregion //Recalculate

	#region RemoveDynamicPredecessor

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Infragistics.Documents.Excel.CalcEngine.ExcelCalcEngine.GetResolvedReference(Infragistics.Documents.Excel.CalcEngine.IExcelCalcReference)", Justification = "By design, if reference is not a RefBase it can't be involved in the calc network (since only RefBase can own formulas), so we can safely ignore it.")]
	public void RemoveDynamicPredecessor(IExcelCalcReference predecessor, RefBase successor)
	{
		RefBase reference = ExcelCalcEngine.GetResolvedReference(predecessor) as RefBase;
		if (reference == null)
			return;

		this._dependencyGraph.RemoveDynamicDependency(reference, successor);
	}

	#endregion //RemoveDynamicPredecessor

	#region RemoveFormula

	/// <summary>
	/// Undoes AddFormula in the same order: table map entries first, then the graph.
	/// </summary>
	public void RemoveFormula(SingleTargetFormula formula)
	{
		if (formula == null)
			return;

		this.UpdateReferencedTableMap(formula, formula.TargetReference, false);
		this._dependencyGraph.RemoveFormula(formula);
	}

	#endregion //RemoveFormula

	#region VerifyCalcNetwork

	/// <summary>
	///	Ensures that the calc network calculated value objects are correct.
	/// </summary>
	public void VerifyCalcNetwork()
	{
		this._dependencyGraph.Verify();
	}

	#endregion //VerifyCalcNetwork

	#endregion //Public Methods

	#region Private Methods

	#region AfterFormulaEvaluationCompleted

	/// <summary>
	/// Stores the new value and queues circular references that must be evaluated again. The
	/// iteration count was already raised by EvaluateReference, so the first evaluation sees 1 and
	/// is always queued.
	/// </summary>
	private void AfterFormulaEvaluationCompleted(RefBase reference, ExcelCalcValue evaluatedValue)
	{
		if (reference.IsInCircularity && this._workbook.IterativeCalculationsEnabled)
		{
			ushort circularIterationCount = this.GetCircularIterationCount(reference);
			if (circularIterationCount < this._workbook.MaxRecursionIterations)
			{
				// Normally we need to re-dirty the cell formula to downstream dependencies, but if the new evaluated value
				// is within the acceptable range for a final result we can suppress that step and only re-dirty the
				// downstream dependencies if necessary.
				bool updateDownstreamDependencies = false;
				double oldValue, newValue;
				// Example: with MaxChangeInIteration 0.001, count 3, old 2.0 and new 2.0005, the
				// change 0.0005 is under the limit, so the reference counts as converged and is
				// not queued. A value that does not convert to a double is always queued.
				if (circularIterationCount > 1
					&& reference.Value.ToDouble(out oldValue)
					&& evaluatedValue.ToDouble(out newValue)
					&& Math.Abs(newValue - oldValue) < Math.Abs(this._workbook.MaxChangeInIteration)
					)
				{
					updateDownstreamDependencies = true;
				}

				if (!updateDownstreamDependencies)
					this._circularReferencesToReDirty.Add(reference);
			}
		}

		// Assigned in every case, including for references outside any circularity.
		reference.Value = evaluatedValue;
	}

	#endregion //AfterFormulaEvaluationCompleted

	#region CopyCalculatedValue

	/// <summary>
	/// Takes the source cell's formula result, or its plain value when it has no formula, and
	/// writes it to the target cell. Dirtying the target makes formulas that read the table cell
	/// evaluate again.
	/// </summary>
	private void CopyCalculatedValue(WorksheetRow sourceCellRow,
		short sourceCellColumnIndex,
		WorksheetRow targetCellRow,
		short targetCellColumnIndex)
	{
		var sourceReference = sourceCellRow.GetCellCalcReference(sourceCellColumnIndex);
		var targetReference = targetCellRow.GetCellCalcReference(targetCellColumnIndex);

		ExcelCalcValue value;

		if (sourceReference.Formula != null)
		{
			value = sourceReference.Formula.CalculatedValue;
		}
		else
		{
			value = new ExcelCalcValue(sourceCellRow.GetCellValue((int)sourceCellColumnIndex));

		}

		targetReference.Value = value;
		this._dependencyGraph.DirtyReference(targetReference);
	}

	#endregion //CopyCalculatedValue

	#region EvaluateAllReferences

	/// <summary>
	/// Each outer pass asks the graph for a fresh evaluation of the dirty references and evaluates
	/// them in turn. Afterwards the queued circular references are dirtied and another pass runs;
	/// an empty queue ends the loop. Both loops stop when cancellation is requested. The circular
	/// counts are cleared at the end, so data tables, which call this once per input value, start
	/// every value at zero.
	/// </summary>
	private WorkItem EvaluateAllReferences()
	{
		this._circularReferencesToReDirty.Clear();
		bool shouldContinueOuterLoop = true;

		return Async.While
		(
			() =>
				shouldContinueOuterLoop && this._isCancellingCalculation == false,
			() =>
				Async.Using(this._dependencyGraph.InitializeEvaluation(), currentEvaluation =>
					Async.While
					(
						() => currentEvaluation.MoveNext() && this._isCancellingCalculation == false,
						() =>
						{
							this.EvaluateReference(currentEvaluation.Current);
							return null;
						}
					)
				)
				.Then(() =>
				{
					// No circular reference needs another iteration, so the outer loop ends.
					if (this._circularReferencesToReDirty.Count == 0)
					{
						shouldContinueOuterLoop = false;
					}
					else
					{
						foreach (RefBase circularRef in this._circularReferencesToReDirty)
							this._dependencyGraph.DirtyReference(circularRef);

						this._circularReferencesToReDirty.Clear();
					}
					return null;
				})
		)
		.Then(() => { this._circularIterationCounts.Clear(); });
	}

	#endregion //EvaluateAllReferences

	#region EvaluateFormulasForColumnInputDataTable

	/// <summary>
	/// For each interior row, the column input cell is replaced by that row's first-column cell,
	/// and then the formulas in the table's first row are copied down into the row. Example:
	/// CellsInTable A1:C4 with interior B2:C4; for row 3 the input comes from A3, and B1 and C1 are
	/// copied to B3 and C3.
	/// </summary>
	private WorkItem EvaluateFormulasForColumnInputDataTable(WorksheetDataTable dataTable)
	{
		WorksheetRowCollection rows = dataTable.Worksheet.Rows;
		WorksheetRegion interiorCells = dataTable.InteriorCells;
		WorksheetRegion cellsInTable = dataTable.CellsInTable;
		WorksheetRow exteriorDataTableRow = rows[cellsInTable.FirstRow];
		short exteriorDataTableColumnIndex = cellsInTable.FirstColumnInternal;

		this._columnInputCellSource = dataTable.GetColumnInputCellReference();

		return Async.For
		(
			interiorCells.FirstRow,
			interiorCells.LastRow + 1,
			1,
			rowIndex =>
			{
				WorksheetRow currentRow = rows[rowIndex];

				// Dirtying the source cell makes every formula that reads it evaluate again with
				// the substituted value.
				this._dependencyGraph.DirtyVolatileFormulas();
				this._dependencyGraph.DirtyReference(this._columnInputCellSource);
				this._columnInputCellTarget = currentRow.GetCellCalcReference(exteriorDataTableColumnIndex);

				return this.EvaluateAllReferences().Then(() =>
				{
					for (var i = interiorCells.FirstColumnInternal; i <= interiorCells.LastColumnInternal; i++)
						this.CopyCalculatedValue(exteriorDataTableRow, i, currentRow, i);

					this._columnInputCellTarget = null;
				});
			}
		)
		.Then(() =>
		{
			// The target is already null here, so the final dirtying brings the dependents back to
			// the real input cell's value.
			this._dependencyGraph.DirtyVolatileFormulas();
			this._dependencyGraph.DirtyReference(this._columnInputCellSource);
			this._columnInputCellSource = null;
		});
	}

	#endregion //EvaluateFormulasForColumnInputDataTable

	#region EvaluateFormulasForDataTable
	/// <summary>
	/// Returns null without work when the table has no worksheet or range. The Try cleanup nulls
	/// all four input-cell fields, even when evaluation is cancelled or fails.
	/// </summary>
	private WorkItem EvaluateFormulasForDataTable(WorksheetDataTable dataTable)
	{
		if (dataTable.Worksheet == null || dataTable.CellsInTable == null)
			return null;

		return Async.Try
		(
			() =>
			{
				// A column input alone, both inputs, or a row input alone select the three cases;
				// a table with neither input does nothing.
				if (dataTable.HasColumnInputCell)
				{
					if (!dataTable.HasRowInputCell)
					{
						return this.EvaluateFormulasForColumnInputDataTable(dataTable);
					}
					else
					{
						return this.EvaluateFormulasForTwoInputDataTable(dataTable);
					}
				}
				else if (dataTable.HasRowInputCell)
				{
					return this.EvaluateFormulasForRowInputDataTable(dataTable);
				}

				return null;
			},
			() =>
			{
				this._columnInputCellSource = null;
				this._columnInputCellTarget = null;
				this._rowInputCellSource = null;
				this._rowInputCellTarget = null;
			}
		);
	}
	#endregion //EvaluateFormulasForDataTable

	#region EvaluateFormulasForRowInputDataTable

	/// <summary>
	/// Mirror of the column-input case. For each interior column, the row input cell is replaced by
	/// the first-row cell of that column, and then the formula in the table's first column is
	/// copied across each interior row. Example: A1:D3 with interior B2:D3; for column C the input
	/// comes from C1, and A2 and A3 are copied to C2 and C3.
	/// </summary>
	private WorkItem EvaluateFormulasForRowInputDataTable(WorksheetDataTable dataTable)
	{
		WorksheetRowCollection rows = dataTable.Worksheet.Rows;
		WorksheetRegion interiorCells = dataTable.InteriorCells;
		WorksheetRegion cellsInTable = dataTable.CellsInTable;
		short exteriorDataTableColumnIndex = cellsInTable.FirstColumnInternal;
		WorksheetRow exteriorDataTableRow = rows[cellsInTable.FirstRow];

		this._rowInputCellSource = dataTable.GetRowInputCellReference();

		return Async.For
		(
			(int)interiorCells.FirstColumnInternal,
			interiorCells.LastColumnInternal + 1,
			1,
			colIndex =>
			{
				short columnIndex = (short)colIndex;
				this._rowInputCellTarget = exteriorDataTableRow.GetCellCalcReference(columnIndex);

				this._dependencyGraph.DirtyVolatileFormulas();
				this._dependencyGraph.DirtyReference(this._rowInputCellSource);

				return this.EvaluateAllReferences().Then(() =>
				{
					for (int i = interiorCells.FirstRow; i <= interiorCells.LastRow; i++)
					{
						var row = rows[i];
						this.CopyCalculatedValue(row, exteriorDataTableColumnIndex, row, columnIndex);
					}

					this._rowInputCellTarget = null;
				});
			}
		)
		.Then(() =>
		{
			this._dependencyGraph.DirtyVolatileFormulas();
			this._dependencyGraph.DirtyReference(this._rowInputCellSource);
			this._rowInputCellSource = null;
		});
	}

	#endregion //EvaluateFormulasForRowInputDataTable

	#region EvaluateFormulasForTwoInputDataTable

	/// <summary>
	/// For every interior cell, both inputs are replaced: the column input by the first-column cell
	/// of its row, the row input by the first-row cell of its column. The single formula in the
	/// table's top-left cell is then copied into it. Example: A1:C3; for C2 the inputs come from A2
	/// and C1, and the result of A1 goes to C2.
	/// </summary>
	private WorkItem EvaluateFormulasForTwoInputDataTable(WorksheetDataTable dataTable)
	{
		WorksheetRowCollection rows = dataTable.Worksheet.Rows;
		WorksheetRegion interiorCells = dataTable.InteriorCells;
		WorksheetRegion cellsInTable = dataTable.CellsInTable;
		WorksheetRow exteriorDataTableRow = rows[cellsInTable.FirstRow];
		short exteriorDataTableColumnIndex = cellsInTable.FirstColumnInternal;

		this._columnInputCellSource = dataTable.GetColumnInputCellReference();
		this._rowInputCellSource = dataTable.GetRowInputCellReference();

		return Async.For
		(
			interiorCells.FirstRow,
			interiorCells.LastRow + 1,
			1,
			rowIndex =>
			{
				WorksheetRow row = rows[rowIndex];
				this._columnInputCellTarget = row.GetCellCalcReference(exteriorDataTableColumnIndex);

				return Async.For
				(
					interiorCells.FirstColumnInternal,
					interiorCells.LastColumnInternal + 1,
					1,
					colIndex =>
					{
						short columnIndex = (short)colIndex;
						this._rowInputCellTarget = exteriorDataTableRow.GetCellCalcReference(columnIndex);

						this._dependencyGraph.DirtyVolatileFormulas();
						this._dependencyGraph.DirtyReference(this._columnInputCellSource);
						this._dependencyGraph.DirtyReference(this._rowInputCellSource);

						return this.EvaluateAllReferences().Then(() =>
						{
							// A cancelled evaluation may have stopped partway, so its result is
							// not copied.
							if (!this._isCancellingCalculation)
								this.CopyCalculatedValue(exteriorDataTableRow, exteriorDataTableColumnIndex, row, columnIndex);

							this._rowInputCellTarget = null;
						});
					}
				)
				.Then(() =>
				{
					this._columnInputCellTarget = null;
				});
			}
		)
		.Then(() =>
		{
			// Both targets are null again, so dirtying both sources brings dependents back to the
			// real input cells.
			this._dependencyGraph.DirtyVolatileFormulas();
			this._dependencyGraph.DirtyReference(this._columnInputCellSource);
			this._dependencyGraph.DirtyReference(this._rowInputCellSource);
			this._columnInputCellSource = null;
			this._rowInputCellSource = null;
		});
	}

	#endregion //EvaluateFormulasForTwoInputDataTable

	#region EvaluateReference

	private void EvaluateReference(RefBase reference)
	{
		// Marked clean before any early return, so the evaluation loop does not hand back the same
		// reference.
		reference.IsDirty = false;

		// A name's formula is calculated again when the name is next read, so here its old value is dropped.
		if (reference is NamedCalcReferenceBase)
		{
			if (reference.Formula != null)
				reference.Formula.CalculatedValue = null;
			return;
		}

		SingleTargetFormula formula = reference.Formula;
		if (formula == null)
			return;

		// Recorded so that its unused dynamic references can be cleared once the recalculation
		// completes.
		if (formula.GetDynamicReferenceCount() != 0)
			this._evaluatedFormulasWithDynamicReferences.Add(formula);

		ExcelCalcValue evaluatedValue;
		if (reference.IsInCircularity && this._workbook.IterativeCalculationsEnabled == false)
		{
			// Store name references in the circularity chain is a special case, because the error they based their calculation off of is out of our control.
			// Since the information is not helpful or accurate to the current formula, we should not break the name reference.
			if (ExcelCalcEngine.GetResolvedReference(reference) is NamedCalcReferenceBase)
			{
				evaluatedValue = null;
			}
			else
			{
				evaluatedValue = new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Circularity));
			}
		}
		// A circular reference already evaluated MaxRecursionIterations times (the first time
		// perhaps when its formula was applied) keeps its value.
		else if (reference.IsInCircularity && this.GetCircularIterationCount(reference) >= this._workbook.MaxRecursionIterations)
			return;
		else
		{
			evaluatedValue = formula.Evaluate(this._workbook);
		}

		// Counted before AfterFormulaEvaluationCompleted so that it sees the count including this
		// evaluation.
		if (reference.IsInCircularity)
			this.IncrementCircularIterationCount(reference);

		this.AfterFormulaEvaluationCompleted(reference, evaluatedValue);
	}

	#endregion //EvaluateReference

	#region GetCircularIterationCount

	/// <summary>
	/// A reference with no entry reads as 0 (the ushort default).
	/// </summary>
	private ushort GetCircularIterationCount(RefBase reference)
	{
		ushort count;
		this._circularIterationCounts.TryGetValue(reference, out count);
		return count;
	}

	#endregion //GetCircularIterationCount

	#region IncrementCircularIterationCount

	/// <summary>
	/// Adds an entry starting at 1 when none exists.
	/// </summary>
	internal void IncrementCircularIterationCount(RefBase reference)
	{
		ushort count;
		this._circularIterationCounts.TryGetValue(reference, out count);
		this._circularIterationCounts[reference] = ++count;
	}

	#endregion //IncrementCircularIterationCount

	#region Recalculate

	/// <summary>
	/// A reentrant call only switches a running calculation to synchronous when the caller
	/// disallows async, then returns. Otherwise the work item is built and run at once.
	/// </summary>
	private void Recalculate(RefBase ensureCalculatedReference, bool shouldCalculateDataTables, bool allowAsync)
	{
		if (this._isRecalculating)
		{
			if (!allowAsync && this._asyncScheduler != null)
				this._asyncScheduler.SwitchToSynchronous();

			return;
		}

		// Only when async is allowed and a value change cancelled the last async run; the value
		// goes in as forceRecalc, which skips the ShouldRecalculate checks.
		var forceSynchronous = allowAsync && this._mutationCancelledLastAsyncCalc;

		var recalculation = this.RecalculateImpl(ensureCalculatedReference, shouldCalculateDataTables, forceSynchronous);

		recalculation.ExecuteSynchronously();
	}

	/// <summary>
	/// Returns null when a recalculation is already running or there is nothing to do. The flag is
	/// set before the Try so that reentrant calls return early, and the finally step resets it
	/// along with the cancel flag and the set of dynamic-reference formulas.
	/// </summary>
	private WorkItem RecalculateImpl(RefBase ensureCalculatedReference, bool shouldCalculateDataTables, bool forceRecalc)
	{
		if (this._isRecalculating)
			return null;

		// The early check is skipped when the graph needs verifying; it is made again after
		// Verify.
		if (!forceRecalc && !this._dependencyGraph.IsVerifyNeeded)
		{
			if (!this.ShouldRecalculate(ensureCalculatedReference, shouldCalculateDataTables))
				return null;
		}

		// This isRecalculating flag is used to check for multiple reentrant property evaluations (which
		// should only lead to a single evaluation that occurs at the end). The evaluations are initiated by
		// external cells checking the IsLoaded property during our recalculations.
		this._isRecalculating = true;
		return Async.Try
		(
			() =>
			{
				this._dependencyGraph.Verify();

				if (!forceRecalc && !this.ShouldRecalculate(ensureCalculatedReference, shouldCalculateDataTables))
					return null;

				// If we don't recalc the data tables, we still need to recalc the dependency network.
				return Async.If
				(
					shouldCalculateDataTables && this._dirtyTables != null && this._dirtyTables.Count > 0,
					() =>
					{
						// The dirty tables are tracked again if the operation is cancelled.
						this._isEvaluatingDataTables = true;

						// The working set is detached; the new set receives only the tables put
						// back on cancellation.
						var dataTables = this._dirtyTables;
						this._dirtyTables = new HashSet<WorksheetDataTable>();

						var dataTablesEnumerator = dataTables.GetEnumerator();

						return Async.While
							(
								() =>
								{
									// On cancellation, the table in progress and every table not
									// yet enumerated are returned to the dirty set.
									if (this._isCancellingCalculation)
									{
										do
										{
											this._dirtyTables.Add(dataTablesEnumerator.Current);
										} while (dataTablesEnumerator.MoveNext());

										return false;
									}

									return dataTablesEnumerator.MoveNext();
								},
								() =>
									this.EvaluateFormulasForDataTable(dataTablesEnumerator.Current)
							)
							.Then(() =>
							{
								this._isEvaluatingDataTables = false;
							});
					},
					null)
					.Then(() =>
						this.EvaluateAllReferences()
					)
					.Then(() =>
					{
						// Runs after all evaluation, so dynamic references gathered across the
						// data table passes are still present while formulas evaluate.
						foreach (var formula in this._evaluatedFormulasWithDynamicReferences)
							formula.ClearStaleDynamicReferences(this);
					});
			},
			() =>
			{
				this._evaluatedFormulasWithDynamicReferences.Clear();
				this._isCancellingCalculation = false;
				this._isRecalculating = false;
			}
		);
	}

	#endregion //Recalculate

	#region ShouldRecalculate

	/// <summary>
	/// A null reference asks for a full recalculation. A dirty reference needs one. A clean
	/// reference needs one only when data tables are requested and the data table of its own cell
	/// is dirty.
	/// </summary>
	private bool ShouldRecalculate(RefBase ensureCalculatedReference, bool shouldCalculateDataTables)
	{
		if (ensureCalculatedReference == null)
			return true;

		if (ensureCalculatedReference.IsDirty)
			return true;

		if (!shouldCalculateDataTables)
			return false;

		if (this._dirtyTables == null || this._dirtyTables.Count == 0)
			return false;

		WorksheetDataTable associatedDataTable = ensureCalculatedReference.Row.GetCellAssociatedDataTableInternal(ensureCalculatedReference.ColumnIndex);
		if (associatedDataTable == null)
			return false;

		// Since the data table may have become dirty before EnsureCalculated was called
		// (calling a reference in a set callback can precede the set action if the set callback changes
		// an input cell in a data table and that change dirties a data table), we will check whether
		// the data table of the cell is dirty and recalculating it if necessary.
		return this._dirtyTables.Contains(associatedDataTable);
	}

	#endregion //ShouldRecalculate

	#region TryReplaceDataTableInputCell

	public RefBase TryReplaceDataTableInputCell(RefBase reference)
	{
		RefBase newReference;

		if (this._columnInputCellSource == reference)
		{
			newReference = this._columnInputCellTarget;
		}
		else if (this._rowInputCellSource == reference)
		{
			newReference = this._rowInputCellTarget;
		}
		else
		{
			return reference;
		}

		if (reference.CalculationContext.WillUseValueInCalculations)
		{
			IExcelCalcReference owner = CalculationContext.GetFormulaOwner(ref reference.CalculationContext);
			if (owner != null)
				owner.Formula.AddDynamicReference(newReference);
		}

		return newReference;
	}

	#endregion //TryReplaceDataTableInputCell

	#region UpdateReferencedTableMap

	/// <summary>
	/// Scans the formula's postfix tokens for name tokens that name a table and for structured
	/// table references. Each table is handled once per formula. Adding appends the target
	/// reference to the table's list; removing takes out one occurrence, and an unmapped table
	/// creates no entry.
	/// </summary>
	private void UpdateReferencedTableMap(IExcelCalcFormula formula, RefBase baseReference, bool isAdding)
	{
		SingleTargetFormula singleTargetFormula = formula as SingleTargetFormula;
		if (singleTargetFormula == null)
			return;

		HashSet<WorksheetTable> uniqueTables = null;

		foreach (FormulaToken token in singleTargetFormula.PostfixTokenList)
		{
			ReferenceToken referenceToken = token as ReferenceToken;
			if (referenceToken == null)
				continue;

			WorksheetTable table = null;
			NameToken nameToken = referenceToken as NameToken;

			if (nameToken != null)
			{
				table = nameToken.NamedReference as WorksheetTable;
			}
			else
			{
				StructuredTableReference tableReference = referenceToken as StructuredTableReference;
				if (tableReference != null)
					table = tableReference.TableReference as WorksheetTable;
			}

			if (table == null)
				continue;

			if (uniqueTables == null)
				uniqueTables = new HashSet<WorksheetTable>();

			// A table named twice in one formula is skipped after its first occurrence, so that
			// formula adds its reference only once.
			if (!uniqueTables.Add(table))
				continue;

			List<RefBase> referencesToTable;
			if (!this._referencedTableMap.TryGetValue(table, out referencesToTable))
			{
				if (!isAdding)
					continue;

				referencesToTable = new List<RefBase>();
				this._referencedTableMap[table] = referencesToTable;
			}

			if (isAdding)
			{
				referencesToTable.Add(baseReference);
			}
			else
			{
				referencesToTable.Remove(baseReference);
			}
		}
	}

	#endregion //UpdateReferencedTableMap
	#endregion //Private Methods
	#endregion //Methods

	#region Properties

	#region FunctionFactory

	/// <summary>
	/// The factory used for function lookup: the shared default until
	/// EnsureFunctionFactoryIsNotShared replaces it.
	/// </summary>
	public UltraCalcFunctionFactory FunctionFactory
	{
		get { return this._functionFactory; }
	}

	#endregion //FunctionFactory

	#region IsEvaluatingDataTables

	/// <summary>
	/// True only while RecalculateImpl is walking the dirty data tables.
	/// </summary>
	public bool IsEvaluatingDataTables
	{
		get { return this._isEvaluatingDataTables; }
	}

	#endregion //IsEvaluatingDataTables

	#region IsRecalculating

	public bool IsRecalculating
	{
		get { return this._isRecalculating; }
	}

	#endregion //IsRecalculating

	#endregion //Properties
}



/// <summary>
/// Thin forwarding helpers. The string overloads first turn the interval text into a DateInterval
/// through SilverlightFixes.DateIntervalFromString.
/// </summary>
internal static class CalcManagerUtilities
{
	#region DateAndTimeDateAdd

	internal static System.DateTime DateAndTimeDateAdd(string interval, double number, System.DateTime dateValue)
	{
		return SilverlightFixes.DateAndTimeDateAdd(SilverlightFixes.DateIntervalFromString(interval), number, dateValue);
	}

	internal static System.DateTime DateAndTimeDateAdd(DateInterval interval, double number, System.DateTime dateValue)
	{
		return SilverlightFixes.DateAndTimeDateAdd(interval, number, dateValue);
	}

	#endregion // DateAndTimeDateAdd

	#region DateAndTimeDateDiff

	internal static long DateAndTimeDateDiff(string interval, System.DateTime date1, System.DateTime date2, FirstDayOfWeek firstDayOfWeek, FirstWeekOfYear firstWeekOfYear)
	{
		return SilverlightFixes.DateAndTimeDateDiff(SilverlightFixes.DateIntervalFromString(interval), date1, date2, firstDayOfWeek, firstWeekOfYear);
	}

	internal static long DateAndTimeDateDiff(DateInterval interval, System.DateTime date1, System.DateTime date2, FirstDayOfWeek firstDayOfWeek, FirstWeekOfYear firstWeekOfYear)
	{
		return SilverlightFixes.DateAndTimeDateDiff(interval, date1, date2, firstDayOfWeek, firstWeekOfYear);
	}

	#endregion // DateAndTimeDateDiff

	#region DebugFail
	/// <summary>
	/// Calls to this method are dropped from builds without DEBUG, and its body is empty in every
	/// build.
	/// </summary>
	[Conditional("DEBUG")]
	internal static void DebugFail(string message)
	{
	}

	#endregion //DebugFail

	#region DebugWriteLineIf

	[Conditional("DEBUG")]
	internal static void DebugWriteLineIf(bool condition, string message)
	{
	}

	#endregion //DebugWriteLineIf

	#region Enum Compatibility Methods

	#region EnumGetValues

	/// <summary>
	/// Returns the values of enumType straight from Enum.GetValues.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments for public methods", MessageId = "0")]
	internal static Array EnumGetValues(Type enumType)
	{
		return Enum.GetValues(enumType);
	}

	#endregion //EnumGetValues


	#endregion // Enum Compatibility Methods
}

} // Infragistics.Documents.Excel.CalcEngine
