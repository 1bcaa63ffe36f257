namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Color conversion applied to image pixels before they are compressed. Native keeps the decoded native image.
	/// </summary>
	public enum ConverterType
	{
		RGB,
		Grey,
		BW,
		Indexed,
		Native
	}
}
