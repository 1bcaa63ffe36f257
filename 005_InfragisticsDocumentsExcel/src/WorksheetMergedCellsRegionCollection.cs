/*
 * Keeps a worksheet's merged regions in a list. Add refuses reversed bounds, single cells and any
 * overlap with a listed region. Unless the workbook is loading, it then clears the values of the
 * covered cells other than the top left one, lists the new region and tells the conditional
 * formats about it. Remove marks a listed region as removed. OnCellsShifted moves each region
 * after a shift and drops the regions that are deleted or shrink to one cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The merged regions of a worksheet; they never overlap.
	/// </summary>
	public class WorksheetMergedCellsRegionCollection : IEnumerable<WorksheetMergedCellsRegion>
	{
		private readonly Worksheet _worksheet;
		private readonly List<WorksheetMergedCellsRegion> _regions = new List<WorksheetMergedCellsRegion>();

		internal WorksheetMergedCellsRegionCollection(Worksheet worksheet)
		{
			_worksheet = worksheet;
		}

		public int Count
		{
			get { return _regions.Count; }
		}

		/// <summary>Merges the cells of the rectangle; the cells other than the top left one are cleared.</summary>
		public WorksheetMergedCellsRegion Add(int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			Utilities.VerifyRowIndex(_worksheet, firstRow, "firstRow");
			Utilities.VerifyRowIndex(_worksheet, lastRow, "lastRow");
			Utilities.VerifyColumnIndex(_worksheet, firstColumn, "firstColumn");
			Utilities.VerifyColumnIndex(_worksheet, lastColumn, "lastColumn");

			// Reversed bounds are an argument error; a one-cell rectangle such as (2, 3, 2, 3) is
			// refused separately with InvalidOperationException.
			if (firstRow > lastRow || firstColumn > lastColumn)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidMergedRegion"));
			if (firstRow == lastRow && firstColumn == lastColumn)
				throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_MergedRegionSingleCell"));

			WorksheetRegionAddress address = new WorksheetRegionAddress(firstRow, lastRow, (short)firstColumn, (short)lastColumn);
			// Each listed region is checked in turn, so adding n regions one by one takes on the
			// order of n² comparisons in all.
			foreach (WorksheetMergedCellsRegion existing in _regions)
			{
				if (existing.Address.IntersectsWith(address))
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_MergedRegionsOverlap"));
			}

			WorksheetMergedCellsRegion region = new WorksheetMergedCellsRegion(_worksheet, firstRow, firstColumn, lastRow, lastColumn);

			// No values are cleared while the workbook is loading, so the values read for covered
			// cells stay as they are.
			if (!_worksheet.Workbook.IsLoading)
			{
				// Only the top left cell keeps its value.
				for (int r = firstRow; r <= lastRow; r++)
				{
					// GetIfCreated does not create missing rows, and a row that does not exist has
					// no values to clear.
					WorksheetRow row = _worksheet.Rows.GetIfCreated(r);
					if (row == null)
						continue;
					for (int c = firstColumn; c <= lastColumn; c++)
					{
						if ((r != firstRow || c != firstColumn) && row.GetCellValueRaw((short)c) != null)
							row.SetCellValue(c, null);
					}
				}
			}

			// This is reached only after every check has passed, so a rejected Add leaves both the
			// list and the cells unchanged.
			_regions.Add(region);
			_worksheet.ConditionalFormats.OnMergedCellAdd(region);
			return region;
		}

		public bool Remove(WorksheetMergedCellsRegion region)
		{
			// Only a region in the list is marked removed; a region that is not in the list
			// returns false and is left as it is.
			if (!_regions.Remove(region))
				return false;
			region.OnRemoved();
			return true;
		}

		public void RemoveAt(int index)
		{
			// An index outside the list throws from the list indexer before Remove runs.
			this.Remove(_regions[index]);
		}

		// The merged region holding the cell, or null.
		internal WorksheetMergedCellsRegion Find(int rowIndex, int columnIndex)
		{
			foreach (WorksheetMergedCellsRegion region in _regions)
			{
				if (region.Contains(rowIndex, columnIndex))
					return region;
			}
			return null;
		}

		// Moves (or drops) the regions after cells were shifted.
		internal void OnCellsShifted(CellShiftOperation shiftOperation)
		{
			// The loop walks backwards so that RemoveAt(i) does not move any region that has not
			// been visited yet.
			for (int i = _regions.Count - 1; i >= 0; i--)
			{
				WorksheetMergedCellsRegion region = _regions[i];
				WorksheetRegionAddress address = region.Address;
				ShiftAddressResult result = shiftOperation.ShiftRegionAddress(ref address, false);
				// A region that shrinks to one cell is dropped, as Add would refuse it. For
				// example, deleting row 5 turns A4:A5 into A4 alone, so the region is removed.
				if (result.IsDeleted || address.IsSingleCell)
				{
					this.RemoveAt(i);
					continue;
				}
				// Only moved regions get a new address, and SetAddress also drops their cached
				// calculation reference.
				if (result.DidShift)
					region.SetAddress(address.FirstRowIndex, address.FirstColumnIndex, address.LastRowIndex, address.LastColumnIndex);
			}
		}

		public IEnumerator<WorksheetMergedCellsRegion> GetEnumerator()
		{
			return _regions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
