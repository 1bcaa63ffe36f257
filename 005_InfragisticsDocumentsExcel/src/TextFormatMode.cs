namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// How the text of a cell is formatted: as it shows in its column, or in full.
	/// </summary>
	public enum TextFormatMode
	{
		AsDisplayed,
		IgnoreCellWidth,
	}
}
