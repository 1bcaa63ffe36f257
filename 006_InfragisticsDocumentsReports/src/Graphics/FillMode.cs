namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Rule that decides the inside of a self-crossing path.
	/// </summary>
	public enum FillMode
	{
		Alternate,
		Winding
	}
}
