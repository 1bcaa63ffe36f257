namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The direction a page is printed in.
	/// </summary>
	public enum Orientation
	{
		// Portrait and Landscape are the BIFF8 SETUP record's fPortrait bit, which the record casts.
		Default = 2,
		Portrait = 1,
		Landscape = 0,
	}
}
