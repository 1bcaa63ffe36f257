namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Bytes the PDF objects write between their tokens.
	/// </summary>
	internal static class ReportConstants
	{
		public const byte LineBreak = (byte)'\n';
		public const byte Return = (byte)'\r';
	}
}
