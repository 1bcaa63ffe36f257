#region Using directives

using Infragistics.Documents.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

#endregion // Using directives

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A collection of <see cref="Sheet"/> instances that compose the workbook.
	/// </summary>
	[DebuggerDisplay("Count = {Count}")]
	public sealed class SheetCollection : IList<Sheet>
	{
		#region Member Variables

		private List<Sheet> sheets;
		private Workbook workbook;

		#endregion // Member Variables

		// static initializer
		static SheetCollection() { }

		/// <summary>
		/// The owning workbook supplies new sheet ids, name validation, the culture used for name
		/// lookups, and the add, move and remove notifications, so it must be set before any other
		/// member is used.
		/// </summary>
		internal SheetCollection(Workbook parentWorkbook)
		{
			this.workbook = parentWorkbook;
			this.sheets = new List<Sheet>();
		}

		#region IList<T> Members

		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		void ICollection<Sheet>.Add(Sheet item)
		{
			// A sheet needs a name, an id and a type, and sheets are only ever built inside
			// Insert, so an externally created Sheet can never be added; this member always
			// throws.
			throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_CantAddWorksheet"));
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		void ICollection<Sheet>.Clear()
		{
			this.Clear();
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		bool ICollection<Sheet>.Contains(Sheet item)
		{
			return this.Contains(item);
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		void ICollection<Sheet>.CopyTo(Sheet[] array, int arrayIndex)
		{
			this.sheets.CopyTo(array, arrayIndex);
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		int ICollection<Sheet>.Count
		{
			get
			{
				return this.Count;
			}
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		bool ICollection<Sheet>.IsReadOnly
		{
			get
			{
				// Clear and Remove work through this interface even though Add, Insert and the
				// indexer setter throw, so the collection is reported as writable.
				return false;
			}
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		bool ICollection<Sheet>.Remove(Sheet item)
		{
			return this.Remove(item);
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		IEnumerator<Sheet> IEnumerable<Sheet>.GetEnumerator()
		{
			// This enumerates the live list, so adding, removing or moving a sheet during
			// enumeration makes the next MoveNext throw InvalidOperationException.
			return this.sheets.GetEnumerator();
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.sheets.GetEnumerator();
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		void IList<Sheet>.Insert(int index, Sheet item)
		{
			// Insert always throws for the same reason as Add: sheets are only created by
			// Insert(int, string, ushort, SheetType).
			throw new NotSupportedException();
		}
		/// <summary>
		/// Internal only. Do not call. Explicit implementation for backwards compatibility.
		/// </summary>
		Sheet IList<Sheet>.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		#endregion // IList<T> Members

		/// <summary>
		/// Adds a new sheet to the collection
		/// </summary>
		/// <param name="name">Sheet name</param>
		/// <param name="type">Sheet type</param>
		/// <returns>Sheet</returns>
		public Sheet Add(string name, SheetType type)
		{
			// The public overload takes a fresh id from the workbook; the internal one lets a
			// caller pass a specific id.
			return this.Add(name, this.workbook.GetNewSheetId(), type);
		}

		internal Sheet Add(string name, ushort sheetId, SheetType type)
		{
			// Passing Count as the index appends the sheet at the end.
			return this.Insert(this.sheets.Count, name, sheetId, type);
		}

		/// <summary>
		/// Clears the collection
		/// </summary>
		public void Clear()
		{
			// Walks backward so each removal leaves the indexes still to be visited unchanged.
			// Every sheet still goes through the full removal path, so the workbook is notified
			// once per sheet.
			for (int i = this.sheets.Count - 1; i >= 0; i--)
			{
				this.RemoveAtInternal(i, false);
			}

			// Invalidate worksheet cache
			this.workbook.Worksheets.DirtyWorksheetCache();
		}
		/// <summary>
		/// Clears all worksheets from the collection
		/// </summary>
		internal void ClearWorksheets()
		{
			bool removed = false;
			// Walks backward for the same reason as Clear. Only worksheets are removed, and the
			// remaining sheets keep their relative order.
			for (int i = this.sheets.Count - 1; i >= 0; i--)
			{
				Sheet sheet = this.sheets[i];
				if (sheet.Type == SheetType.Worksheet)
				{
					removed = true;
					this.RemoveAtInternal(i, false);
				}
			}
		}
		/// <summary>
		/// Determines whether a sheet is contained in the collection
		/// </summary>
		/// <param name="sheet">The sheet to look for in the collection</param>
		/// <returns>True if the collection contains the sheet, false otherwise</returns>
		public bool Contains(Sheet sheet)
		{
			return this.sheets.Contains(sheet);
		}
		/// <summary>
		/// Returns true if a sheet with the specified name exists in the collection.
		/// </summary>
		/// <param name="name">Case insensitive name of the sheet to find</param>
		/// <returns>True if found</returns>
		public bool Exists(string name)
		{
			foreach (Sheet sheet in this.sheets)
			{
				// The comparison ignores case under the workbook's resolved culture, so whether
				// two names match depends on that culture. An empty collection returns false.
				if (0 == StringUtilities.StringCompare(sheet.Name, name, this.workbook.CultureResolved, System.Globalization.CompareOptions.IgnoreCase))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Determines the position of a sheet within the collection
		/// </summary>
		/// <param name="sheet">The sheet to look for in the collection</param>
		/// <returns>An Int32 containing the index where the sheet appears in the collection</returns>
		public int IndexOf(Sheet sheet)
		{
			return this.sheets.IndexOf(sheet);
		}
		/// <summary>
		/// Inserts a sheet at a specific position within the collection
		/// </summary>
		/// <param name="newIndex">The position in the collection where the sheet will be inserted</param>
		/// <param name="name">The name of the sheet</param>
		/// <param name="sheetId">The unique id for the sheet</param>
		/// <param name="type">The type of sheet to insert</param>
		/// <returns>The newly inserted and named sheet</returns>
		internal Sheet Insert(int newIndex, string name, ushort sheetId, SheetType type)
		{
			// Both name checks run before a sheet object is created, so an invalid name throws and
			// leaves the collection unchanged.
			Sheet.VerifyNameIsValid(name, "name");
			this.workbook.VerifySheetName(null, name, "name");

			Sheet sheet;

			switch (type)
			{
				case SheetType.Worksheet:
					sheet = new Worksheet(name, workbook, sheetId);
					break;
				case SheetType.Chartsheet:
					// The chart support check is skipped while the workbook is loading, and it
					// runs only for chartsheets.
					if (false == this.workbook.IsLoading)
						this.workbook.VerifyChartSupport();
					sheet = new Chartsheet(name, workbook, sheetId);
					break;
				default:
					// Any other SheetType value throws before the collection is touched.
					throw new System.ComponentModel.InvalidEnumArgumentException("type", (int)type, typeof(SheetType));
			}

			// The index is not checked here. A value above Count makes List.Insert throw
			// ArgumentOutOfRangeException after the sheet object has been built.
			this.InternalAdd(sheet, newIndex);
			return sheet;
		}
		private void InternalAdd(Sheet sheet, int index)
		{
			// The sheet is in the list before the cache is dirtied and OnSheetAdded runs, so
			// handlers already see it in its final position.
			this.sheets.Insert(index, sheet);

			// If the inserted sheet is a worksheet, invalidate the worksheet cache
			if (sheet.Type == SheetType.Worksheet)
				this.workbook.Worksheets.DirtyWorksheetCache();

			int worksheetIndex = sheet.WorksheetIndex;
			workbook.OnSheetAdded(sheet);
		}

		/// <summary>
		/// newIndex is a position in the list after the sheet has been taken out. For example, with
		/// four sheets, moving index 0 to newIndex 3 makes it the last sheet.
		/// </summary>
		internal void MoveSheet(int index, int newIndex)
		{
			Sheet sheet = this.sheets[index];
			// This is read before the list changes because OnSheetMoved is given the index from
			// before the move.
			int previousIndex = sheet.WorksheetIndex;
			this.sheets.RemoveAt(index);

			// If the removed sheet is a worksheet, invalidate the worksheet cache
			if (sheet.Type == SheetType.Worksheet)
				this.workbook.Worksheets.DirtyWorksheetCache();

			this.sheets.Insert(newIndex, sheet);

			// If the inserted sheet is a worksheet, invalidate the worksheet cache
			if (sheet.Type == SheetType.Worksheet)
				this.workbook.Worksheets.DirtyWorksheetCache();

			int worksheetIndex = sheet.WorksheetIndex;
			workbook.OnSheetMoved( sheet, previousIndex );
		}

		/// <summary>
		/// Removes a specific sheet from the collection. The specified sheet must not be the
		/// only visible sheet in the collection.
		/// </summary>
		/// <param name="sheet">The sheet to remove</param>
		/// <returns>True if the item is removed, or false if <paramref name="sheet"/> is not in the collection</returns>
		/// <exception cref="System.InvalidOperationException">If <paramref name="sheet"/> is the only visible sheet in the collection</exception>
		public bool Remove(Sheet sheet)
		{
			// A sheet that is not in the collection returns false and changes nothing.
			int index = this.sheets.IndexOf(sheet);
			if (index < 0)
				return false;

			this.RemoveAt(index);
			return true;
		}
		/// <summary>
		/// Removes the sheet at the specified index. The sheet must not be the
		/// only visible sheet in the collection.
		/// </summary>
		/// <param name="index">The zero-based index of the sheet to remove</param>
		public void RemoveAt(int index)
		{
			// The explicit bounds check raises the library's own localized exception instead of
			// the one List would throw.
			if (index < 0 || this.Count <= index)
				throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));

			this.RemoveAtInternal(index, true);
		}
		private void RemoveAtInternal(int index, bool raiseChangeEvents)
		{
			Sheet sheet = this.sheets[index];
			// This is captured before removal because OnSheetRemoved receives the worksheet index
			// the sheet had while it was still in the list.
			int worksheetIndex = sheet.WorksheetIndex;
			this.sheets.RemoveAt(index);

			// If the removed sheet is a worksheet, invalidate the worksheet cache
			if (sheet.Type == SheetType.Worksheet)
				this.workbook.Worksheets.DirtyWorksheetCache();

			// OnSheetRemoving runs after the sheet has already left the list and the cache has
			// been dirtied, and before the sheet itself is told about the removal.
			this.workbook.OnSheetRemoving(sheet);
			sheet.OnRemovedFromCollection();
			this.workbook.OnSheetRemoved(sheet, worksheetIndex);
		}
		internal void VerifyFormatLimits( FormatLimitErrors limitErrors, 
			WorkbookFormat testFormat )
		{
			foreach ( Sheet sheet in this )
				sheet.VerifyFormatLimits( limitErrors, testFormat );
		}
		#region Public Indexer Properties
		/// <summary>
		/// Returns the number of sheets in the collection.
		/// </summary>
		public int Count
		{
			get 
			{ 
				return this.sheets.Count;
			}
		}
		/// <summary>
		/// Returns the <see cref="Sheet"/> at the specified index.
		/// </summary>
		public Sheet this[int index]
		{
			get
			{
				// Same bounds check and localized exception as RemoveAt.
				if (index < 0 || this.Count <= index)
					throw Utilities.CreateArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));

				return this.sheets[index];
			}
		}
		/// <summary>
		/// Returns the <see cref="Sheet"/> with the given name. This is a case-insensitive 
		/// search. If the sheet doesn't exist in the collection, an exception will be 
		/// thrown.
		/// </summary>
		public Sheet this[string name]
		{
			get
			{
				// Uses the same culture-sensitive, case-insensitive comparison as Exists, and the
				// first match in list order is returned.
				foreach (Sheet sheet in this.sheets)
				{
					if (0 == StringUtilities.StringCompare(sheet.Name, name, this.workbook.CultureResolved, System.Globalization.CompareOptions.IgnoreCase))
						return sheet;
				}
				// A missing name throws instead of returning null. Call Exists first to test for a
				// name.
				throw new InvalidOperationException(Utilities.GetString("LER_Exception_KeyNotFound"));
			}
		}
		#endregion Public Indexer Properties
	}
}
