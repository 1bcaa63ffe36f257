/*
 * Ordered list of the child bookmarks under one Bookmark.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.XPS
{
	internal class BookmarkCollection : List<Bookmark>
	{
		public BookmarkCollection()
			: base()
		{
		}
	}
}
