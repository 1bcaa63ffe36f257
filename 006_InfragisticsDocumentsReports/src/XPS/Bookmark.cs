/*
 * Builds a bookmark tree. Each Bookmark holds a title, a Target and its child bookmarks in
 * Content. The root, made with the one-argument constructor, has neither title nor target.
 */
using System;

namespace Infragistics.Documents.Reports.XPS
{
	internal class Bookmark : IBookmark
	{
		private XpsDocument _document;
		private string _title;
		private Target _target;
		private BookmarkCollection _content;

		public Bookmark(XpsDocument document)
		{
			_document = document;
			_content = new BookmarkCollection();
		}

		public Bookmark(XpsDocument document, string title, Target target)
			: this(document)
		{
			_title = title;
			_target = target;
		}

		public BookmarkCollection Content
		{
			get { return _content; }
		}

		public Target Target
		{
			get { return _target; }
		}

		public string Title
		{
			get { return _title; }
		}

		public IBookmark AddBookmark(int pageIndex, float x, float y, string title)
		{
			if (title == null)
				throw new ArgumentNullException("title");

			// pageIndex indexes the document's page list directly, and the page turns x and y into
			// the Target the new child points at.
			XpsPage page = _document.Pages[pageIndex];
			Bookmark bookmark = new Bookmark(_document, title, page.GetTarget(x, y));
			_content.Add(bookmark);

			return bookmark;
		}
	}
}
