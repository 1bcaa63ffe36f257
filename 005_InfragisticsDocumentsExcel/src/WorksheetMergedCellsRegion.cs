using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Cells merged into one: the top left cell holds the value and the format applies to all.
	/// </summary>
	public class WorksheetMergedCellsRegion : WorksheetRegion
	{
		private bool _isRemoved;

		internal WorksheetMergedCellsRegion(Worksheet worksheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
			: base(worksheet, firstRow, firstColumn, lastRow, lastColumn, false)
		{
		}

		internal void OnRemoved()
		{
			_isRemoved = true;
		}
	}
}
