/*
 * Keeps a flat list of (region address, item) pairs for one worksheet, and answers each lookup by
 * scanning every pair with a predicate over the address. Add appends in insertion order and
 * accepts duplicates, while Remove drops only the first pair holding that exact item instance. A
 * lookup returns a Result that wraps a list only when something matched, and the shared Empty
 * value otherwise.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Items kept with the region of cells each covers, looked up by the cells, rows or columns
	/// they touch.
	/// </summary>
	internal class RegionLookupTable<TValue> where TValue : class
	{
		private readonly Worksheet _worksheet;
		private readonly List<KeyValuePair<WorksheetRegionAddress, TValue>> _items = new List<KeyValuePair<WorksheetRegionAddress, TValue>>();

		public RegionLookupTable(Worksheet worksheet)
		{
			_worksheet = worksheet;
		}

		public void Add(WorksheetRegion region, TValue item)
		{
			this.Add(region.Address, item);
		}

		public void Add(WorksheetRegionAddress address, TValue item)
		{
			_items.Add(new KeyValuePair<WorksheetRegionAddress, TValue>(address, item));
		}

		public bool Remove(TValue item)
		{
			// Matches by reference, so an equal but distinct item is not removed.
			int index = _items.FindIndex(p => object.ReferenceEquals(p.Value, item));
			if (index < 0)
				return false;
			_items.RemoveAt(index);
			return true;
		}

		public Result GetItemsContainingCell(int rowIndex, short columnIndex)
		{
			return this.Find(a => a.Contains(rowIndex, columnIndex));
		}

		public Result GetItemsIntersectingWithRows(int firstRow, int lastRow)
		{
			return this.Find(a => a.IntersectsWithRows(firstRow, lastRow));
		}

		public Result GetItemsIntersectingWithColumns(int firstColumn, int lastColumn)
		{
			// The column bounds are cast to short for the address test.
			return this.Find(a => a.IntersectsWithColumns((short)firstColumn, (short)lastColumn));
		}

		private Result Find(Predicate<WorksheetRegionAddress> match)
		{
			// The list is only created on the first match, so a lookup that finds nothing
			// allocates nothing.
			List<TValue> found = null;
			foreach (KeyValuePair<WorksheetRegionAddress, TValue> pair in _items)
			{
				if (!match(pair.Key))
					continue;
				if (found == null)
					found = new List<TValue>();
				found.Add(pair.Value);
			}
			return found == null ? Result.Empty : new Result(found);
		}

		/// <summary>
		/// The items found by a lookup.
		/// </summary>
		internal struct Result : IDisposable
		{
			public static readonly Result Empty = new Result(null);

			private readonly List<TValue> _items;

			public Result(List<TValue> items)
			{
				_items = items;
			}

			public bool HasItems
			{
				get { return _items != null && _items.Count > 0; }
			}

			public List<TValue> Items
			{
				// On an empty result this returns a new empty list on each call, and anything
				// added to it is not kept.
				get { return _items ?? new List<TValue>(); }
			}

			public void Dispose()
			{
			}
		}
	}
}
