/*
 * Resolves formula references to a worksheet of another workbook, using cell values cached in the
 * file rather than a live worksheet. Cached values are kept per row in a sorted list, and row
 * objects are created on first request by GetRowValues. Cell references go through those row
 * objects, while region and multi-sheet references are built as wrappers around this object. An
 * invalid address, or a multi-sheet partner that is not external, resolves to the reference error
 * instead.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A worksheet of another workbook. Its cells have the values cached in the file, by row.
	/// </summary>
	internal class WorksheetReferenceExternal : WorksheetReferenceSingle
	{
		private readonly int _worksheetIndex;
		/// <summary>
		/// Keyed by row index, so CachedRowValues yields rows in ascending row order; at most one
		/// row object exists per index.
		/// </summary>
		private readonly SortedList<int, WorksheetReferenceExternalRowValues> _rows = new SortedList<int, WorksheetReferenceExternalRowValues>();

		public WorksheetReferenceExternal(WorkbookReferenceBase workbook, int worksheetIndex)
			: base(workbook)
		{
			this._worksheetIndex = worksheetIndex;
		}

		/// <summary>The rows that have cached values, in order.</summary>
		public IEnumerable<WorksheetReferenceExternalRowValues> CachedRowValues
		{
			get { return this._rows.Values; }
		}

		public override int FirstWorksheetIndex
		{
			get { return this._worksheetIndex; }
		}

		/// <summary>The cached value of a cell, or null.</summary>
		public object GetCachedValue(int rowIndex, short columnIndex)
		{
			WorksheetReferenceExternalRowValues row;
			// Unlike GetRowValues, this never adds a row: a row with no entry gives null without
			// creating anything.
			return this._rows.TryGetValue(rowIndex, out row) ? row.GetCachedValue(columnIndex) : null;
		}

		public override IExcelCalcReference GetCalcReference(WorksheetCellAddress cellAddress)
		{
			if (!cellAddress.IsValid)
				return ExcelReferenceError.Instance;

			// Goes through GetRowValues, so asking for a reference into a row with no cached
			// values adds an empty row entry that later shows up in CachedRowValues.
			return this.GetRowValues(cellAddress.RowIndex).GetCalcReference(cellAddress.ColumnIndex);
		}

		public override IExcelCalcReference GetCalcReference(WorksheetRegionAddress regionAddress)
		{
			if (!regionAddress.IsValid)
				return ExcelReferenceError.Instance;

			return new ExternalRegionCalcReference(this, regionAddress);
		}

		public override IExcelCalcReference GetMultiSheetCalcReference(WorksheetReference lastSheetReference, WorksheetCellAddress cellAddress)
		{
			// Both ends of the span must be external sheets; pairing with a local last sheet gives
			// the reference error.
			WorksheetReferenceExternal last = lastSheetReference as WorksheetReferenceExternal;
			if (last == null || !cellAddress.IsValid)
				return ExcelReferenceError.Instance;

			return new MultiSheetExternalCellCalcReference(this, last, cellAddress);
		}

		public override IExcelCalcReference GetMultiSheetCalcReference(WorksheetReference lastSheetReference, WorksheetRegionAddress regionAddress)
		{
			WorksheetReferenceExternal last = lastSheetReference as WorksheetReferenceExternal;
			if (last == null || !regionAddress.IsValid)
				return ExcelReferenceError.Instance;

			return new MultiSheetExternalRegionCalcReference(this, last, regionAddress);
		}

		public override NamedReferenceBase GetNamedReference(string name)
		{
			// The lookup is scoped to this worksheet reference itself, and the name resolution is
			// left to the workbook reference.
			return this.WorkbookReference.GetNamedReference(name, this, true);
		}

		/// <summary>The cached values of a row; created when first asked for.</summary>
		public WorksheetReferenceExternalRowValues GetRowValues(int rowIndex)
		{
			WorksheetReferenceExternalRowValues row;
			if (!this._rows.TryGetValue(rowIndex, out row))
			{
				row = new WorksheetReferenceExternalRowValues(this, rowIndex);
				this._rows.Add(rowIndex, row);
			}

			return row;
		}

		public override bool IsExternal
		{
			get { return true; }
		}

		public override string Name
		{
			// The name is not stored here; it is read from the workbook reference by index each
			// time.
			get { return this.WorkbookReference.GetWorksheetName(this._worksheetIndex); }
		}
	}
}
