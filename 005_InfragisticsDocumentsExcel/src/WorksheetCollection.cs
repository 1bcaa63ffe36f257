using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The worksheets of a workbook, in the order of the workbook's sheets.
	/// </summary>
	public sealed class WorksheetCollection : IEnumerable<Worksheet>
	{
		private readonly Workbook _workbook;
		private List<Worksheet> _cache;

		internal WorksheetCollection(Workbook workbook)
		{
			_workbook = workbook;
		}

		private List<Worksheet> Items
		{
			get
			{
				if (_cache == null)
				{
					_cache = new List<Worksheet>();
					foreach (Sheet sheet in _workbook.Sheets)
					{
						Worksheet worksheet = sheet as Worksheet;
						if (worksheet != null)
							_cache.Add(worksheet);
					}
				}
				return _cache;
			}
		}

		// Called whenever the sheets of the workbook change.
		internal void DirtyWorksheetCache()
		{
			_cache = null;
		}

		/// <summary>The number of worksheets.</summary>
		public int Count
		{
			get { return this.Items.Count; }
		}

		/// <summary>The worksheet at the index.</summary>
		public Worksheet this[int index]
		{
			get
			{
				if (index < 0 || this.Items.Count <= index)
					throw new ArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex"));
				return this.Items[index];
			}
		}

		/// <summary>The worksheet of the name (letter case ignored).</summary>
		public Worksheet this[string name]
		{
			get
			{
				Worksheet worksheet = this.Find(name);
				if (worksheet == null)
					throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_WorksheetNotFound", name));
				return worksheet;
			}
		}

		/// <summary>Adds a worksheet after the last sheet.</summary>
		public Worksheet Add(string name)
		{
			return (Worksheet)_workbook.Sheets.Add(name, SheetType.Worksheet);
		}

		/// <summary>True when a worksheet has the name.</summary>
		public bool Exists(string name)
		{
			return this.Find(name) != null;
		}

		/// <summary>The position of the worksheet, or -1.</summary>
		public int IndexOf(Worksheet worksheet)
		{
			return this.Items.IndexOf(worksheet);
		}

		/// <summary>Removes the worksheet from the workbook.</summary>
		public bool Remove(Worksheet worksheet)
		{
			return _workbook.Sheets.Remove(worksheet);
		}

		/// <summary>Removes the worksheet at the index from the workbook.</summary>
		public void RemoveAt(int index)
		{
			this.Remove(this[index]);
		}

		private Worksheet Find(string name)
		{
			foreach (Worksheet worksheet in this.Items)
			{
				if (string.Equals(worksheet.Name, name, StringComparison.CurrentCultureIgnoreCase))
					return worksheet;
			}
			return null;
		}

		public IEnumerator<Worksheet> GetEnumerator()
		{
			return this.Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
