namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Panel a PDF viewer shows when the document opens.
	/// </summary>
	public enum DisplayMode
	{
		Default,
		Bookmarks,
		Thumbnails,
		FullScreen,
		Attachments
	}
}
