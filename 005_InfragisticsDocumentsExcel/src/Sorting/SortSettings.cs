using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Sorting
{
	#region SortSettings<T>

	/// <summary>
	/// The sort options and the ordered sort conditions of a sort region (a worksheet region, the
	/// filter region of a worksheet, or a table). The keys identify the column (or row) of the
	/// region a condition applies to.
	/// </summary>
	public class SortSettings<T> where T : class, ISortable
	{
		private readonly ISortSettingsOwner _owner;
		private readonly SortConditionCollection<T> _sortConditions;
		private bool _caseSensitive;
		private SortMethod _sortMethod;

		internal SortSettings(ISortSettingsOwner owner, Action<T> validateItem)
		{
			_owner = owner;
			_sortConditions = new SortConditionCollection<T>(this, validateItem);
		}

		#region Properties

		/// <summary>Whether text is compared with case (lower case before upper case).</summary>
		public bool CaseSensitive
		{
			get { return _caseSensitive; }
			set
			{
				if (_caseSensitive == value)
					return;

				_caseSensitive = value;
				this.OnSortSettingsModified();
			}
		}

		/// <summary>The ordered conditions.</summary>
		public SortConditionCollection<T> SortConditions
		{
			get { return _sortConditions; }
		}

		/// <summary>How text of East Asian languages is ordered.</summary>
		internal SortMethod SortMethod
		{
			get { return _sortMethod; }
			set
			{
				if (_sortMethod == value)
					return;

				Utilities.VerifyEnumValue(value);
				_sortMethod = value;
				this.OnSortSettingsModified();
			}
		}

		internal bool HasAlternateSortMethod
		{
			get { return _sortMethod != SortMethod.Default; }
		}

		/// <summary>Whether there is anything to save (the sortState element is left out otherwise).</summary>
		internal bool HasData
		{
			get { return _sortConditions.Count > 0; }
		}

		internal ISortSettingsOwner Owner
		{
			get { return _owner; }
		}

		/// <summary>Whether rows (by the values of columns) or columns (by the values of rows) are ordered.</summary>
		internal virtual WorksheetSortType SortTypeInternal
		{
			get { return WorksheetSortType.Rows; }
		}

		#endregion Properties

		#region Methods

		/// <summary>Copies the options (not the conditions) of another settings object.</summary>
		internal void InitializeFrom(SortSettings<T> source)
		{
			if (source == null)
				return;

			_caseSensitive = source._caseSensitive;
			_sortMethod = source._sortMethod;
		}

		internal virtual void OnSortSettingsModified()
		{
			if (_owner != null)
				_owner.OnSortSettingsModified();
		}

		/// <summary>
		/// Orders the rows (or columns) of the owner's sort region by the conditions. The values,
		/// formulas (whose relative references move with them) and formats of the cells are moved.
		/// </summary>
		internal void ReapplySortConditionsToCells()
		{
			if (_owner == null || _sortConditions.Count == 0)
				return;

			WorksheetRegion region = _owner.SortRegion;
			if (region == null)
				return;

			Worksheet worksheet = region.Worksheet;
			if (worksheet == null)
				return;

			bool sortRows = this.SortTypeInternal == WorksheetSortType.Rows;
			int firstRow = region.FirstRow;
			int lastRow = region.LastRow;
			int firstColumn = region.FirstColumn;
			int lastColumn = region.LastColumn;

			int first = sortRows ? firstRow : firstColumn;
			int last = sortRows ? lastRow : lastColumn;
			if (last <= first)
				return;

			SortOperation operation = new SortOperation(this, worksheet);

			// Positions of the items in the sort order; a stable sort keeps the original order of
			// items the conditions don't tell apart.
			List<int> order = new List<int>(last - first + 1);
			for (int i = first; i <= last; i++)
				order.Add(i);

			List<KeyValuePair<T, SortCondition>> conditions = new List<KeyValuePair<T, SortCondition>>(_sortConditions);

			Comparison<int> comparison = delegate (int x, int y)
			{
				foreach (KeyValuePair<T, SortCondition> entry in conditions)
				{
					int offset = entry.Key.Index;
					int result;
					if (sortRows)
					{
						short column = (short)(firstColumn + offset);
						result = entry.Value.CompareCells<T>(operation, x, y, column, column);
					}
					else
					{
						int row = firstRow + offset;
						result = entry.Value.CompareCells<T>(operation, row, row, (short)x, (short)y);
					}

					if (result != 0)
						return result;
				}

				return x.CompareTo(y);
			};

			order.Sort(comparison);

			bool changed = false;
			for (int i = 0; i < order.Count; i++)
			{
				if (order[i] != first + i)
				{
					changed = true;
					break;
				}
			}

			if (changed == false)
				return;

			// Snapshot the cells before any is overwritten.
			int crossFirst = sortRows ? firstColumn : firstRow;
			int crossLast = sortRows ? lastColumn : lastRow;
			int itemCount = last - first + 1;
			int crossCount = crossLast - crossFirst + 1;

			object[,] values = new object[itemCount, crossCount];
			WorksheetCellFormatData[,] formats = new WorksheetCellFormatData[itemCount, crossCount];

			for (int item = 0; item < itemCount; item++)
			{
				for (int cross = 0; cross < crossCount; cross++)
				{
					int rowIndex = sortRows ? first + item : crossFirst + cross;
					short columnIndex = (short)(sortRows ? crossFirst + cross : first + item);
					WorksheetRow row = worksheet.Rows[rowIndex];

					object raw = row.GetCellValueRaw(columnIndex);
					if (raw is ArrayInteriorFormula || raw is ArrayFormula || raw is DataTableInteriorFormula || raw is WorksheetDataTable)
						throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_SortRegionContainsArrayFormula"));

					values[item, cross] = raw;

					WorksheetCellFormatData format = worksheet.GetCellFormatElementReadOnly(row, columnIndex);
					if (format != null)
					{
						WorksheetCellFormatData copy = worksheet.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.CellFormat);
						copy.SetFormatting(format);
						formats[item, cross] = copy;
					}
				}
			}

			for (int target = 0; target < itemCount; target++)
			{
				int source = order[target] - first;
				if (source == target)
					continue;

				for (int cross = 0; cross < crossCount; cross++)
				{
					int targetRowIndex = sortRows ? first + target : crossFirst + cross;
					short targetColumnIndex = (short)(sortRows ? crossFirst + cross : first + target);
					int sourceRowIndex = sortRows ? first + source : crossFirst + cross;
					short sourceColumnIndex = (short)(sortRows ? crossFirst + cross : first + source);

					WorksheetRow targetRow = worksheet.Rows[targetRowIndex];
					object value = values[source, cross];

					Formula formula = value as Formula;
					if (formula != null)
					{
						formula.ApplyTo(worksheet.Rows[sourceRowIndex], sourceColumnIndex, targetRow, targetColumnIndex, ApplyFormulaFlags.None);
					}
					else
					{
						// A shared string gets a reference for its new cell (the cell it replaces
						// drops one), unless it is already there.
						StringElement element = value as StringElement;
						if (element != null && worksheet.Workbook != null &&
							object.ReferenceEquals(targetRow.GetCellValueRaw(targetColumnIndex), element) == false)
						{
							value = GenericCacheElement.FindExistingOrAddToCache(element, worksheet.Workbook.SharedStringTable);
						}

						targetRow.SetCellValueRaw(targetColumnIndex, value, true);
					}

					WorksheetCellFormatData format = formats[source, cross];
					if (format != null)
						targetRow.GetCellFormatInternal(targetColumnIndex, true).SetFormatting(format);
				}
			}
		}

		#endregion Methods

		#region SortOperation

		/// <summary>The data the conditions compare cells with while one sort runs.</summary>
		internal sealed class SortOperation
		{
			private readonly SortSettings<T> _settings;
			private readonly Worksheet _worksheet;
			private readonly CultureInfo _culture;
			private readonly Dictionary<long, object> _values = new Dictionary<long, object>();

			internal SortOperation(SortSettings<T> settings, Worksheet worksheet)
			{
				_settings = settings;
				_worksheet = worksheet;

				CultureInfo culture = settings.Owner == null ? null : settings.Owner.Culture;
				if (culture == null && worksheet.Workbook != null)
					culture = worksheet.Workbook.CultureResolved;
				_culture = culture ?? CultureInfo.CurrentCulture;
			}

			internal Workbook Workbook
			{
				get { return _worksheet.Workbook; }
			}

			internal Worksheet Worksheet
			{
				get { return _worksheet; }
			}

			internal object GetCellValue(int rowIndex, short columnIndex)
			{
				long key = ((long)rowIndex << 16) | (ushort)columnIndex;
				object value;
				if (_values.TryGetValue(key, out value) == false)
				{
					value = _worksheet.Rows[rowIndex].GetCellValue(columnIndex);
					FormattedString fs = value as FormattedString;
					if (fs != null)
						value = fs.UnformattedString;

					_values[key] = value;
				}
				return value;
			}

			internal string GetCellText(int rowIndex, short columnIndex)
			{
				return _worksheet.Rows[rowIndex].GetCellTextInternal(columnIndex, TextFormatMode.IgnoreCellWidth);
			}

			internal CellFill GetCellFill(int rowIndex, short columnIndex)
			{
				WorksheetCellFormatData format = _worksheet.GetCellFormatElementReadOnly(_worksheet.Rows[rowIndex], columnIndex);
				CellFill fill = format == null ? null : format.FillResolved;
				return fill ?? CellFill.NoColor;
			}

			internal WorkbookColorInfo GetCellFontColor(int rowIndex, short columnIndex)
			{
				WorksheetCellFormatData format = _worksheet.GetCellFormatElementReadOnly(_worksheet.Rows[rowIndex], columnIndex);
				WorkbookColorInfo color = format == null ? null : format.FontColorInfoResolved;
				return color ?? WorkbookColorInfo.Automatic;
			}

			internal CellConditionalFormat GetConditionalFormat(int rowIndex, short columnIndex)
			{
				return _worksheet.GetCellConditionalFormat(rowIndex, columnIndex);
			}

			/// <summary>
			/// Ascending order of Excel: numbers (and dates), then text, then logical values
			/// (FALSE before TRUE), then errors.
			/// </summary>
			internal int CompareValues(object x, object y)
			{
				int rankX = GetRank(x);
				int rankY = GetRank(y);
				if (rankX != rankY)
					return rankX.CompareTo(rankY);

				switch (rankX)
				{
					case 0:
						return ToDouble(x).CompareTo(ToDouble(y));

					case 1:
						{
							string textX = Convert.ToString(x, _culture);
							string textY = Convert.ToString(y, _culture);
							CompareOptions options = _settings.CaseSensitive ? CompareOptions.None : CompareOptions.IgnoreCase;
							if (_settings.SortMethod == SortMethod.Stroke)
								options |= CompareOptions.StringSort;
							return _culture.CompareInfo.Compare(textX, textY, options);
						}

					case 2:
						return ((bool)x).CompareTo((bool)y);

					default:
						return 0;
				}
			}

			private int GetRank(object value)
			{
				if (value is bool)
					return 2;
				if (value is ErrorValue)
					return 3;
				if (value is string || value is char)
					return 1;
				if (value is DateTime || value is TimeSpan || value is IConvertible)
					return 0;
				return 1;
			}

			private double ToDouble(object value)
			{
				if (value is DateTime)
				{
					double? d = CalcEngine.ExcelCalcValue.DateTimeToExcelDate(_worksheet.Workbook, (DateTime)value);
					return d.GetValueOrDefault();
				}

				if (value is TimeSpan)
					return ((TimeSpan)value).TotalDays;

				try
				{
					return Convert.ToDouble(value, CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					return 0;
				}
			}
		}

		#endregion SortOperation
	}

	#endregion SortSettings<T>

	#region SortConditionCollection<T>

	/// <summary>
	/// The ordered sort conditions of a <see cref="SortSettings{T}"/>; the first condition has the
	/// highest priority. A column may have several conditions when they are allowed together
	/// (for example different fill colors).
	/// </summary>
	public class SortConditionCollection<T> : IEnumerable<KeyValuePair<T, SortCondition>> where T : class, ISortable
	{
		private readonly SortSettings<T> _owner;
		private readonly Action<T> _validateItem;
		private readonly List<KeyValuePair<T, SortCondition>> _items = new List<KeyValuePair<T, SortCondition>>();

		internal SortConditionCollection(SortSettings<T> owner, Action<T> validateItem)
		{
			_owner = owner;
			_validateItem = validateItem;
		}

		/// <summary>The number of conditions.</summary>
		public int Count
		{
			get { return _items.Count; }
		}

		/// <summary>The condition at the index.</summary>
		public KeyValuePair<T, SortCondition> this[int index]
		{
			get { return _items[index]; }
		}

		/// <summary>The first condition of the column (or row), or null.</summary>
		public SortCondition this[T sortable]
		{
			get
			{
				int index = this.IndexOf(sortable);
				return index < 0 ? null : _items[index].Value;
			}
		}

		/// <summary>Adds a condition with the lowest priority.</summary>
		public void Add(T sortable, SortCondition sortCondition)
		{
			this.Insert(_items.Count, sortable, sortCondition);
		}

		internal void Add(T sortable, SortCondition sortCondition, bool notifyOwner)
		{
			this.InsertHelper(_items.Count, sortable, sortCondition, notifyOwner);
		}

		internal void AddRange(IEnumerable<KeyValuePair<T, SortCondition>> entries)
		{
			bool added = false;
			foreach (KeyValuePair<T, SortCondition> entry in entries)
			{
				this.InsertHelper(_items.Count, entry.Key, entry.Value, false);
				added = true;
			}

			if (added)
				this.OnModified();
		}

		/// <summary>Inserts a condition at the priority index.</summary>
		public void Insert(int index, T sortable, SortCondition sortCondition)
		{
			this.InsertHelper(index, sortable, sortCondition, true);
		}

		private void InsertHelper(int index, T sortable, SortCondition sortCondition, bool notifyOwner)
		{
			if (sortable == null)
				throw new ArgumentNullException("sortable");

			if (sortCondition == null)
				throw new ArgumentNullException("sortCondition");

			if (index < 0 || _items.Count < index)
				throw new ArgumentOutOfRangeException("index");

			if (_validateItem != null)
				_validateItem(sortable);

			// A column takes a condition only when it is allowed with the column's other ones;
			// a condition that isn't replaces them.
			for (int i = _items.Count - 1; i >= 0; i--)
			{
				KeyValuePair<T, SortCondition> existing = _items[i];
				if (object.Equals(existing.Key, sortable) == false)
					continue;

				if (object.ReferenceEquals(existing.Value, sortCondition))
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_SortConditionAlreadyInCollection"), "sortCondition");

				if (existing.Value.IsAllowedWith(sortCondition) == false || sortCondition.IsAllowedWith(existing.Value) == false)
				{
					_items.RemoveAt(i);
					if (i < index)
						index--;
				}
			}

			_items.Insert(index, new KeyValuePair<T, SortCondition>(sortable, sortCondition));

			if (notifyOwner)
				this.OnModified();
		}

		/// <summary>Removes the conditions of the column (or row); true if there were any.</summary>
		public bool Remove(T sortable)
		{
			if (this.RemoveNoUndo(sortable) == false)
				return false;

			this.OnModified();
			return true;
		}

		internal bool RemoveNoUndo(T sortable)
		{
			int removed = _items.RemoveAll(e => object.Equals(e.Key, sortable));
			return removed > 0;
		}

		/// <summary>Removes the condition at the index.</summary>
		public void RemoveAt(int index)
		{
			_items.RemoveAt(index);
			this.OnModified();
		}

		/// <summary>Removes all the conditions.</summary>
		public void Clear()
		{
			if (_items.Count == 0)
				return;

			_items.Clear();
			this.OnModified();
		}

		internal void ClearNoUndo()
		{
			_items.Clear();
		}

		/// <summary>Whether the column (or row) has a condition.</summary>
		public bool Contains(T sortable)
		{
			return this.IndexOf(sortable) >= 0;
		}

		/// <summary>The priority index of the column's (or row's) first condition, or -1.</summary>
		public int IndexOf(T sortable)
		{
			for (int i = 0; i < _items.Count; i++)
			{
				if (object.Equals(_items[i].Key, sortable))
					return i;
			}
			return -1;
		}

		private void OnModified()
		{
			if (_owner != null)
				_owner.OnSortSettingsModified();
		}

		/// <summary>Enumerates the conditions by priority.</summary>
		public IEnumerator<KeyValuePair<T, SortCondition>> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	#endregion SortConditionCollection<T>
}
