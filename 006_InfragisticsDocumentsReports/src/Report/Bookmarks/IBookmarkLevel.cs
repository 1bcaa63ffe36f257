/*
 * A bookmark level with one read/write flag, Opened, as handed back by IBookmarks.AddLevel.
 */
namespace Infragistics.Documents.Reports.Report.Bookmarks
{
    public interface IBookmarkLevel
    {
        bool Opened { get; set; }
    }
}
