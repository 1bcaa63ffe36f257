namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Compression applied to image data.
	/// </summary>
	public enum CompressorType
	{
		Flate,
		JPEG
	}
}
