using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// A class that stores relative indices for sorting.
	/// </summary>
	public class RelativeIndexSortSettings : SortSettings<RelativeIndex>
	{
		/// <summary>
		/// While true, OnSortSettingsModified sends no notification, so removing and re-adding
		/// conditions during a shift raises no notification for each step.
		/// </summary>
		private bool _isShiftingRegion;

		#region Constructor

		internal RelativeIndexSortSettings(ISortSettingsOwner owner, Action<RelativeIndex> validateItem)
			: base(owner, validateItem)
		{
		}

		#endregion //Constructor

		#region Methods

		internal override void OnSortSettingsModified()
		{
			if (_isShiftingRegion)
				return;

			base.OnSortSettingsModified();
		}
		#endregion //Methods

		#region Overrides

		/// <summary>
		/// A loaded region that overlaps a table is one SetRegionInternal would refuse. It is
		/// dropped along with its conditions, without undo.
		/// </summary>
		internal void OnWorkbookLoaded()
		{
			WorksheetRegion region = this.Owner.SortRegion;

			if (region != null)
			{
				bool areInvalid = false;
				
				foreach (var t in region.Worksheet.Tables)
				{
					if (region.IntersectsWith(t.WholeTableRegion))
					{
						areInvalid = true;
						break;
					}
				}

				if (areInvalid)
				{
					this.SortConditions.ClearNoUndo();
					
					this.InitializeRegion();
				}
			}
		}

		#region InitializeRegion
		/// <summary>
		/// Called when sort settings must be recalculated afer insertion / deletion of rows / columns. For internal purpOSe only.
		/// </summary>
		protected virtual void InitializeRegion()
		{
		}
		#endregion //InitializeRegion

		#region OnShiftRegion
		/// <summary>
		/// Condition keys are offsets from the region's first column (row sort) or first row
		/// (column sort). Only a change in the region's size along that axis needs the keys moved.
		/// </summary>
		internal void OnShiftRegion(WorksheetRegionAddress newAddress, WorksheetRegionAddress oldAddress, CellShiftOperation shiftOperation)
		{
			bool isSortByRow = this.SortTypeInternal == WorksheetSortType.Rows;
			int oldLeft, oldRight, newLeft, newRight;
			int insertedLeft, deletedLeft, deletedRight;
			insertedLeft = deletedLeft = deletedRight = -1;

			if (isSortByRow)
			{
				// If there's a change in the width of the sort region, then the other components
				// such as the headers and the actual sort conditions will be shifted when they're
				// notified of the change in the region. The column whose index is in the sort collection
				// must be shifted accordingly, or when the region changes widths the column will no longer
				// be accurate of what it was set to.
				//
				if (newAddress.Width == oldAddress.Width)
					return;

				oldLeft = oldAddress.FirstColumnIndex;
				oldRight = oldAddress.LastColumnIndex;

				newLeft = newAddress.FirstColumnIndex;
				newRight = newAddress.LastColumnIndex;

				if (shiftOperation.InsertedRegionAddress != null)
					insertedLeft = shiftOperation.InsertedRegionAddress.Value.FirstColumnIndex;

				if (shiftOperation.DeletedRegionAddress != null)
				{
					deletedLeft = shiftOperation.DeletedRegionAddress.Value.FirstColumnIndex;
					deletedRight = shiftOperation.DeletedRegionAddress.Value.LastColumnIndex;
				}
			}
			else
			{
				// If there's a change in the width of the sort region, then the other components
				// such as the headers and the actual sort conditions will be shifted when they're
				// notified of the change in the region. The column whose index is in the sort collection
				// must be shifted accordingly, or when the region changes widths the column will no longer
				// be accurate of what it was set to.
				//
				if (newAddress.Height == oldAddress.Height)
					return;

				oldLeft = oldAddress.FirstRowIndex;
				oldRight = oldAddress.LastRowIndex;

				newLeft = newAddress.FirstRowIndex;
				newRight = newAddress.LastRowIndex;

				if (shiftOperation.InsertedRegionAddress != null)
					insertedLeft = shiftOperation.InsertedRegionAddress.Value.FirstRowIndex;

				if (shiftOperation.DeletedRegionAddress != null)
				{
					deletedLeft = shiftOperation.DeletedRegionAddress.Value.FirstRowIndex;
					deletedRight = shiftOperation.DeletedRegionAddress.Value.LastRowIndex;
				}
			}

			int? indexShiftAmount = null;

			// The deletion straddles the region's start, so the start moves as well. Only the
			// deleted cells that lay inside the region move the keys. With a shift amount of -4,
			// deleting 2–5 when oldLeft is 4 gives -4 + (4 - 2) = -2.
			if (0 <= deletedLeft && deletedLeft < oldLeft && oldLeft <= deletedRight)
				indexShiftAmount = shiftOperation.ShiftAmount + (oldLeft - deletedLeft);

			// The part of the shift already taken up by moving the region's start is subtracted.
			// Keys then move only by what was inserted inside the region.
			if (indexShiftAmount == null && 0 <= insertedLeft && newLeft > oldLeft)
				indexShiftAmount = shiftOperation.ShiftAmount - (newLeft - oldLeft);


			int shiftAmountForChangedConditions = indexShiftAmount != null ? indexShiftAmount.Value : shiftOperation.ShiftAmount;

			// Reset in finally, which covers the early return and an Add that throws.
			this._isShiftingRegion = true;

			try
			{

				List<KeyValuePair<RelativeIndex, SortCondition>> changedSortConditions = new List<KeyValuePair<RelativeIndex, SortCondition>>();

				if (insertedLeft >= 0)
				{
					foreach (var sc in this.SortConditions)
					{
						RelativeIndex ri = sc.Key;

						// After an insertion, positions are measured from the new start. After a
						// deletion they are measured from the old start, because the deleted range
						// is in old coordinates.
						if (ri.Index + newLeft >= insertedLeft)
							changedSortConditions.Add(sc);
					}
				}
				
				if (deletedLeft >= 0)
				{
					List<RelativeIndex> relativeIndicesToRemove = new List<RelativeIndex>();

					foreach (var sc in this.SortConditions)
					{
						RelativeIndex ri = sc.Key;

						int absoluteIndex = ri.Index + oldLeft;
						
						if (absoluteIndex >= deletedLeft)
						{
							// A condition on a deleted cell is dropped, not moved.
							if (absoluteIndex <= deletedRight)
							{
								if (changedSortConditions.Count > 0)
									changedSortConditions.Remove(sc);

								relativeIndicesToRemove.Add(ri);
							}
							else
							{
								changedSortConditions.Add(sc);
							}
						}
					}

					if (relativeIndicesToRemove.Count > 0)
					{
						foreach (var ri in relativeIndicesToRemove)
						{
							this.SortConditions.Remove(ri);
						}
					}
				}

				if (changedSortConditions.Count > 0)
				{
					foreach (var sc in changedSortConditions)
						this.SortConditions.Remove(sc.Key);

					foreach (var sc in changedSortConditions)
					{
						// The key is the index, so every changed condition is removed before any is
						// re-added. The new index is clamped at 0.
						this.SortConditions.Add(new RelativeIndex(Math.Max(0, sc.Key.Index + shiftAmountForChangedConditions)), sc.Value, false);
					}

					
					return;
				}
			}
			finally
			{
				this._isShiftingRegion = false;
			}
		}
		#endregion //OnShiftRegion

		#region OnWidthChanged
		/// <summary>
		/// Drops, without undo, every condition whose offset no longer fits the new width. Keys are
		/// collected first because the collection can't change while it is enumerated.
		/// </summary>
		internal void OnWidthChanged(int newWidth)
		{
			if (this.SortConditions.Count == 0)
				return;

			List<RelativeIndex> removedConditions = null;
			
			foreach (var sc in this.SortConditions)
			{
				if (sc.Key.Index >= newWidth)
				{
					if (removedConditions == null)
						removedConditions = new List<RelativeIndex>();

					removedConditions.Add(sc.Key);
				}
			}


			if (removedConditions != null)
			{
				foreach (var ri in removedConditions)
				{
					this.SortConditions.RemoveNoUndo(ri);
				}
			}
		}
		#endregion //OnWidthChanged

		#endregion //Overrides
	}
}
