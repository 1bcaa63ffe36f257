namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Shape at the corners of a stroked path.
	/// </summary>
	public enum LineJoin
	{
		Miter,
		Round,
		Bevel
	}
}
