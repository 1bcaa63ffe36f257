/*
 * Gives a worksheet's rows one indexed collection and creates a row object the first time its
 * index is asked for, through the shared row and column base that calls CreateValue, GetItemIndex
 * and the other overrides here. The row limit is read from the worksheet's current format on every
 * MaxCount call, so it moves with the format. Insert and Remove only check their arguments; the
 * worksheet moves the rows. GetDistanceToTopOfRows turns row indexes into vertical offsets in
 * twips by counting every row at the default height and then correcting for rows that have their
 * own height.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The rows of a worksheet. A row exists once it is asked for.
	/// </summary>
	public class WorksheetRowCollection : RowColumnCollectionBase<WorksheetRow>
	{
		/// <summary>
		/// The base gets the limit for the format at construction time, but the checks in this
		/// class read MaxCount again each time.
		/// </summary>
		internal WorksheetRowCollection(Worksheet worksheet)
			: base(worksheet, Workbook.GetMaxRowCount(worksheet.CurrentFormat))
		{
		}

		/// <summary>The row at the index, created when needed.</summary>
		public WorksheetRow this[int index]
		{
			// Lookup and on-demand creation are done in the base; the rows test shows an index
			// equal to the format's row count ends in ArgumentOutOfRangeException.
			get { return this.InternalIndexer(index); }
		}

		protected internal override int MaxCount
		{
			get { return Workbook.GetMaxRowCount(this.Worksheet.CurrentFormat); }
		}

		/// <summary>Inserts empty rows, moving the rows below down.</summary>
		public void Insert(int index, int count = 1)
		{
			// The index must be in [0, MaxCount); count is only checked to be at least 1, not
			// against the rows left below index.
			if (index < 0 || this.MaxCount <= index)
				throw new ArgumentOutOfRangeException("index");
			if (count < 1)
				throw new ArgumentOutOfRangeException("count");

			this.Worksheet.InsertRows(index, count);
		}

		/// <summary>Removes rows, moving the rows below up.</summary>
		public void Remove(int index, int count = 1)
		{
			if (index < 0 || this.MaxCount <= index)
				throw new ArgumentOutOfRangeException("index");
			if (count < 1)
				throw new ArgumentOutOfRangeException("count");

			this.Worksheet.RemoveRows(index, count);
		}

		internal IEnumerable<WorksheetRow> GetItemsInRange(int startIndex, int endIndex)
		{
			return this.GetItemsInRange(startIndex, endIndex, true);
		}

		internal IEnumerable<WorksheetRow> GetAllItemsEnumerator()
		{
			// The range covers every possible row index from 0 to MaxCount - 1, not just the rows
			// used.
			return this.GetItemsInRange(0, this.MaxCount - 1, true);
		}

		// The distances in twips from the top of the worksheet to the top of the two rows.
		internal void GetDistanceToTopOfRows(int topRowIndex, int bottomRowIndex, out long distanceToTopRow, out long distanceToBottomRow, bool treatAllAsVisible = false)
		{
			Worksheet worksheet = this.Worksheet;
			// When default rows are hidden, a row with no height of its own adds 0, unless
			// treatAllAsVisible asks for hidden rows to be measured too.
			int defaultHeight = worksheet.DefaultRowHidden && !treatAllAsVisible ? 0 : worksheet.DefaultRowHeight;

			// The long cast keeps the product from overflowing int, since a row index near the
			// format's limit times a row height can pass int's range. This is the first guess; the
			// loop below corrects it for rows whose height differs.
			distanceToTopRow = (long)topRowIndex * defaultHeight;
			distanceToBottomRow = (long)bottomRowIndex * defaultHeight;

			// One pass serves both outputs, going up to the row above the lower of the two. Rows
			// the range does not yield stay at the default height already counted.
			foreach (WorksheetRow row in this.GetItemsInRange(0, Math.Max(topRowIndex, bottomRowIndex) - 1, true))
			{
				// Example: default 300, topRowIndex 3 and row 1 resolved at 600 give 3 * 300 +
				// (600 - 300) = 1200.
				int difference = row.GetResolvedHeight(treatAllAsVisible) - defaultHeight;
				// A row counts toward a distance only if it lies above that target row, so the row
				// itself is never included.
				if (row.Index < topRowIndex)
					distanceToTopRow += difference;
				if (row.Index < bottomRowIndex)
					distanceToBottomRow += difference;
			}
		}

		/// <summary>
		/// Called by the base when an index is first used, which is how the rows come into being on
		/// demand.
		/// </summary>
		internal override WorksheetRow CreateValue(int index)
		{
			return new WorksheetRow(this.Worksheet, index);
		}

		internal override int GetItemIndex(WorksheetRow row)
		{
			return row.Index;
		}

		internal override void InitializeItemIndex(WorksheetRow row, int index, bool applyingChangesToTree)
		{
			row.InitializeIndex(index, applyingChangesToTree);
		}

		internal override bool IsItemStillValid(WorksheetRow row)
		{
			// A row object kept after its row was removed no longer counts as a member of the
			// collection.
			return !row.WasRemoved;
		}

		internal override void ThrowIndexOutOfRangeException(int index)
		{
			throw new ArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_MaxRows", this.MaxCount));
		}
	}
}
