using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Keeps one instance of each distinct element, counting how many owners use it. Adding an
	/// element equal to one in the collection hands back the existing one.
	/// </summary>
	internal class GenericCachedCollection<T> : IEnumerable<T>
		where T : GenericCacheElement
	{
		private readonly Workbook workbook;
		private readonly Dictionary<T, T> elements = new Dictionary<T, T>(ElementComparer.Instance);
		private readonly List<T> orderedElements = new List<T>();
		private T defaultElement;
		private Dictionary<T, int> savingIndexes;
		private uint version;

		public GenericCachedCollection(Workbook workbook)
		{
			this.workbook = workbook;
		}

		public Workbook Workbook
		{
			get { return this.workbook; }
		}

		public int Count
		{
			get { return this.orderedElements.Count; }
		}

		// Counts the elements added; each added element takes the count as its version.
		public uint CollectionVersion
		{
			get { return this.version; }
			set { this.version = value; }
		}

		// The element owners use when nothing else is set; it is always in the collection.
		public virtual T DefaultElement
		{
			get { return this.defaultElement; }
			set
			{
				if (value == this.defaultElement)
					return;

				if (this.defaultElement != null)
					this.Remove(this.defaultElement);

				this.defaultElement = value == null ? null : this.Add(value);
			}
		}

		// Adds a reference to the element equal to the one given, storing it when there is none.
		public virtual T Add(T element)
		{
			T existing;
			if (this.elements.TryGetValue(element, out existing))
			{
				existing.IncrementReferenceCount();
				return existing;
			}

			if (element.Workbook != this.workbook && this.workbook != null)
			{
				if (element.ReferenceCount > 0)
					element = (T)element.Clone(this.workbook);
				else
					element.Workbook = this.workbook;
			}

			this.elements.Add(element, element);
			this.orderedElements.Add(element);
			element.IncrementReferenceCount();
			WorksheetCellFormatData format = element as WorksheetCellFormatData;
			if (format != null)
				format.CollectionVersion = this.version;
			this.version++;
			this.OnElementAdded(element);
			return element;
		}

		// Drops a reference to the element; the last reference removes it.
		public virtual void Remove(T element)
		{
			T existing;
			if (!this.elements.TryGetValue(element, out existing) || !object.ReferenceEquals(existing, element))
				return;

			element.DecrementReferenceCount();
			if (element.ReferenceCount > 0)
				return;

			this.elements.Remove(element);
			this.orderedElements.Remove(element);
			this.OnElementRemoved(element);
		}

		public bool Contains(T element)
		{
			T existing;
			return this.elements.TryGetValue(element, out existing) && object.ReferenceEquals(existing, element);
		}

		public T Find(T element)
		{
			T existing;
			this.elements.TryGetValue(element, out existing);
			return existing;
		}

		// Index of the stored string equal to the one given, or -1.
		internal int FindStringIndex(T element)
		{
			int savingIndex;
			if (this.savingIndexes != null && this.savingIndexes.TryGetValue(element, out savingIndex))
				return savingIndex;

			T existing = this.Find(element);
			return existing == null ? -1 : this.orderedElements.IndexOf(existing);
		}

		// While a file is saved, indexes are looked up often: they are kept in a dictionary.
		internal void OnSaving(bool resetIndexes)
		{
			this.savingIndexes = new Dictionary<T, int>(ElementComparer.Instance);
			for (int i = 0; i < this.orderedElements.Count; i++)
			{
				if (!this.savingIndexes.ContainsKey(this.orderedElements[i]))
					this.savingIndexes.Add(this.orderedElements[i], i);
			}
		}

		internal void OnSaved()
		{
			this.savingIndexes = null;
		}

		protected virtual void OnElementAdded(T element)
		{
		}

		protected virtual void OnElementRemoved(T element)
		{
		}

		public IEnumerator<T> GetEnumerator()
		{
			return this.orderedElements.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		private sealed class ElementComparer : IEqualityComparer<T>
		{
			public static readonly ElementComparer Instance = new ElementComparer();

			public bool Equals(T x, T y)
			{
				if (object.ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;
				return x.HasSameData(y);
			}

			public int GetHashCode(T obj)
			{
				return obj.GetHashCode();
			}
		}
	}
}
