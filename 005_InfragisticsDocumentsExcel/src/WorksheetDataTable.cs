using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A data table (what-if analysis): the formulas of its first row or column are calculated
	/// again for each value of its first column or row, put into an input cell. The results fill
	/// the interior cells.
	/// </summary>
	public class WorksheetDataTable : IRegionBlockingValue
	{
		#region Member Variables

		private readonly Worksheet _worksheet;
		private WorksheetRegion _cellsInTable;
		private WorksheetCell _columnInputCell;
		private WorksheetCell _rowInputCell;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetDataTable(Worksheet worksheet, WorksheetRegion cellsInTable, WorksheetCell columnInputCell, WorksheetCell rowInputCell)
		{
			this._worksheet = worksheet;
			this._cellsInTable = cellsInTable;
			this._columnInputCell = columnInputCell;
			this._rowInputCell = rowInputCell;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Puts a formula into each interior cell, so the cells show the table's results.
		/// </summary>
		internal void FillInteriorCells()
		{
			WorksheetRegion interior = this.InteriorCells;

			for (int rowIndex = interior.FirstRow; rowIndex <= interior.LastRow; rowIndex++)
			{
				WorksheetRow row = this._worksheet.Rows[rowIndex];

				for (int columnIndex = interior.FirstColumn; columnIndex <= interior.LastColumn; columnIndex++)
					row.SetCellValueRaw((short)columnIndex, new DataTableInteriorFormula(this), true);
			}
		}

		/// <summary>
		/// The text shown for an interior cell: =TABLE(row input cell, column input cell).
		/// </summary>
		internal string GetDisplayFormula()
		{
			string rowInput = this._rowInputCell == null ? string.Empty : this._rowInputCell.ToString(CellReferenceMode.A1);
			string columnInput = this._columnInputCell == null ? string.Empty : this._columnInputCell.ToString(CellReferenceMode.A1);
			return "=TABLE(" + rowInput + "," + columnInput + ")";
		}

		/// <summary>The calculation reference of the column input cell, or null.</summary>
		internal RefBase GetColumnInputCellReference()
		{
			return this._columnInputCell == null ? null : this._columnInputCell.Row.GetCellCalcReference((short)this._columnInputCell.ColumnIndex);
		}

		/// <summary>The calculation reference of the row input cell, or null.</summary>
		internal RefBase GetRowInputCellReference()
		{
			return this._rowInputCell == null ? null : this._rowInputCell.Row.GetCellCalcReference((short)this._rowInputCell.ColumnIndex);
		}

		#endregion // Methods

		#region IRegionBlockingValue

		WorksheetRegion IRegionBlockingValue.BlockedRegion
		{
			get { return this.InteriorCells; }
		}

		void IRegionBlockingValue.RemoveFromRegion()
		{
			this._worksheet.DataTables.Remove(this);
		}

		void IRegionBlockingValue.ThrowBlockingException()
		{
			throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_DataTableBlocking"));
		}

		void IRegionBlockingValue.ThrowExceptionWhenMergedCellsInRegion()
		{
			throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_DataTableMergedCells"));
		}

		void IRegionBlockingValue.ThrowExceptionWhenTableInRegion()
		{
			throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_DataTableInTable"));
		}

		#endregion // IRegionBlockingValue

		#region Properties

		/// <summary>The cells of the table: the input values, the formulas and the results.</summary>
		public WorksheetRegion CellsInTable
		{
			get { return this._cellsInTable; }
		}

		/// <summary>The cell the values of the first column are put into, or null.</summary>
		public WorksheetCell ColumnInputCell
		{
			get { return this._columnInputCell; }
		}

		/// <summary>Whether the table has a column input cell.</summary>
		internal bool HasColumnInputCell
		{
			get { return this._columnInputCell != null; }
		}

		/// <summary>Whether the table has a row input cell.</summary>
		internal bool HasRowInputCell
		{
			get { return this._rowInputCell != null; }
		}

		/// <summary>The result cells: the table without its first row and first column.</summary>
		public WorksheetRegion InteriorCells
		{
			get
			{
				WorksheetRegion cells = this._cellsInTable;
				return this._worksheet.GetCachedRegion(cells.FirstRow + 1, cells.FirstColumn + 1, cells.LastRow, cells.LastColumn);
			}
		}

		/// <summary>The cell the values of the first row are put into, or null.</summary>
		public WorksheetCell RowInputCell
		{
			get { return this._rowInputCell; }
		}

		/// <summary>The worksheet of the table.</summary>
		public Worksheet Worksheet
		{
			get { return this._worksheet; }
		}

		#endregion // Properties
	}

	/// <summary>
	/// The data tables of a worksheet.
	/// </summary>
	public class WorksheetDataTableCollection : IEnumerable<WorksheetDataTable>
	{
		private readonly Worksheet _worksheet;
		private readonly List<WorksheetDataTable> _dataTables = new List<WorksheetDataTable>();

		internal WorksheetDataTableCollection(Worksheet worksheet)
		{
			this._worksheet = worksheet;
		}

		/// <summary>
		/// Creates a data table over <paramref name="cellsInTable"/>; at least one input cell must be given.
		/// </summary>
		public WorksheetDataTable Add(WorksheetRegion cellsInTable, WorksheetCell columnInputCell, WorksheetCell rowInputCell)
		{
			if (cellsInTable == null)
				throw new ArgumentNullException("cellsInTable");

			if (columnInputCell == null && rowInputCell == null)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_DataTableNoInputCells"));

			if (cellsInTable.Worksheet != this._worksheet)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_RegionFromOtherWorksheet"), "cellsInTable");

			WorksheetDataTable dataTable = new WorksheetDataTable(this._worksheet, cellsInTable, columnInputCell, rowInputCell);
			this._dataTables.Add(dataTable);
			dataTable.FillInteriorCells();

			Workbook workbook = this._worksheet.Workbook;
			if (workbook != null)
				workbook.CalcEngine.NotifyDataTableModified(dataTable);

			return dataTable;
		}

		/// <summary>Removes <paramref name="dataTable"/>; returns whether it was in the collection.</summary>
		public bool Remove(WorksheetDataTable dataTable)
		{
			if (!this._dataTables.Remove(dataTable))
				return false;

			Workbook workbook = this._worksheet.Workbook;
			if (workbook != null)
				workbook.CalcEngine.NotifyDataTableRemoved(dataTable);

			return true;
		}

		/// <summary>The number of data tables.</summary>
		public int Count
		{
			get { return this._dataTables.Count; }
		}

		/// <summary>The data table at <paramref name="index"/>.</summary>
		public WorksheetDataTable this[int index]
		{
			get { return this._dataTables[index]; }
		}

		/// <inheritdoc />
		public IEnumerator<WorksheetDataTable> GetEnumerator()
		{
			return this._dataTables.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
