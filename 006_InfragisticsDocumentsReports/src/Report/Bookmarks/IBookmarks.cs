/*
 * Adds bookmark levels; one overload takes an opened argument matching IBookmarkLevel.Opened.
 */
namespace Infragistics.Documents.Reports.Report.Bookmarks
{
    public interface IBookmarks
    {
        IBookmarkLevel AddLevel();
        IBookmarkLevel AddLevel(bool opened);
    }
}
