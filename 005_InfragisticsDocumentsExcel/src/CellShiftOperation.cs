/*
 * Describes one shift of a band of worksheet cells along rows or columns and maps addresses from
 * before the shift to after it. The constructor fixes the band, the perpendicular range it covers
 * and the signed shift amount, and the properties derive the regions that move, open up or are
 * lost. TryShiftIndex moves one index and feeds ShiftCellAddress, while ShiftRegionAddress moves
 * both ends of a region and clamps or drops them. A negative amount covers the cells just before
 * the band; a positive amount overwrites those just after it or pushes them off the worksheet.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A move of a band of cells of a worksheet by some rows (vertical) or columns (horizontal), as
	/// done when rows or columns are inserted or removed. It maps addresses from before the move to
	/// after it.
	/// </summary>
	internal class CellShiftOperation
	{
		#region Member Variables

		private readonly Worksheet _worksheet;
		private readonly CellShiftType _shiftType;
		private readonly int _firstPerpendicularIndex;
		private readonly int _lastPerpendicularIndex;
		private readonly int _firstShiftIndex;
		private readonly int _lastShiftIndex;
		private readonly int _shiftAmount;
		private readonly bool _isUndo;
		/// <summary>
		/// Scratch list reused by TempRegionWorkList.
		/// </summary>
		private List<WorksheetRegion> _tempRegionWorkList;

		#endregion // Member Variables

		// The cells of the rows firstPerpendicularIndex..lastPerpendicularIndex (horizontal) or
		// columns (vertical) that lie in firstShiftIndex..lastShiftIndex move by shiftAmount.
		public CellShiftOperation(Worksheet worksheet, CellShiftType shiftType, object source,
			int firstPerpendicularIndex, int lastPerpendicularIndex,
			int firstShiftIndex, int lastShiftIndex, int shiftAmount, bool isUndo)
		{
			_worksheet = worksheet;
			_shiftType = shiftType;
			_firstPerpendicularIndex = firstPerpendicularIndex;
			_lastPerpendicularIndex = lastPerpendicularIndex;
			_firstShiftIndex = firstShiftIndex;
			_lastShiftIndex = lastShiftIndex;
			_shiftAmount = shiftAmount;
			_isUndo = isUndo;
		}

		#region Properties

		public Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		public bool IsVertical
		{
			get { return _shiftType == CellShiftType.VerticalShift || _shiftType == CellShiftType.VerticalRotate; }
		}

		public int ShiftAmount
		{
			get { return _shiftAmount; }
		}

		private int MaxShiftIndex
		{
			// Last valid index along the shift: the last row for a vertical shift, the last column
			// otherwise.
			get { return this.IsVertical ? _worksheet.Rows.MaxCount - 1 : _worksheet.Columns.MaxCount - 1; }
		}

		// The cells that move, before the move.
		public WorksheetRegionAddress RegionAddressBeforeShift
		{
			get { return this.CreateAddress(_firstShiftIndex, _lastShiftIndex); }
		}

		// The cells that move, after the move.
		public WorksheetRegionAddress RegionAddressAfterShift
		{
			get { return this.CreateAddress(_firstShiftIndex + _shiftAmount, _lastShiftIndex + _shiftAmount); }
		}

		// The cells left empty by the move (an insertion).
		public WorksheetRegionAddress? InsertedRegionAddress
		{
			get
			{
				if (_shiftAmount <= 0)
					return null;
				// Example: a band starting at 5 shifted by 3 leaves 5 to 7 open.
				return this.CreateAddress(_firstShiftIndex, _firstShiftIndex + _shiftAmount - 1);
			}
		}

		// The cells lost: those covered by the moved cells, or pushed off the end of the worksheet.
		public WorksheetRegionAddress? DeletedRegionAddress
		{
			get
			{
				// Example: a band starting at 10 shifted by -3 covers 7 to 9.
				if (_shiftAmount < 0)
					return this.CreateAddress(_firstShiftIndex + _shiftAmount, _firstShiftIndex - 1);

				// Example: a band ending at 20 shifted by 3 overwrites 21 to 23, clamped to the
				// worksheet end; a band already ending at the last index loses nothing.
				if (_shiftAmount > 0 && _lastShiftIndex + 1 <= this.MaxShiftIndex)
					return this.CreateAddress(_lastShiftIndex + 1, Math.Min(this.MaxShiftIndex, _lastShiftIndex + _shiftAmount));

				return null;
			}
		}

		public List<WorksheetRegion> TempRegionWorkList
		{
			get
			{
				if (_tempRegionWorkList == null)
					_tempRegionWorkList = new List<WorksheetRegion>();
				// Each read clears the same list, so a list got from an earlier read is emptied by
				// a later one.
				_tempRegionWorkList.Clear();
				return _tempRegionWorkList;
			}
		}

		#endregion // Properties

		#region Methods

		private WorksheetRegionAddress CreateAddress(int firstShift, int lastShift)
		{
			// Shift indexes are rows in a vertical shift and columns otherwise; column indexes are
			// narrowed to short.
			if (this.IsVertical)
				return new WorksheetRegionAddress(firstShift, lastShift, (short)_firstPerpendicularIndex, (short)_lastPerpendicularIndex);

			return new WorksheetRegionAddress(_firstPerpendicularIndex, _lastPerpendicularIndex, (short)firstShift, (short)lastShift);
		}

		// Maps an index along the shift; false when the index is lost.
		private bool TryShiftIndex(ref int index)
		{
			// Example with band 10 to 20: shifted by -3, index 8 is covered and lost, 15 becomes
			// 12 and 25 stays; shifted by 3, 22 is overwritten and lost while 25 stays.
			if (_shiftAmount < 0 && _firstShiftIndex + _shiftAmount <= index && index < _firstShiftIndex)
				return false;

			if (_firstShiftIndex <= index && index <= _lastShiftIndex)
			{
				index += _shiftAmount;
				return true;
			}

			if (_shiftAmount > 0 && _lastShiftIndex < index && index <= _lastShiftIndex + _shiftAmount)
				return false;

			return true;
		}

		public ShiftAddressResult ShiftCellAddress(ref WorksheetCellAddress address)
		{
			int row = address.RowIndex;
			short column = address.ColumnIndex;
			ShiftAddressResult result = this.ShiftCellAddress(ref row, ref column);
			address = new WorksheetCellAddress(row, column);
			return result;
		}

		public ShiftAddressResult ShiftCellAddress(ref int rowIndex, ref short columnIndex)
		{
			// Cells outside the perpendicular range are not touched.
			int perpendicular = this.IsVertical ? columnIndex : rowIndex;
			if (perpendicular < _firstPerpendicularIndex || _lastPerpendicularIndex < perpendicular)
				return ShiftAddressResult.NoShiftResult;

			int index = this.IsVertical ? rowIndex : columnIndex;
			int original = index;
			if (!this.TryShiftIndex(ref index))
				return new ShiftAddressResult(true, this.GetDeleteReason(original));

			// An index outside the band, or a zero shift, leaves the address as it is.
			if (index == original)
				return ShiftAddressResult.NoShiftResult;

			if (this.IsVertical)
				rowIndex = index;
			else
				columnIndex = (short)index;

			return ShiftAddressResult.DidShiftResult;
		}

		private CellShiftDeleteReason GetDeleteReason(int index)
		{
			// A lost index under a negative shift was covered; under a positive one it was
			// overwritten or pushed off the end.
			if (_shiftAmount < 0)
				return CellShiftDeleteReason.ShiftUpCoveredAddress;
			return CellShiftDeleteReason.ShiftedOffWorksheetBottom;
		}

		// Maps a region; one that only partly lies in the moving band is left as it is.
		public ShiftAddressResult ShiftRegionAddress(ref WorksheetRegionAddress address, bool leaveAttachedToBottomOfShiftRegion)
		{
			int perpendicularFirst = this.IsVertical ? address.FirstColumnIndex : address.FirstRowIndex;
			int perpendicularLast = this.IsVertical ? address.LastColumnIndex : address.LastRowIndex;

			// A region that does not overlap the perpendicular range, or that starts before it, is
			// left unchanged.
			if (perpendicularLast < _firstPerpendicularIndex || _lastPerpendicularIndex < perpendicularFirst)
				return ShiftAddressResult.NoShiftResult;

			if (perpendicularFirst < _firstPerpendicularIndex || _lastPerpendicularIndex < perpendicularFirst)
				return ShiftAddressResult.NoShiftResult;

			int first = this.IsVertical ? address.FirstRowIndex : address.FirstColumnIndex;
			int last = this.IsVertical ? address.LastRowIndex : address.LastColumnIndex;
			int newFirst = first, newLast = last;

			if (_shiftAmount < 0)
			{
				// Examples with band 10 to 20 shifted by -3, covering 7 to 9: region 8 to 9 is
				// deleted, 5 to 8 shrinks to 5 to 6, 8 to 15 becomes 7 to 12, and 2 to 25 stays
				// because neither end is in the band or the covered zone.
				int deletedFirst = _firstShiftIndex + _shiftAmount;
				int deletedLast = _firstShiftIndex - 1;

				if (deletedFirst <= first && last <= deletedLast)
					return new ShiftAddressResult(true, CellShiftDeleteReason.ShiftUpCoveredAddress);

				if (first > deletedLast && first <= _lastShiftIndex)
					newFirst = first + _shiftAmount;
				else if (first >= deletedFirst && first <= deletedLast)
					newFirst = deletedFirst;

				if (last > deletedLast && last <= _lastShiftIndex)
					newLast = last + _shiftAmount;
				else if (last >= deletedFirst && last <= deletedLast)
					newLast = deletedFirst - 1;
			}
			else if (_shiftAmount > 0)
			{
				// Examples with band 10 to 20 shifted by 3: region 12 to 15 becomes 15 to 18, 5 to
				// 12 grows to 5 to 15, and a region starting at 22 is deleted as overwritten; an
				// end beyond the band is clamped to the worksheet's last index.
				if (first >= _firstShiftIndex && first <= _lastShiftIndex)
					newFirst = first + _shiftAmount;
				else if (first > _lastShiftIndex && first <= _lastShiftIndex + _shiftAmount)
					return new ShiftAddressResult(true, CellShiftDeleteReason.ShiftedOffWorksheetBottom);

				if (last >= _firstShiftIndex && last <= _lastShiftIndex)
					newLast = last + _shiftAmount;
				else if (last > _lastShiftIndex)
					newLast = Math.Min(this.MaxShiftIndex, last);

				if (leaveAttachedToBottomOfShiftRegion && first < _firstShiftIndex && last == _firstShiftIndex - 1)
					newLast = last;
			}

			// Ends that cross after clamping mean nothing of the region is left.
			if (newLast < newFirst)
				return new ShiftAddressResult(true, this.GetDeleteReason(first));

			// On NoShiftResult the address is not written.
			if (newFirst == first && newLast == last)
				return ShiftAddressResult.NoShiftResult;

			if (this.IsVertical)
				address = new WorksheetRegionAddress(newFirst, newLast, address.FirstColumnIndex, address.LastColumnIndex);
			else
				address = new WorksheetRegionAddress(address.FirstRowIndex, address.LastRowIndex, (short)newFirst, (short)newLast);

			return ShiftAddressResult.DidShiftResult;
		}

		#endregion // Methods
	}
}
