/*
 * Holds the one setting of a bookmark level, whether it starts opened; the parameterless
 * constructor leaves it false. BookmarkLevelCollection is a plain list of levels.
 */
namespace Infragistics.Documents.Reports.Report.Bookmarks
{
    internal class BookmarkLevel : IBookmarkLevel
    {
        private bool _opened;

        public BookmarkLevel()
            : base()
        {
            //Do nothing
        }

        public BookmarkLevel(bool opened)
            : base()
        {
            _opened = opened;
        }

        public bool Opened
        {
            get { return _opened; }
            set { _opened = value; }
        }

    }

    

    internal class BookmarkLevelCollection : System.Collections.Generic.List<BookmarkLevel>
    {
        public BookmarkLevelCollection()
        {
            //Do nothing
        }
    }
}
