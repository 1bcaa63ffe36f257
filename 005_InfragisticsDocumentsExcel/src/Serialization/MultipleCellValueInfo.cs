using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A run of neighboring cells of a row, from the cell being saved on, that one MULRK or
	/// MULBLANK record writes: their formats and values.
	/// </summary>
	internal abstract class MultipleCellValueInfo
	{
		private readonly WorksheetRow _row;
		private readonly List<WorksheetCellFormatData> _cellFormats;
		private readonly List<short> _columnIndexes;
		private readonly List<object> _values;

		// Whether the cell belongs in the run, and the value written for it.
		internal delegate bool ShouldIncludeInMultipleCellValueCallback(WorkbookSaveManager saveManager, WorksheetRow row, CellDataContext cellDataContext, out object value);

		protected MultipleCellValueInfo(WorksheetRow row, WorksheetRowSerializationCache rowCache, List<WorksheetCellFormatData> cellFormats, List<short> columnIndexes, List<object> values)
		{
			_row = row;
			this.RowCache = rowCache;
			_cellFormats = cellFormats;
			_columnIndexes = columnIndexes;
			_values = values;
		}

		public WorksheetRowSerializationCache RowCache { get; private set; }

		public int RowIndex
		{
			get { return _row.Index; }
		}

		public short FirstColumnIndex
		{
			get { return _columnIndexes[0]; }
		}

		public short LastColumnIndex
		{
			get { return _columnIndexes[_columnIndexes.Count - 1]; }
		}

		public int NumberOfCells
		{
			get { return _columnIndexes.Count; }
		}

		public WorksheetCellFormatData GetCellFormat(int index)
		{
			return _cellFormats[index];
		}

		public object GetValue(int index)
		{
			return _values[index];
		}

		// Gathers the cells of the current row that follow one another without a gap from the
		// cell being saved, as long as each is accepted; a run needs two cells at least.
		internal static bool GetMultipleCellInfoHelper(WorkbookSaveManager saveManager, ShouldIncludeInMultipleCellValueCallback shouldInclude,
			out List<WorksheetCellFormatData> cellFormats, out List<short> columnIndexes, out List<object> values)
		{
			cellFormats = new List<WorksheetCellFormatData>();
			columnIndexes = new List<short>();
			values = new List<object>();

			CellContext cellContext = saveManager.CurrentCellContextInternal;
			CellDataContext current = saveManager.CurrentCellDataContextInternal;
			if (cellContext == null || current == null)
				return false;

			WorksheetRow row = cellContext.Row;
			int expectedColumn = current.ColumnIndex;
			foreach (CellDataContext cell in row.GetCellsWithData(current.ColumnIndex, int.MaxValue, true))
			{
				object value;
				if (cell.ColumnIndex != expectedColumn || !shouldInclude(saveManager, row, cell, out value))
					break;

				cellFormats.Add(cell.CellFormatData);
				columnIndexes.Add(cell.ColumnIndex);
				values.Add(value);
				expectedColumn++;
			}

			return columnIndexes.Count >= 2;
		}
	}
}
