namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// WrapBound values of dictionary and array atoms: Zoom puts one entry on each line, Indent
	/// puts a key and its value (two items) on each line.
	/// </summary>
	internal static class WrapBounds
	{
		public const int Zoom = 1;
		public const int Indent = 2;
	}
}
