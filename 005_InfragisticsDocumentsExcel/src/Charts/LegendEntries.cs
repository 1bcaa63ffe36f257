using System;
using System.Collections.Generic;
using System.Collections;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents a collection of <see cref="LegendEntry"/>s
	/// </summary>
	/// <seealso cref="Legend.LegendEntries"/>
	/// <seealso cref="LegendEntry"/>
	public class LegendEntries : ChartObject, IEnumerable<LegendEntry>
	{
		/// <summary>
		/// Entries match series by position: the entry at index i describes series i.
		/// </summary>
		private List<LegendEntry> _entries = new List<LegendEntry>();

		internal LegendEntries(IChartObject owner) : base(owner) { }

		#region Public Methods

		/// <summary>
		/// Returns a LegendEntry at the given index
		/// </summary>
		/// <param name="index">The index at which the LegendEntry should be returned</param>
		/// <returns>LegendEntry</returns>
		public LegendEntry this[int index]
		{
			get { return _entries[index]; }
		}

		#endregion Public Methods

		#region Internal Methods

		internal void Clear()
		{
			_entries.Clear();
		}

		#endregion Internal Methods

		#region IList<LegendEntry> Members

		/// <summary>
		/// Returns the number of LegendEntry items in the list
		/// </summary>
		public int Count { get { return _entries.Count; } }

		/// <summary>
		/// Determines whether a LegendEntry is in the list
		/// </summary>
		/// <param name="item">The LegendEntry to search for in the list</param>
		/// <returns>Bool if the item was found in the list</returns>
		public bool Contains(LegendEntry item)
		{
			return _entries.Contains(item);
		}

		/// <summary>
		/// Returns an enumerator that iterates through a LegendEntries
		/// </summary>
		/// <returns>System.Collections.IEnumerator</returns>
		public IEnumerator<LegendEntry> GetEnumerator()
		{
			return _entries.GetEnumerator();
		}

		/// <summary>
		/// Returns the index of a LegendEntry
		/// </summary>
		/// <param name="item">The LegendEntry to search for in the list</param>
		/// <returns>Index of the items in the list or -1 if the item is not in the list</returns>
		public int IndexOf(LegendEntry item)
		{
			return _entries.IndexOf(item);
		}

		internal LegendEntry Insert(int index)
		{
			LegendEntry newEntry = new LegendEntry(this);
			_entries.Insert(index, newEntry);

			return newEntry;
		}

		internal void Insert(int index, LegendEntry entry)
		{
			// The inserted entry is re-parented to this collection before it is stored.
			entry.Initialize(this);
			_entries.Insert(index, entry);
		}

		internal void RemoveAt(int index)
		{
			_entries.RemoveAt(index);
		}

		/// <summary>
		/// Clears first, so passing null leaves the collection empty.
		/// </summary>
		internal void ReplaceEntries(LegendEntry[] newEntries)
		{
			this._entries.Clear();

			if (newEntries != null)
				for (int i = 0; i < newEntries.Length; i++)
				{
					LegendEntry entry = newEntries[i];
					entry.Initialize(this);
					_entries.Add(entry);
				}
		}

		internal LegendEntry[] ToArray()
		{
			return this._entries.ToArray();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _entries.GetEnumerator();
		}

		#endregion IList<LegendEntry> Members
	}
}
