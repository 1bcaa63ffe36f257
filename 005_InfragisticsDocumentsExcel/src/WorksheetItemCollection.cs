using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The base of the row and column collections of a worksheet: items are created when they are
	/// first asked for and kept by index.
	/// </summary>
	public abstract class WorksheetItemCollection<T> : IEnumerable<T>, ILoadOnDemandTreeOwner<T>
		where T : class
	{
		private readonly Worksheet _worksheet;
		private readonly LoadOnDemandTree<T> _items;

		internal WorksheetItemCollection(Worksheet worksheet, int maxCount)
		{
			_worksheet = worksheet;
			_items = new LoadOnDemandTree<T>(this, Workbook.MaxExcel2007RowCount);
		}

		#region Properties

		internal Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		/// <summary>The number of items the collection can hold in the workbook's format.</summary>
		protected internal abstract int MaxCount { get; }

		// The number of items that exist.
		internal int Count
		{
			get
			{
				int count = 0;
				foreach (T item in _items.GetItemsInRange(0, this.MaxCount - 1, true))
					count++;
				return count;
			}
		}

		// The index of the last item read from a file.
		internal int LastLoadedIndex { get; set; } = -1;

		#endregion // Properties

		#region Methods

		internal T InternalIndexer(int index)
		{
			if (index < 0 || this.MaxCount <= index)
				this.ThrowIndexOutOfRangeException(index);

			return _items.GetItem(index, true);
		}

		// The item of the index when it exists, without creating it.
		internal T GetIfCreated(int index)
		{
			if (index < 0 || this.MaxCount <= index)
				return null;

			return _items.GetItem(index, false);
		}

		internal IEnumerable<T> GetTreeItemsInRange(int startIndex, int endIndex, bool enumerateForwards)
		{
			return _items.GetItemsInRange(startIndex, Math.Min(endIndex, this.MaxCount - 1), enumerateForwards);
		}

		internal virtual IEnumerable<T> GetItemsInRange(int startIndex, int endIndex, bool enumerateForwards)
		{
			return this.GetTreeItemsInRange(startIndex, endIndex, enumerateForwards);
		}

		internal virtual IEnumerator<T> GetEnumeratorHelper()
		{
			return this.GetItemsInRange(0, this.MaxCount - 1, true).GetEnumerator();
		}

		internal abstract T CreateValue(int index);

		internal abstract int GetItemIndex(T item);

		internal abstract void InitializeItemIndex(T item, int index, bool applyingChangesToTree);

		internal abstract bool IsItemStillValid(T item);

		internal virtual void ThrowIndexOutOfRangeException(int index)
		{
			throw new ArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));
		}

		internal virtual void OnCurrentFormatChanged()
		{
		}

		internal virtual void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat)
		{
		}

		// Moves the items of startIndex..endIndex by the amount; the items pushed out are returned.
		internal List<T> ShiftItems(int startIndex, int endIndex, int amount)
		{
			return _items.Shift(startIndex, endIndex, amount);
		}

		// Items at or after the index move up by count (an insertion).
		internal void InsertItems(int index, int count)
		{
			List<T> dropped = _items.Shift(index, this.MaxCount - 1, count);
			foreach (T item in dropped)
				this.OnItemDropped(item);
		}

		// The items index..index+count-1 go and the items after them move down.
		internal void RemoveItems(int index, int count)
		{
			foreach (T item in new List<T>(_items.GetItemsInRange(index, index + count - 1, true)))
			{
				_items.Remove(this.GetItemIndex(item));
				this.OnItemDropped(item);
			}
			_items.Shift(index + count, this.MaxCount - 1, -count);
		}

		internal virtual void OnItemDropped(T item)
		{
		}

		internal void RemoveItem(int index)
		{
			_items.Remove(index);
		}

		// Throws the error of a shift of cells that could not be done.
		internal void ProcessCellShiftResult(CellShiftResult result)
		{
			switch (result)
			{
				case CellShiftResult.Success:
					return;
				case CellShiftResult.ErrorLossOfData:
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ShiftLossOfData"));
				case CellShiftResult.ErrorLossOfObject:
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ShiftLossOfObject"));
				case CellShiftResult.ErrorSplitTable:
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ShiftSplitTable"));
				case CellShiftResult.ErrorSplitFilterArea:
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ShiftSplitFilterArea"));
				case CellShiftResult.ErrorSplitMergedRegion:
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ShiftSplitMergedRegion"));
				default:
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ShiftSplitBlockingValue"));
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			return this.GetEnumeratorHelper();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumeratorHelper();
		}

		#endregion // Methods

		#region ILoadOnDemandTreeOwner<T>

		T ILoadOnDemandTreeOwner<T>.CreateValue(int index)
		{
			return this.CreateValue(index);
		}

		int ILoadOnDemandTreeOwner<T>.GetItemIndex(T item)
		{
			return this.GetItemIndex(item);
		}

		void ILoadOnDemandTreeOwner<T>.InitializeItemIndex(T item, int index, bool applyingChangesToTree)
		{
			this.InitializeItemIndex(item, index, applyingChangesToTree);
		}

		bool ILoadOnDemandTreeOwner<T>.IsItemStillValid(T item)
		{
			return this.IsItemStillValid(item);
		}

		#endregion // ILoadOnDemandTreeOwner<T>
	}
}
