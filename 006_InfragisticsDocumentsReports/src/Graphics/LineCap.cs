namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Shape at the ends of a stroked line.
	/// </summary>
	public enum LineCap
	{
		Flat,
		Round,
		Square
	}
}
