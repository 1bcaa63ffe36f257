namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Dash pattern of a pen.
	/// </summary>
	public enum DashStyle
	{
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot
	}
}
