/*
 * Keeps a report's bookmark setup: an ordered list of levels and a settable root bookmark that
 * starts null. Both AddLevel overloads create a level, append it to Levels and return it. The
 * order of the calls therefore fixes each level's position in the list.
 */
using Report = Infragistics.Documents.Reports.Report;
using Text = Infragistics.Documents.Reports.Report.Text;
using Flow = Infragistics.Documents.Reports.Report.Flow;
using Grid = Infragistics.Documents.Reports.Report.Grid;
using List = Infragistics.Documents.Reports.Report.List;
using QuickList = Infragistics.Documents.Reports.Report.QuickList;

namespace Infragistics.Documents.Reports.Report.Bookmarks
{
    internal class Bookmarks : IBookmarks
    {

        private BookmarkLevelCollection _levels;
        private Bookmark _root;

        public Bookmarks()
        {
            _levels = new BookmarkLevelCollection();
        }

        public BookmarkLevelCollection Levels
        {
            get { return _levels; }
        }

        public Bookmark Root
        {
            get { return _root; }
            set { _root = value; }
        }


        #region IBookmarks Members

        public IBookmarkLevel AddLevel()
        {
            BookmarkLevel level;

            level = new BookmarkLevel();

            _levels.Add(level);

            return level;
        }

        /// <summary>
        /// Same as AddLevel() but sets the opened flag at creation instead of through the property
        /// afterwards.
        /// </summary>
        public IBookmarkLevel AddLevel(bool opened)
        {
            BookmarkLevel level;

            level = new BookmarkLevel(opened);

            _levels.Add(level);

            return level;
        }

        #endregion

    }
}
