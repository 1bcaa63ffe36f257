using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An immutable-while-shared value (format, font, string) kept once in a
	/// <see cref="GenericCachedCollection{T}"/> and counted by its users.
	/// </summary>
	internal abstract class GenericCacheElement
	{
		private Workbook workbook;
		private int referenceCount;

		protected GenericCacheElement()
		{
		}

		protected GenericCacheElement(Workbook workbook)
		{
			this.workbook = workbook;
		}

		public Workbook Workbook
		{
			get { return this.workbook; }
			internal set { this.workbook = value; }
		}

		public int ReferenceCount
		{
			get { return this.referenceCount; }
		}

		public void IncrementReferenceCount()
		{
			this.referenceCount++;
		}

		public void DecrementReferenceCount()
		{
			if (this.referenceCount > 0)
				this.referenceCount--;
		}

		public abstract object Clone(Workbook workbook);

		public abstract bool HasSameData(GenericCacheElement otherElement);

		// Moves the element from the collection it is in to the new one: the element stored in the
		// new collection (an equal one already there or the element itself) replaces it.
		public static void SetCollection<T>(GenericCachedCollection<T> newCollection, ref GenericCachedCollection<T> collection, ref T element)
			where T : GenericCacheElement
		{
			if (newCollection == collection)
				return;

			if (collection != null && element != null)
				collection.Remove(element);

			collection = newCollection;

			if (newCollection != null && element != null)
				element = newCollection.Add(element);
		}

		// Returns the element of the collection equal to this one, adding it when there is none.
		public static T FindExistingOrAddToCache<T>(T element, GenericCachedCollection<T> collection)
			where T : GenericCacheElement
		{
			if (collection == null)
				return element;

			return collection.Add(element);
		}
	}
}
