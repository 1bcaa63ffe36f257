namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// Names used by the generated chart element readers and writers: unqualified attribute names
	/// (compared with the strict qualified name of an attribute without namespace, which is its
	/// local name) and the default prefix of the chart namespace.
	/// </summary>
	internal static class XmlConstantsDocument
	{
		/// <summary>The default prefix of the DrawingML chart namespace.</summary>
		public const string c = "c";

		public const string val = "val";

		public const string idx = "idx";

		public const string formatCode = "formatCode";
	}
}
