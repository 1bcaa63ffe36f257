using System;

namespace Infragistics
{
	/// <summary>
	/// Each LinkedDocument has a paging info object to keep track of ids for linked child documents 
	/// whose total number can be very large. Page size for an instance of a particular collection can be set by the developer.
	/// This object simply keeps track of the next page to query and whether there are more pages to query.
    /// </summary>
    public abstract class LinkedDocumentChildPagingInfo
    {
		/// <summary>
		/// Shared by every instance; PageSize reads this at call time, so changing it affects all
		/// collections, including ones already paging.
		/// </summary>
		public static int DEFAULT_PAGE_SIZE = 15;

		bool _hasMorePages = false;
		CPList _childIds;
		private CPDictionary _quickChildLookup;

		string _property;
		string _documentId, _documentType;

		bool _newDocumentsAddedToBeginning, _updatedDocumentsAddedToBeginning;
		string _contextId;

		protected abstract LinkedDocument ResolveDocument(LinkedDocument original, CPJSONObject store);
		public LinkedDocumentChildPagingInfo(string contextId, string documentType, string documentId, string childCollectionPropertyName, bool newDocumentsAddedToBeginning, bool updatedDocumentsAddedToBeginning)
		{
			_contextId = contextId;
			_newDocumentsAddedToBeginning = newDocumentsAddedToBeginning;
			_updatedDocumentsAddedToBeginning = updatedDocumentsAddedToBeginning;
			this._documentType = documentType;
			this._documentId = documentId;
			_property = childCollectionPropertyName;
			_quickChildLookup = new CPDictionary();
			_childIds = new CPList();
			// Starts true so that ItemAdded appends nothing at the end until a short page proves
			// the whole list is loaded.
			this._hasMorePages = true;
		}
		public string ContextId { get { return _contextId; } }

		public string Property { get { return _property; } }

		protected string DocType { get { return _documentType; } }

		protected string DocId { get { return _documentId; } }


		public CPList ChildIds { get { return _childIds; } }


		public int PageSize { get { return DEFAULT_PAGE_SIZE; } }

		public bool HasMorePages { get { return this._hasMorePages; } }

		/// <summary>
		/// The cast relies on CPList being a List&lt;object&gt;; the count is ids held locally, not
		/// the server total.
		/// </summary>
		public int NumberOfItems { get { return _childIds.Count; } }

		public bool SupportsUpdatedDocumentsAddedToBeginning { get { return _updatedDocumentsAddedToBeginning; } }

		/// <summary>
		/// Called when a post (such as after a create) occurs with a document id and page.
		/// Returns true if the item is added to the list of ids, returns false if not due to not being loaded yet
		/// </summary>
		/// <param name="childDoc">The new child document to track</param>
		public bool ItemAdded(LinkedDocument childDoc)
		{
			string itemId = childDoc.Identifier;

			bool addedRef = false;

			// A repeated id is moved rather than duplicated, and its lookup entry is kept so no
			// second reference is taken.
			if (NativeDictionaryUtility.ContainsKey(_quickChildLookup, itemId))
			{
				if (_newDocumentsAddedToBeginning || !HasMorePages)
				{
					_childIds.Remove(itemId);
				}
			}
			else 
			{
				addedRef = true;
			}

			// With newest-first ordering the new id always goes to the front, whether or not more
			// pages remain.
			if (_newDocumentsAddedToBeginning)
			{
				_childIds.Insert(0, itemId);
			}
			else
			{ 
				// When appending, the end of the list is only known once the last page has
				// arrived; before that the id would appear out of order, so it is left for a later
				// page to bring.
				if (!HasMorePages) //this hasn't loaded past the first page
				{
					_childIds.Add(itemId);
				}
				else
				{
					// Returns before AddRefToDoc and NotifyDocument, so nothing about this item
					// changes; a repeated id keeps its current place.
					return false;
				}
			}

			if (addedRef)
			{
				AddRefToDoc(childDoc);
			}

			NotifyDocument();

			return true;
		}

		/// <summary>
		/// Called when a document has been removed, no need to reload page because it won't exist in the next going forward
		/// </summary>
		/// <param name="docId">Document id to be removed</param>
		public void ItemRemoved(string docId)
		{
			// Unknown ids are ignored, but listeners are still notified.
			if (NativeDictionaryUtility.ContainsKey(_quickChildLookup, docId))
			{
				_childIds.Remove(docId);
				RemoveRefToDoc(docId);
			}

			NotifyDocument();
		}

		/// <summary>
		/// Called when a document has been updated
		/// </summary>
		/// <param name="childDoc">Child linked document that has been updated</param>
		public void ItemUpdated(LinkedDocument childDoc)
		{
			// When updates don't reorder the list, an update changes nothing here and sends no
			// notification.
			if (_updatedDocumentsAddedToBeginning)
			{
				string itemId = childDoc.Identifier;
				if (NativeDictionaryUtility.ContainsKey(_quickChildLookup, itemId))
				{
					_childIds.Remove(itemId);
				}
				else
				{
					AddRefToDoc(childDoc);
				}

				_childIds.Insert(0, itemId);

				NotifyDocument();
			}
		}

		/// <summary>
		/// Called when a page is received from backend. 
		/// </summary>
		/// <param name="original">Original document document store</param>
		/// <param name="children">Array of child id documents for this page</param>
		public void PageReceived(LinkedDocument original, CPList children, bool showArchived)
		{
			// A page shorter than the page size is taken as the last one; a final page of exactly
			// PageSize items leaves HasMorePages true, so one more, empty, request is needed to
			// clear it.
			if (children.Count < this.PageSize)
			{
				this._hasMorePages = false;
			}

			int childCount = children.Count;
			for (int i = 0; i < childCount; i++)
			{
				CPJSONObject child = CPJSONObject.CreateFromJSONObject(children[i]);

				LinkedDocument loadDoc = ResolveDocument(original, child);
				loadDoc.ArchivedOn = child.ResolveLongForKey(DocumentLink.ArchivedOnKey);

				// Archived children are dropped from the lookup but their id is not taken out of
				// ChildIds.
				if (!showArchived && loadDoc.ArchivedOn > 0) {
					RemoveRefToDoc(loadDoc.Identifier);
					continue;
				}


				// Ids already tracked, for example ones added by ItemAdded before this page
				// arrived, keep their current position.
				if (!NativeDictionaryUtility.ContainsKey(_quickChildLookup, loadDoc.Identifier))
				{
					_childIds.Add(loadDoc.Identifier);

					AddRefToDoc(loadDoc);
				}
			}

			NotifyDocument();
		}

		protected virtual void NotifyDocument()
		{
		}
		protected virtual void AddRefToDoc(LinkedDocument childDoc)
		{
			string id = childDoc.Identifier;
			// Only the key matters; the dictionary serves as a set for quick membership checks.
			_quickChildLookup[id] = "";
		}
		protected virtual void RemoveRefToDoc(string linkId)
		{
			NativeDictionaryUtility.RemoveValue(_quickChildLookup, linkId);
		}
		protected virtual void RemoveReferences()
		{
			_childIds.Clear();
			_quickChildLookup.Clear();
		}

		public virtual void Unload()
		{
			RemoveReferences();
		}
	}
}
