/*
 * Holds the rows or columns that a custom view hides on one worksheet, in ascending index order
 * and without duplicates. The row and column subclasses supply how an index maps to an item and
 * how a run of indexes is written. CreateNamedReference merges consecutive indexes into those runs
 * to build the hidden named reference that a file stores them in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The rows or columns of a worksheet that a custom view hides.
	/// </summary>
	public abstract class HiddenRowColumnCollection<T> : IEnumerable<T> where T : RowColumnBase
	{
		private readonly CustomView _customView;
		private readonly Worksheet _worksheet;
		private readonly List<T> _items = new List<T>();

		internal HiddenRowColumnCollection(CustomView customView, Worksheet worksheet)
		{
			_customView = customView;
			_worksheet = worksheet;
		}

		public Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public void Add(T item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			// Items from another worksheet are rejected, since the name built later refers only to
			// this collection's sheet.
			if (item.Worksheet != _worksheet)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_HiddenItemWrongWorksheet"), "item");
			if (_items.Contains(item))
				return;

			// Inserting before the first item with a greater Index keeps the list sorted: with
			// indexes 2 and 5 stored, adding 3 finds position 1 and gives 2, 3, 5, and when no
			// index is greater the item goes at the end.
			int index = _items.FindIndex(i => i.Index > item.Index);
			if (index < 0)
				_items.Add(item);
			else
				_items.Insert(index, item);
		}

		// Adds the items firstIndex..lastIndex.
		internal void AddRange(int firstIndex, int lastIndex)
		{
			for (int i = firstIndex; i <= lastIndex; i++)
				this.Add(this.GetItem(i));
		}

		internal abstract T GetItem(int index);

		internal abstract string NameSuffix { get; }

		// The text of the runs of consecutive items, e.g. "$2:$4,$7:$7" or "$B:$C".
		internal abstract string GetRangeText(int firstIndex, int lastIndex);

		// The hidden name a file keeps the items in ("Z_{view id}_.wvu.Rows" / ".Cols").
		internal NamedReference CreateNamedReference()
		{
			// When nothing is hidden, no name is created and null is returned.
			if (_items.Count == 0)
				return null;

			string sheetReference = Utilities.CreateReferenceString(null, _worksheet.Name);
			List<string> parts = new List<string>();
			int start = _items[0].Index, previous = start;
			// The loop runs one past the last item so that the final run is flushed too: indexes
			// 1, 2, 3, 6 give the runs 1..3 and 6..6, each prefixed with the sheet reference.
			for (int i = 1; i <= _items.Count; i++)
			{
				if (i < _items.Count && _items[i].Index == previous + 1)
				{
					previous = _items[i].Index;
					continue;
				}

				parts.Add(sheetReference + this.GetRangeText(start, previous));
				if (i < _items.Count)
					start = previous = _items[i].Index;
			}

			Workbook workbook = _worksheet.Workbook;
			NamedReference reference = new NamedReference(workbook.NamedReferences, _worksheet, true);
			reference.IsInitializing = true;
			// The view's Id is written in hyphenated form, with the hyphens turned into
			// underscores and the letters upper-cased.
			reference.SetNameInternal(string.Format(CultureInfo.InvariantCulture, "Z_{0}_.wvu.{1}", _customView.Id.ToString("D").Replace("-", "_").ToUpper(CultureInfo.InvariantCulture), this.NameSuffix), false);
			// The formula is parsed in A1 mode with the invariant culture, which matches the
			// comma-joined text built above.
			reference.SetFormula("=" + string.Join(",", parts), CellReferenceMode.A1, CultureInfo.InvariantCulture);
			reference.IsInitializing = false;
			return reference;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	/// <summary>
	/// The rows a custom view hides.
	/// </summary>
	public class HiddenRowCollection : HiddenRowColumnCollection<WorksheetRow>
	{
		internal HiddenRowCollection(CustomView customView, Worksheet worksheet)
			: base(customView, worksheet)
		{
		}

		internal override WorksheetRow GetItem(int index)
		{
			return this.Worksheet.Rows[index];
		}

		internal override string NameSuffix
		{
			get { return "Rows"; }
		}

		internal override string GetRangeText(int firstIndex, int lastIndex)
		{
			// Indexes are zero-based while A1 row numbers start at 1, so the indexes 1..3 become
			// $2:$4.
			return "$" + (firstIndex + 1).ToString(CultureInfo.InvariantCulture) + ":$" + (lastIndex + 1).ToString(CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// The columns a custom view hides.
	/// </summary>
	public class HiddenColumnCollection : HiddenRowColumnCollection<WorksheetColumn>
	{
		internal HiddenColumnCollection(CustomView customView, Worksheet worksheet)
			: base(customView, worksheet)
		{
		}

		internal override WorksheetColumn GetItem(int index)
		{
			return this.Worksheet.Columns[index];
		}

		internal override string NameSuffix
		{
			get { return "Cols"; }
		}

		internal override string GetRangeText(int firstIndex, int lastIndex)
		{
			return "$" + Utilities.GetColumnString(firstIndex) + ":$" + Utilities.GetColumnString(lastIndex);
		}
	}
}
