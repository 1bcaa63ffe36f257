namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Used in OpenXmlDocumentBody's code to signal that child elements should be ignored as the system doesn't handle them.
	/// </summary>
	internal class IgnoreChildrenMarker
    {
		/// <summary>
		/// Prevents an instance of this class from being created.
		/// </summary>
		IgnoreChildrenMarker()
		{
		}

		/// <summary>
		/// A singleton instance of the class.
		/// </summary>
		public static readonly IgnoreChildrenMarker Instance = new IgnoreChildrenMarker();
	}
}
