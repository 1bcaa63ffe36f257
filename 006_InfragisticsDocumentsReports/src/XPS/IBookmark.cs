/*
 * Builds bookmarks that nest, since AddBookmark returns an IBookmark that can take its own
 * children, each with a page index, position and title.
 */
namespace Infragistics.Documents.Reports.XPS
{
	public interface IBookmark
	{
		IBookmark AddBookmark(int pageIndex, float x, float y, string title);
	}
}
