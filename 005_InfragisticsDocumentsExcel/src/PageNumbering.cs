namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Where the page numbers of a printed worksheet start.
	/// </summary>
	public enum PageNumbering
	{
		Automatic = 0,
		UseStartPageNumber = 1,
	}
}
