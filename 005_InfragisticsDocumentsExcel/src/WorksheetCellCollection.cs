using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The cells of a row, by column index.
	/// </summary>
	public class WorksheetCellCollection : IEnumerable<WorksheetCell>
	{
		private readonly WorksheetRow _row;

		internal WorksheetCellCollection(WorksheetRow row)
		{
			_row = row;
		}

		// The index of the last cell read from a file.
		internal short LastLoadedIndex { get; set; } = -1;

		/// <summary>The cell of the column.</summary>
		public WorksheetCell this[int index]
		{
			get
			{
				if (index < 0 || _row.Worksheet.Columns.MaxCount <= index)
					throw new ArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_InvalidColumnIndex"));
				return new WorksheetCell(_row, (short)index);
			}
		}

		/// <summary>The cells that hold a value or a format of their own.</summary>
		public IEnumerator<WorksheetCell> GetEnumerator()
		{
			foreach (CellDataContext context in _row.GetCellsWithData(0, int.MaxValue, true))
				yield return new WorksheetCell(_row, context.ColumnIndex);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
