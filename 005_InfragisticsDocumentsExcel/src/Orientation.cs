namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The direction a page is printed in.
	/// </summary>
	public enum Orientation
	{
		Default = 0,
		Portrait = 1,
		Landscape = 2,
	}
}
