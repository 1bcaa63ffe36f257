namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Rendering quality asked of a native drawing surface.
	/// </summary>
	public enum Quality
	{
		High,
		Medium,
		Low
	}
}
