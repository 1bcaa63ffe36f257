/*
 * Builds a PDF outline (bookmark) tree and writes each node as an indirect object dictionary. A
 * node with no parent is written as the outline root with Type Outlines. Every other node is
 * written as an item with Parent, Title, Dest and sibling links. AddBookmark appends a child to
 * this node's list, and Write later reads that list and the parent's list to emit First, Last,
 * Prev, Next and Count. Children must therefore exist before Write runs.
 */
using System;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    internal class Bookmark : Object, IBookmark
    {
        #region Member Variables
        /// <summary>
        /// Null only for the root; Write uses it to choose between the root dictionary and an item
        /// dictionary, and to find siblings.
        /// </summary>
        private Bookmark _parent;
        private Infragistics.Documents.Reports.PDF.Atoms.Destination _destination;
        private string _title;
        private bool _opened;
        /// <summary>
        /// Children in display order, created by every constructor so it is never null; its first
        /// and last entries become First and Last.
        /// </summary>
        private BookmarkCollection _content;
        #endregion //Member Variables
        
        public Bookmark()
        {
                _content = new BookmarkCollection();
        }

        #region Constructor
        public Bookmark(Bookmark parent, Destination destination, string title, bool opened)
            : this()
		{
			_parent = parent;
			_destination = destination;
			_title = title;
			_opened = opened;
		}
		#endregion //Constructor
		#region Properties

		#region Content
		private BookmarkCollection Content 
		{
			get { return _content; }
		}
		#endregion //Content

		#region Count
		/// <summary>
		/// Number of visible descendants: a closed node or a leaf counts as 1, an open node with
		/// children counts as 1 plus its own Count. The sign is negated when this node is closed.
		/// </summary>
		private int Count
		{
			get 
			{
				int total = 0;
				int count = _content.Count;

				for (int i = 0; i < count; i++)
				{
					Bookmark bookmark = _content[i];

					// A closed child hides its subtree and a leaf has none, so either adds just
					// itself. An open child with children adds itself plus its own visible
					// descendants. Example: an open child A holding one leaf and a closed child B
					// holding two leaves give (1 + 1) + 1 = 3 here, or -3 if this node is closed.
					if (bookmark.Opened == false ||
						bookmark.Content.Count == 0
						)
					{
						total++;
					}
					else
					{
						total += 1 + bookmark.Count;
					}
				}

				if (_opened == false)
				{
					total = -total;
				}
				
				return total;
			}
		}
		#endregion //Count

		#region Opened
		private bool Opened 
		{
			get { return _opened; }
		}
		#endregion //Opened

		#endregion //Properties

		#region Methods

		#region AddBookmark
		public IBookmark AddBookmark(int pageIndex, float x, float y, string title, bool opened)
		{
			if (title == null)
			{
				throw new ArgumentNullException("title");
			}
			
			PdfPage page = _document.Pages[pageIndex];

			// PDF page space has its origin at the bottom, so a y measured from the top is
			// flipped: on a page of height 792, y = 72 becomes 720.
			Bookmark bookmark = new Bookmark(this, new Destination(page, x, page.Height - y), title, opened);
			_content.Add(bookmark);

			// Besides joining this node's list, the child is passed to _document.Add; the
			// References that Write emits point at these child objects.
			_document.Add(bookmark);

			return bookmark;
		}
		#endregion //AddBookmark

		#region Write

		public override void Write(Writer writer)
		{
			// write cross-reference table
            writer.Write(_id);
            // The header is the id, generation 0 and obj, ended by a line feed; endobj closes it
            // after the dictionary.
            writer.Write(" 0 obj");
            writer.Write((byte)10);

			Infragistics.Documents.Reports.PDF.Atoms.Dictionary dict = new Infragistics.Documents.Reports.PDF.Atoms.Dictionary();
			dict.WrapBound = 1;

			if (_parent == null)
			{
				dict.Add(new Atoms.Name("Type"), new Atoms.Name("Outlines"));
			}
			else
			{
				dict.Add(new Atoms.Name("Parent"), new Atoms.Reference(_parent));

				if (_title != null)
				{
					dict.Add(new Atoms.Name("Title"), new Atoms.String(_title));
				}

				if (_destination != null)
				{
					dict.Add(new Atoms.Name("Dest"), _destination);
				}
			}

			int count = _content.Count;
            if (count > 0)
            {
                dict.Add(new Atoms.Name("First"), new Atoms.Reference(_content[0]));
                dict.Add(new Atoms.Name("Last"), new Atoms.Reference(_content[count - 1]));
            }

            // Count is signed, and negative means this node is closed. An item keeps the sign so a
            // viewer shows it collapsed, and the root writes the absolute value. A node without
            // children gets 0, and the entry is then left out.
            int c = Count;
            if (_parent != null)
            {
                count = _parent.Content.Count;
                // IndexOf gives -1 when this node is not in its parent's list, and then neither
                // link is written; the first child gets no Prev and the last gets no Next.
                int index = _parent.Content.IndexOf(this);
                if (index != -1)
                {
                    if (index > 0)
                    {
                        dict.Add(new Atoms.Name("Prev"), new Atoms.Reference(_parent.Content[index - 1]));
                    }
                    if (index < count - 1)
                    {
                        dict.Add(new Atoms.Name("Next"), new Atoms.Reference(_parent.Content[index + 1]));
                    }
                }

                if (c != 0)
                {
                    dict.Add(new Atoms.Name("Count"), new Atoms.Integer(c));
                }
            }
            else
            {
                if (c < 0)
                {
                    c = -c;
                }
                if (c != 0)
                {
                    dict.Add(new Atoms.Name("Count"), new Atoms.Integer(c));
                }
            }

            dict.Write(writer);

            writer.Write((byte)10);

            writer.Write("endobj");
            writer.Write((byte)10);
        }
		#endregion //Write

        #endregion //Methods
	}
}
