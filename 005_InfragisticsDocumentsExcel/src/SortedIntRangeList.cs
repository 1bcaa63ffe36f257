#region Using directives
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;

#endregion // Using directives

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A set of integers stored as sorted, non-overlapping, inclusive ranges, kept merged when
	/// added items touch a range. For example, the items 1, 2, 3 and 7 are stored as 1-3 and 7-7.
	/// </summary>
	internal class SortedIntRangeList
	{
		#region IntRange
		private struct IntRange
		{
			internal IntRange(int start, int end)
			{ this.Start = start; this.End = end; }

			internal int Start;
			internal int End;

			/// <summary>
			/// Both ends are inclusive, so 5-8 holds 4 items.
			/// </summary>
			internal int Count { get { return (this.End - this.Start) + 1; } }

			[SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "[Shipped before rule was applied]")]
				[SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
			public override string ToString()
			{ return string.Format("{0}-{1}", this.Start, this.End); }
		}
		#endregion IntRange
		#region InfoCacheManagement
		/// <summary>
		/// A real count is never negative, so -1 marks the cached total as stale.
		/// </summary>
		private const int DirtyItemCount = -1;
		#endregion // InfoCacheManagement

		#region Member Variables

		private int _itemCount;
		private List<IntRange> _ranges;

		#endregion Member Variables


		internal SortedIntRangeList()
		{ this._ranges = new List<IntRange>(); this._itemCount = DirtyItemCount; }

		#region ItemCount

		internal int ItemCount
		{
			get
			{
				// The total is rebuilt by summing range counts only after a change, then reused
				// until the next change.
				if (this._itemCount == DirtyItemCount)
				{
					this._itemCount = 0;
					for (int i = 0; i < this._ranges.Count; i++)
					{ this._itemCount += this._ranges[i].Count; }
				}
				return this._itemCount;
			}
		}

		#endregion // ItemCount
		#region RangeCount

		internal int RangeCount
		{
			get { return this._ranges.Count; }
		}

		#endregion // RangeCount

		#region Methods
		#region Add

		internal void Add(int itemIndex)
		{
			this.AddRange(itemIndex, itemIndex);
		}

		internal void AddRange(int startItemIndex, int endItemIndex)
		{
			// Searching one below the start and one above the end makes a range that merely
			// touches the new one merge as well. For example, with 1-3 and 8-9, AddRange(4,7)
			// finds index 0 and index 1 and leaves the single range 1-9.
			int startRange = this.FindRangeIndex(startItemIndex - 1);
			int endRange = this.FindRangeIndex(endItemIndex + 1);

			// Equal results mean either both neighbours lie in one existing range, so the new
			// items are already present, or both lie in the same gap, so a new range is inserted
			// there.
			if (startRange != endRange)
			{
				if (startRange < 0)
				{ startRange = ~startRange; }
				else
				{ startItemIndex = this._ranges[startRange].Start; }

				if (endRange < 0)
				{ endRange = (~endRange) - 1; }
				else
				{ endItemIndex = this._ranges[endRange].End; }

				Debug.Assert(startRange <= endRange, "Start range index must be less than or the same as the end range index.");

				if (startRange == this._ranges.Count)	// if the start range index is after the end of the list it can only be that way if the passed in startItemIndex comes after the end of the list
				{ this._ranges.Add(new IntRange(startItemIndex, endItemIndex)); }
				else
				{
					IntRange firstRange = this._ranges[startRange];
					// The first affected range is widened to cover the whole merge. The ranges
					// after it are deleted from the back so the indexes still to be deleted stay
					// valid.
					firstRange.Start = startItemIndex;
					firstRange.End = endItemIndex;
					this._ranges[startRange] = firstRange;
					for (int i = endRange; i > startRange; i--)
					{ this._ranges.RemoveAt(i); }
				}
			}
			else
			{
				if (startRange < 0)
				{
					int insertIndex = ~startRange;
					this._ranges.Insert(insertIndex, new IntRange(startItemIndex, endItemIndex));
				}
			}

			this._itemCount = DirtyItemCount;
		}

		#endregion // Add
		#region Clear

		internal void Clear()
		{
			this._ranges.Clear();
			this._itemCount = 0;
		}

		#endregion // Clear
		#region Contains

		internal bool Contains(int itemIndex)
		{
			return (this.FindRangeIndex(itemIndex) >= 0);
		}

		#endregion // Contains
		#region FindRangeIndex

		/// <summary>
		/// Binary search, which relies on the ranges being sorted and non-overlapping. It returns
		/// the index of the range that holds itemIndex, or else the complement of where such a
		/// range would go. For example, with 2-4 and 8-9, 6 gives ~1 and 12 gives ~2.
		/// </summary>
		private int FindRangeIndex(int itemIndex)
		{
			List<IntRange> ranges = this._ranges;
			int startIndex = 0;
			int endIndex = ranges.Count - 1;
			int currentIndex = 0;

			for ( ; startIndex <= endIndex; )
			{
				currentIndex = (startIndex + endIndex) / 2;
				IntRange currentRange = ranges[currentIndex];

				if (currentRange.Start > itemIndex)
				{ endIndex = currentIndex - 1; }
				else if (currentRange.End < itemIndex)
				{ startIndex = currentIndex + 1; }
				else
				{ return currentIndex; }
			}

			// Since we didn't find the range, return a bitwise complement of the index of the next element that is larger than 
			// the itemIndex or the value of the count if the itemIndex is larger than all the other item indexes
			//
			// We use the start index instead of the current index due to the way we do binary searches. If the startIndex >= endIndex
			// that means that the value of the current index is that of the range we are not in.
			//
			Debug.Assert(startIndex >= 0 && startIndex <= ranges.Count && (startIndex <= currentIndex + 1 && (startIndex == ranges.Count || startIndex == endIndex + 1)), "How did we fail to get the size of the list?");
			return ~startIndex;
		}

		#endregion // FindRangeIndex
		#region GetItemAt
		/// <summary>
		/// offset is a position in the ascending sequence of all items. For example, with 2-4 and
		/// 8-9, offset 3 gives 8. An offset of ItemCount or more gives null.
		/// </summary>
		internal int? GetItemAt(int offset)
		{
			for (int i = 0, count = this._ranges.Count; i < count; i++)
			{
				IntRange range = _ranges[i];
				int itemCount = range.Count;

				if (itemCount > offset)
					return range.Start + offset;

				offset -= itemCount;
			}

			return null;
		}
		#endregion //GetItemAt

		#region GetRange
		/// <summary>
		/// rangeIndex must be in 0 to RangeCount - 1, otherwise List throws.
		/// </summary>
		internal int GetRangeStart(int rangeIndex)
		{
			return this._ranges[rangeIndex].Start;
		}
		internal int GetRangeEnd(int rangeIndex)
		{
			return this._ranges[rangeIndex].End;
		}
		#endregion // GetRange

		#region GetItems
		/// <summary>
		/// A lazy iterator over the live list, so changing the set during enumeration makes the
		/// enumerator throw.
		/// </summary>
		internal IEnumerable<int> GetItems()
		{
			foreach (IntRange range in this._ranges)
			{
				for (int i = range.Start; i <= range.End; i++)
				{ yield return i; }
			}
		}
		#endregion //GetItems

		#region Remove

		internal bool Remove(int itemIndex)
		{
			int rangeIndex = this.FindRangeIndex(itemIndex);

			if (rangeIndex < 0)
				return false;

			this._itemCount = DirtyItemCount;

			// IntRange is a struct, so this is a copy and has to be written back into the list.
			IntRange range = this._ranges[rangeIndex];

			if (range.Count == 1)
			{ this._ranges.RemoveAt(rangeIndex); }
			else
			{
				if (range.Start == itemIndex)
				{ range.Start = range.Start + 1; }
				else if (range.End == itemIndex)
				{ range.End = range.End - 1; }
				else
				{
					// The middle case splits the range. For example, removing 5 from 3-8 leaves
					// 3-4 and 6-8.
					int oldEnd = range.End;

					range.End = itemIndex - 1;

					this._ranges.Insert(rangeIndex + 1, new IntRange(itemIndex + 1, oldEnd));
				}

				this._ranges[rangeIndex] = range;
			}

			return true;
		}
		#endregion // Remove

		#region RemoveAt
		/// <summary>
		/// An offset with no item is ignored.
		/// </summary>
		internal void RemoveAt(int itemOffset)
		{
			int? itemIndex = this.GetItemAt(itemOffset);

			if (itemIndex != null)
				this.Remove(itemIndex.Value);
		}
		#endregion //RemoveAt

		#region RemoveRange
		internal void RemoveRange(int startItemIndex, int endItemIndex)
		{
			// The ends are swapped so argument order does not matter; both ends are inclusive.
			if (endItemIndex < startItemIndex)
			{
				int temp = endItemIndex;
				endItemIndex = startItemIndex;
				startItemIndex = temp;
			}

			int startRange = this.FindRangeIndex(startItemIndex);
			int endRange = this.FindRangeIndex(endItemIndex);

			if (startRange == endRange)
			{
				// if it falls outside of a range then there is nothing to do
				if (startRange < 0)
					return;

				IntRange range = _ranges[startRange];
				// if the range start falls before the specified range then 
				// we'll start the same range and split the range or just 
				// adjust the range depending on whether there are values 
				// after the specified endItemIndex
				if (range.Start < startItemIndex)
				{
					// if the end is greater than the end range then we'll
					// need to split the range
					if (endItemIndex < range.End)
						this._ranges.Insert(startRange + 1, new IntRange(endItemIndex + 1, range.End));

					range.End = startItemIndex - 1;
					_ranges[startRange] = range;
				}
				else if (endItemIndex == range.End)
				{
					// we split both ends at the same place so the range's
					// start falls after the specified startItemIndex
					this._ranges.RemoveAt(startRange);
				}
				else
				{
					// otherwise we remove the front of the range
					range.Start = endItemIndex + 1;
					_ranges[startRange] = range;
				}
			}
			else
			{
				// For example, with 1-5, 8-10 and 12-20, RemoveRange(3,14) trims 1-5 to 1-2 and
				// 12-20 to 15-20, then deletes 8-10.
				if (startRange >= 0 && _ranges[startRange].Start < startItemIndex)
				{
					// if the search range falls within a range then we want to end that 
					// range at the specified start and remove all ranges between that
					// one and it
					IntRange range = _ranges[startRange];
					range.End = startItemIndex - 1;
					_ranges[startRange] = range;
					// Steps past the trimmed range so the bulk delete below keeps it.
					startRange++;
				}
				else if (startRange < 0)
				{
					// otherwise the start range is where we want to insert
					startRange = ~startRange;
				}

				// similar for the end range
				if (endRange >= 0 && _ranges[endRange].End > endItemIndex)
				{
					IntRange range = _ranges[endRange];
					range.Start = endItemIndex + 1;
					_ranges[endRange] = range;
					endRange--;
				}
				else if (endRange < 0)
				{
					// or one before the next larger, e.g. if there are 5-6 and 9-10, search for 7 to 8 would return 6 and we want to remove 5-6
					endRange = (~endRange) - 1;
				}

				// now we should have ranges that fall within the search which we can remove
				if (startRange <= endRange)
					this._ranges.RemoveRange(startRange, (endRange - startRange) + 1);
			}

			_itemCount = DirtyItemCount;
		}
		#endregion //RemoveRange

		#endregion // Methods
	}
}
