namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// How the PDF writer emits string bytes: as they are, as hex digits, or with PDF string escapes.
	/// </summary>
	public enum StreamFormat
	{
		Default,
		Hex,
		Escape
	}
}
