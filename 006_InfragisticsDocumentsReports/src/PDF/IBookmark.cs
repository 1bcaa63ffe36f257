namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// An entry of the PDF outline; children are added below it.
	/// </summary>
	public interface IBookmark
	{
		/// <summary>
		/// Adds a child entry that jumps to the point (x, y) of the page with the given index.
		/// </summary>
		IBookmark AddBookmark(int pageIndex, float x, float y, string title, bool opened);
	}
}
