namespace Infragistics.ReportPlus.DataLayer;

using DashboardModel;
using System.Collections.Generic;

/// <summary>
/// A table of data.
/// </summary>
public class InMemoryDataTable(List<object> columns, int rows, bool totalsRow, bool truncated)
{
	private readonly List<object> dataColumns = columns;

	/// <summary>
	/// Number of rows in the table
	/// </summary>
	public int RowCount { get; private set; } = rows;

	/// <summary>
	/// Indicates if the table has a totals row that contains some summarized stats.
	/// </summary>
	public bool HasTotalsRow { get; private set; } = totalsRow;

	/// <summary>
	/// Some of the data has been truncated since the data table exceeded the display limit
	/// </summary>
	public bool Truncated { get; private set;  } = truncated;

	/// <summary>
	/// Number of columns in the table
	/// </summary>
	public int ColumnCount => dataColumns.Count;

	/// <summary>
	/// Access to the columns of the table
	/// </summary>
	/// <param name="index">The zero based index of the requested column</param>
	/// <returns>The requested <see cref="DataColumn"/> instance</returns>
	public DataColumn GetDataColumn(int index) => (DataColumn)dataColumns[index];

    internal void TruncateIfNeeded(int maxCells)
    {
		// Store the full size of the data, in cells
		int fullSize = ColumnCount * RowCount;
		
		// Early exit in cases where no data truncation is needed because:
		// * no truncation is allowed (maxCells is 0)
		// * table size is already within the maxCells limit
		if (maxCells <= 0 || maxCells >= fullSize)
		{
			return;
		}

		// Integer division rounds down, so the result never exceeds maxCells. Example: 1000 cells
		// over 3 columns gives 333 rows, which is 999 cells.
		int maxRows = maxCells / ColumnCount;
		
		// Truncate the values array of all columns
		for (int columnIdx = 0; columnIdx < ColumnCount; ++columnIdx)
		{
			GetDataColumn(columnIdx).Truncate(maxRows);
		}
		
		// Update the table metadata
		RowCount = maxRows;
		// The totals row is assumed to be last, so it is dropped by the cut and the flag is
		// cleared.
		HasTotalsRow = false;
		Truncated = true;
	}

	/// <summary>
	/// The list is returned without copying; changes to it change the table.
	/// </summary>
	public List<object> DataColumns => dataColumns;
}
