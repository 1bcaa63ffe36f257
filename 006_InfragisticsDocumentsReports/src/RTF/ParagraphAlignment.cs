namespace Infragistics.Documents.Reports.RTF
{
	/// <summary>
	/// Horizontal alignment of an RTF paragraph.
	/// </summary>
	public enum ParagraphAlignment
	{
		LeftAligned,
		RightAligned,
		Centered,
		Justified,
		Distributed
	}
}
