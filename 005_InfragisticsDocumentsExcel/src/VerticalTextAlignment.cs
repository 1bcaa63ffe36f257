namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Where the text of a shape sits vertically.
	/// </summary>
	public enum VerticalTextAlignment
	{
		Top,
		Center,
		Bottom,
	}
}
