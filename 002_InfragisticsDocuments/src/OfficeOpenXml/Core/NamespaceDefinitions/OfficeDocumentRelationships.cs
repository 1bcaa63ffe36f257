namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	using System.Diagnostics;

	#region OfficeDocumentRelationships

	/// <summary>
	/// Represents the OfficeDocumentRelationships XML namespace within a generated document.
	/// </summary>
	internal sealed class OfficeDocumentRelationships : XmlNamespaceDefinitionBase
	{
		#region Constants

		/// <summary>
		/// Transitional URI, also the release-build fallback for any conformance value that is not
		/// listed.
		/// </summary>
		private const string NamespaceTransitional	= "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
		private const string NamespaceStrict		= "http://purl.oclc.org/ooxml/officeDocument/relationships";

		/// <summary>
		/// Elements and attributes in this namespace are written with the "r" prefix.
		/// </summary>
		private const string _NamespacePrefix		= "r";



		/// <summary>
		/// Attribute names follow the strict URI plus "/" plus local name pattern, e.g.
		/// ".../relationships" + "/embed". They do not change when conformance is transitional.
		/// </summary>
		public const string embed = "http://purl.oclc.org/ooxml/officeDocument/relationships/embed";
		public const string href = "http://purl.oclc.org/ooxml/officeDocument/relationships/href";
		public const string id = "http://purl.oclc.org/ooxml/officeDocument/relationships/id";
		public const string link = "http://purl.oclc.org/ooxml/officeDocument/relationships/link";
		public const string pict = "http://purl.oclc.org/ooxml/officeDocument/relationships/pict";



		#endregion // Constants

		#region Singleton Instance

		/// <summary>
		/// A singleton instance of a OfficeDocumentRelationships.
		/// </summary>
		public static readonly OfficeDocumentRelationships Instance	= new OfficeDocumentRelationships();

		#endregion // Singleton Instance

		#region Constructor

		private OfficeDocumentRelationships()
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region GetNamespaceUri

		/// <summary>
		/// Returns the URI for this namespace based on the conformance settings.
		/// </summary>
		/// <param name="conformance">The ST_ConformanceClass to use.</param>
		/// <returns>A string representing the URI for this namespace.</returns>
		public override string GetNamespaceUri( ST_ConformanceClass conformance )
		{
			// An unknown conformance value asserts in debug builds and returns the transitional
			// URI in release builds.
			switch( conformance )
			{
				case ST_ConformanceClass.transitional:
					return OfficeDocumentRelationships.NamespaceTransitional;

				case ST_ConformanceClass.strict:
					return OfficeDocumentRelationships.NamespaceStrict;

				default:
					Debug.Assert( false, "Unexpected conformance class: " + conformance );
					return OfficeDocumentRelationships.NamespaceTransitional;
			}
		}

		#endregion // GetNamespaceUri

		#region XmlNamespacePrefix

		/// <summary>
		/// Returns the XML namespace prefix corresponding to this XML namespace.
		/// </summary>
		public override string NamespacePrefix
		{
			get { return OfficeDocumentRelationships._NamespacePrefix; }
		}

		#endregion // XmlNamespacePrefix

		#endregion // Base Class Overrides
	}

	#endregion // OfficeDocumentRelationships

}
