/*
 * Builds a tree of bookmarks. Each Bookmark keeps a parent link, a level, a text and a list of
 * child bookmarks. AddBookmark creates a child whose parent is the bookmark it was called on,
 * appends it and returns it so further children can hang off it. GetTitle turns the bookmark's
 * text into a single-line title.
 */
using Format = Infragistics.Documents.Reports.Graphics;
using Text = Infragistics.Documents.Reports.Report.Text;
using Atoms = Infragistics.Documents.Reports.Report.Text.Atoms;

namespace Infragistics.Documents.Reports.Report.Bookmarks
{
    internal class Bookmark
    {
        private Bookmark _parent;
        private BookmarkLevel _level;
        private Text.Text _text;

        private BookmarkCollection _content;

        /// <summary>
        /// The three-argument constructor chains here, so every bookmark starts with an empty,
        /// non-null Content list.
        /// </summary>
        public Bookmark()
        {
            _content = new BookmarkCollection();
        }

        public Bookmark(Bookmark parent, BookmarkLevel level, Text.Text text):this()
        {
            _parent = parent;
            _level = level;
            _text = text;
        }


        public BookmarkCollection Content
        {
            get { return _content; }
        }

        public BookmarkLevel Level
        {
            get { return _level; }
        }

        public Bookmark Parent
        {
            get { return _parent; }
        }

        public Text.Text Text
        {
            get { return _text; }
        }

        public Bookmark AddBookmark(BookmarkLevel level, Text.Text text)
        {
            Bookmark bookmark;

            bookmark = new Bookmark(this, level, text);

            _content.Add(bookmark);

            return bookmark;
        }

        /// <summary>
        /// Returns the text's Caption when it is set. Otherwise it flattens the atoms: characters
        /// are copied with newline and tab turned into a space, Target atoms add nothing, and any
        /// other atom adds one space. Example: the atoms 'A', '\n', 'B' give "A B".
        /// </summary>
        public string GetTitle()
        {
            Utils.CharBuffer buffer;
            
            if (_text.Caption != null)
            {
                return _text.Caption;
            }
            else
            {

                buffer = new Utils.CharBuffer();

                foreach (Atoms.Atom atom in _text.Atoms)
                {
                    switch (atom.Type)
                    {
                        case Atoms.AtomType.Char:
                            char c = ((Atoms.Char)atom).Value;
                            if (c == '\n' || c == '\t')
                                c = ' ';
                            buffer.Add(c);
                            break;
                        // A Target atom leaves no gap, unlike other non-character atoms, which
                        // each become a space.
                        case Atoms.AtomType.Target:
                            break;
                        default:
                            buffer.Add(' ');
                            break;
                    }
                }

                return buffer.ToString();
            }
        }


    }

    internal class BookmarkCollection : System.Collections.Generic.List<Bookmark>
    {
        public BookmarkCollection()
        {
            //Do nothing
        }
    }
}
