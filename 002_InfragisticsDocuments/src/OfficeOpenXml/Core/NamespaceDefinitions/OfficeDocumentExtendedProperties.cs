namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	using System.Diagnostics;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	#region OfficeDocumentExtendedProperties

	/// <summary>
	/// Represents the OfficeDocumentExtendedProperties XML namespace within a generated document.
	/// </summary>
	internal sealed class OfficeDocumentExtendedProperties : XmlNamespaceDefinitionBase
	{
		#region Constants

		/// <summary>
		/// Transitional URI, returned for ST_ConformanceClass.transitional and also as the fallback
		/// for any conformance value the switch does not list.
		/// </summary>
		private const string NamespaceTransitional	= "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";
		/// <summary>
		/// Strict URI, returned only for ST_ConformanceClass.strict; the element constants below
		/// are built on this one.
		/// </summary>
		private const string NamespaceStrict		= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties";

		/// <summary>
		/// A null prefix makes the namespace unprefixed, so the extended-properties elements are
		/// written in the default namespace.
		/// </summary>
		private const string _NamespacePrefix		= null;

		#region Element Constants

		/// <summary>
		/// Element names are the strict namespace URI plus "/" and the local name, e.g.
		/// ".../extendedProperties" + "/Application". They stay the same whatever the conformance
		/// setting, so the local name must be taken from the part after the last slash.
		/// </summary>
		public const string Application			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Application";
		public const string AppVersion			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/AppVersion";
		public const string Characters			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Characters";
		public const string CharactersWithSpaces	= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/CharactersWithSpaces";
		public const string Company			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Company";
		public const string DocSecurity			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/DocSecurity";
		public const string HeadingPairs		= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/HeadingPairs";
		public const string HiddenSlides		= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/HiddenSlides";
		public const string HyperlinkBase		= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/HyperlinkBase";
		public const string HyperlinksChanged		= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/HyperlinksChanged";
		public const string Lines			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Lines";
		public const string LinksUpToDate		= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/LinksUpToDate";
		public const string Manager			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Manager";
		public const string MMClips			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/MMClips";
		public const string Notes			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Notes";
		public const string Pages			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Pages";
		public const string Paragraphs			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Paragraphs";
		/// <summary>
		/// Properties is the root element of the part. WritePropertiesElement opens it and declares
		/// the namespaces that the child elements depend on.
		/// </summary>
		public const string Properties			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Properties";
		public const string PresentationFormat		= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/PresentationFormat";
		public const string ScaleCrop			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/ScaleCrop";
		public const string SharedDoc			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/SharedDoc";
		public const string Slides			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Slides";
		public const string Template			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Template";
		public const string TitlesOfParts		= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/TitlesOfParts";
		public const string TotalTime			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/TotalTime";
		public const string Words			= "http://purl.oclc.org/ooxml/officeDocument/extendedProperties/Words";

		#endregion // Element Constants

		#endregion // Constants

		#region Singleton Instance

		/// <summary>
		/// A singleton instance of a OfficeDocumentExtendedProperties.
		/// </summary>
		public static readonly OfficeDocumentExtendedProperties Instance	= new OfficeDocumentExtendedProperties();

		#endregion // Singleton Instance

		#region Constructor

		/// <summary>
		/// Private so that the static Instance field is the only instance; callers compare and pass
		/// that single object.
		/// </summary>
		private OfficeDocumentExtendedProperties()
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
			// Only the two listed conformance classes map to a distinct URI. Any other value
			// asserts in debug builds and falls back to transitional in release builds rather than
			// throwing.
			switch( conformance )
			{
				case ST_ConformanceClass.transitional:
					return OfficeDocumentExtendedProperties.NamespaceTransitional;

				case ST_ConformanceClass.strict:
					return OfficeDocumentExtendedProperties.NamespaceStrict;

				default:
					// Debug.Assert is compiled out of release builds, so an unknown conformance
					// value there quietly produces the transitional URI.
					Debug.Assert( false, "Unexpected conformance class: " + conformance );
					return OfficeDocumentExtendedProperties.NamespaceTransitional;
			}
		}

		#endregion // GetNamespaceUri

		#region XmlNamespacePrefix

		/// <summary>
		/// Returns the XML namespace prefix corresponding to this XML namespace.
		/// </summary>
		public override string NamespacePrefix
		{
			get { return OfficeDocumentExtendedProperties._NamespacePrefix; }
		}

		#endregion // XmlNamespacePrefix

		#endregion // Base Class Overrides

		#region Custom Property Element Helpers

		#region Application Element

		/// <summary>
		/// Returns the current Application value.
		/// </summary>
		public static void ReadApplicationElement( XmlPartManagerBase partManager, out string value )
		{
			// Whitespace is not preserved (PreserveSpaceMode.None), so leading or trailing spaces
			// in the stored value cannot be relied on to come back unchanged.
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement( partManager, OfficeDocumentExtendedProperties.Application, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		/// <summary>
		/// Sets the current Application value.
		/// </summary>
		public static void WriteApplicationElement(XmlPartManagerBase partManager, string value)
		{
			// The two nulls are passed through to the shared writer unchanged. PreserveSpaceMode
			// must match the mode used when reading this element.
			XmlNamespaceDefinitionBase.WriteXmlStringElement( partManager, OfficeDocumentExtendedProperties.Application, null, value, null, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		#endregion // Application Element

		#region AppVersion Element

		/// <summary>
		/// Returns the current AppVersion value.
		/// </summary>
		public static void ReadAppVersionElement( XmlPartManagerBase partManager, out string value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement( partManager, OfficeDocumentExtendedProperties.AppVersion, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		/// <summary>
		/// Sets the current AppVersion value.
		/// </summary>
		public static void WriteAppVersionElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement( partManager, OfficeDocumentExtendedProperties.AppVersion, null, value, null, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		#endregion // AppVersion Element

		#region Characters Element

		/// <summary>
		/// Returns the current Characters value.
		/// </summary>
		public static void ReadCharactersElement( XmlPartManagerBase partManager, out int value )
		{
			// The true flag is passed to the shared int reader; every int element in this class
			// passes the same value, so keep them consistent when adding one.
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.Characters, true );
		}

		/// <summary>
		/// Sets the current Characters value.
		/// </summary>
		public static void WriteCharactersElement( XmlPartManagerBase partManager, int value )
		{
			// The int is handed to the shared writer as is; no range check is made here, so a
			// negative count is written unchanged.
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.Characters, null, value );
		}

		#endregion // Characters Element

		#region CharactersWithSpaces Element

		/// <summary>
		/// Returns the current CharactersWithSpaces value.
		/// </summary>
		public static void ReadCharactersWithSpacesElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.CharactersWithSpaces, true );
		}

		/// <summary>
		/// Sets the current CharactersWithSpaces value.
		/// </summary>
		public static void WriteCharactersWithSpacesElement(XmlPartManagerBase partManager, int value)
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.CharactersWithSpaces, null, value );
		}

		#endregion // CharactersWithSpaces Element

		#region Company Element

		/// <summary>
		/// Returns the current Company value.
		/// </summary>
		public static void ReadCompanyElement( XmlPartManagerBase partManager, out string value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement( partManager, OfficeDocumentExtendedProperties.Company, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		/// <summary>
		/// Sets the current Company value.
		/// </summary>
		public static void WriteCompanyElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement( partManager, OfficeDocumentExtendedProperties.Company, null, value, null, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		#endregion // Company Element

		#region DocSecurity Element

		/// <summary>
		/// Returns the current DocSecurity value.
		/// </summary>
		public static void ReadDocSecurityElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.DocSecurity, true );
		}

		/// <summary>
		/// Sets the current DocSecurity value.
		/// </summary>
		public static void WriteDocSecurityElement(XmlPartManagerBase partManager, int value)
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.DocSecurity, null, value );
		}

		#endregion // DocSecurity Element

		#region HeadingPairs Element

		/// <summary>
		/// Reads an existing empty HeadingPairs element so that we position 
		/// the XmlReader to its start tag for calling subsequent ReadElement calls.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void ReadHeadingPairsElement( XmlPartManagerBase partManager )
		{
		}

		/// <summary>
		/// Sets an empty HeadingPairs element.
		/// </summary>
		public static void WriteHeadingPairsElement(XmlPartManagerBase partManager)
		{
			// Only the start tag is written. The caller writes the vt:vector children and closes
			// the element, so a write helper that does not match the reader's nesting will produce
			// malformed XML.
			partManager.XmlWriteManager.WriteStartElement( OfficeDocumentExtendedProperties.HeadingPairs, (string)null );
		}

		#endregion // HeadingPairs Element

		#region HiddenSlides Element

		/// <summary>
		/// Returns the current HiddenSlides value.
		/// </summary>
		public static void ReadHiddenSlidesElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.HiddenSlides, true );
		}

		/// <summary>
		/// Sets the current HiddenSlides value.
		/// </summary>
		public static void WriteHiddenSlidesElement(XmlPartManagerBase partManager, int value)
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.HiddenSlides, null, value );
		}

		#endregion // HiddenSlides Element

		#region HyperlinkBase Element

		/// <summary>
		/// Returns the current HyperlinkBase value.
		/// </summary>
		public static void ReadHyperlinkBaseElement( XmlPartManagerBase partManager, out string value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement( partManager, OfficeDocumentExtendedProperties.HyperlinkBase, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		/// <summary>
		/// Sets the current HyperlinkBase value.
		/// </summary>
		public static void WriteHyperlinkBaseElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement( partManager, OfficeDocumentExtendedProperties.HyperlinkBase, null, value, null, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		#endregion // HyperlinkBase Element

		#region HyperlinksChanged Element

		/// <summary>
		/// Returns the current HyperlinksChanged value.
		/// </summary>
		public static void ReadHyperlinksChangedElement( XmlPartManagerBase partManager, out bool value )
		{
			// Boolean elements use the shared boolean reader, which takes no whitespace mode,
			// unlike the string elements.
			value = XmlNamespaceDefinitionBase.ReadXmlBooleanElement( partManager, OfficeDocumentExtendedProperties.HyperlinksChanged );
		}

		/// <summary>
		/// Sets the current HyperlinksChanged value.
		/// </summary>
		public static void WriteHyperlinksChangedElement(XmlPartManagerBase partManager, bool value)
		{
			XmlNamespaceDefinitionBase.WriteXmlBooleanElement( partManager, OfficeDocumentExtendedProperties.HyperlinksChanged, null, value );
		}

		#endregion // HyperlinksChanged Element

		#region Lines Element

		/// <summary>
		/// Returns the current Lines value.
		/// </summary>
		public static void ReadLinesElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.Lines, true );
		}

		/// <summary>
		/// Sets the current Lines value.
		/// </summary>
		public static void WriteLinesElement( XmlPartManagerBase partManager, int value )
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.Lines, null, value );
		}

		#endregion // Lines Element

		#region LinksUpToDate Element

		/// <summary>
		/// Returns the current LinksUpToDate value.
		/// </summary>
		public static void ReadLinksUpToDateElement( XmlPartManagerBase partManager, out bool value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlBooleanElement( partManager, OfficeDocumentExtendedProperties.LinksUpToDate );
		}

		/// <summary>
		/// Sets the current LinksUpToDate value.
		/// </summary>
		public static void WriteLinksUpToDateElement(XmlPartManagerBase partManager, bool value)
		{
			XmlNamespaceDefinitionBase.WriteXmlBooleanElement( partManager, OfficeDocumentExtendedProperties.LinksUpToDate, null, value );
		}

		#endregion // LinksUpToDate Element

		#region Manager Element

		/// <summary>
		/// Returns the current Manager value.
		/// </summary>
		public static void ReadManagerElement( XmlPartManagerBase partManager, out string value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement( partManager, OfficeDocumentExtendedProperties.Manager, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		/// <summary>
		/// Sets the current Manager value.
		/// </summary>
		public static void WriteManagerElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement( partManager, OfficeDocumentExtendedProperties.Manager, null, value, null, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		#endregion // Manager Element

		#region MMClips Element

		/// <summary>
		/// Returns the current MMClips value.
		/// </summary>
		public static void ReadMMClipsElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.MMClips, true );
		}

		/// <summary>
		/// Sets the current MMClips value.
		/// </summary>
		public static void WriteMMClipsElement(XmlPartManagerBase partManager, int value)
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.MMClips, null, value );
		}

		#endregion // MMClips Element

		#region Notes Element

		/// <summary>
		/// Returns the current Notes value.
		/// </summary>
		public static void ReadNotesElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.Notes, true );
		}

		/// <summary>
		/// Sets the current Notes value.
		/// </summary>
		public static void WriteNotesElement(XmlPartManagerBase partManager, int value)
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.Notes, null, value );
		}

		#endregion // Notes Element

		#region Pages Element

		/// <summary>
		/// Returns the current Pages value.
		/// </summary>
		public static void ReadPagesElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.Pages, true );
		}

		/// <summary>
		/// Sets the current Pages value.
		/// </summary>
		public static void WritePagesElement( XmlPartManagerBase partManager, int value )
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.Pages, null, value );
		}

		#endregion // Pages Element

		#region Paragraphs Element

		/// <summary>
		/// Returns the current Paragraphs value.
		/// </summary>
		public static void ReadParagraphsElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.Paragraphs, true );
		}

		/// <summary>
		/// Sets the current Paragraphs value.
		/// </summary>
		public static void WriteParagraphsElement( XmlPartManagerBase partManager, int value )
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.Paragraphs, null, value );
		}

		#endregion // Paragraphs Element

		#region PresentationFormat Element

		/// <summary>
		/// Returns the current PresentationFormat value.
		/// </summary>
		public static void ReadPresentationFormatElement( XmlPartManagerBase partManager, out string value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement( partManager, OfficeDocumentExtendedProperties.PresentationFormat, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		/// <summary>
		/// Sets the current PresentationFormat value.
		/// </summary>
		public static void WritePresentationFormatElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement( partManager, OfficeDocumentExtendedProperties.PresentationFormat, null, value, null, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		#endregion // PresentationFormat Element

		#region Properties Element

		/// <summary>
		/// Reads an open (but empty) Properties element.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadPropertiesElement( XmlPartManagerBase partManager )
		{
		}

		/// <summary>
		/// Writes a an open Properties element (with no child elements).
		/// </summary>
		public static void WritePropertiesElement( XmlPartManagerBase partManager )
		{
			// The start element has to be opened before the namespace declarations are written,
			// because the declarations attach to the element currently open.
			partManager.XmlWriteManager.WriteStartElement( OfficeDocumentExtendedProperties.Properties, (string)null );

			// This local is assigned but never read; the declarations below get their URIs through
			// the namespace instances instead.
			ST_ConformanceClass conformance = partManager.DocumentManager.Conformance;

			// always write the vtypes namespace declaration so that we can write the
			// vt:vector element
			//
			partManager.XmlWriteManager.WriteNamespaceDeclaration( OfficeDocumentExtendedProperties.Instance, false );
			// The vtypes declaration goes on the root so that nested vt:vector elements, such as
			// those under HeadingPairs and TitlesOfParts, can use the prefix without declaring it
			// again.
			partManager.XmlWriteManager.WriteNamespaceDeclaration( OfficeDocumentDocPropsVTypes.Instance, false );
		}

		#endregion // Properties Element

		#region ScaleCrop Element

		/// <summary>
		/// Returns the current ScaleCrop value.
		/// </summary>
		public static void ReadScaleCropElement( XmlPartManagerBase partManager, out bool value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlBooleanElement( partManager, OfficeDocumentExtendedProperties.ScaleCrop );
		}

		/// <summary>
		/// Sets the current ScaleCrop value.
		/// </summary>
		public static void WriteScaleCropElement(XmlPartManagerBase partManager, bool value)
		{
			XmlNamespaceDefinitionBase.WriteXmlBooleanElement( partManager, OfficeDocumentExtendedProperties.ScaleCrop, null, value );
		}

		#endregion // ScaleCrop Element

		#region SharedDoc Element

		/// <summary>
		/// Returns the current SharedDoc value.
		/// </summary>
		public static void ReadSharedDocElement( XmlPartManagerBase partManager, out bool value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlBooleanElement( partManager, OfficeDocumentExtendedProperties.SharedDoc );
		}

		/// <summary>
		/// Sets the current SharedDoc value.
		/// </summary>
		public static void WriteSharedDocElement(XmlPartManagerBase partManager, bool value)
		{
			XmlNamespaceDefinitionBase.WriteXmlBooleanElement( partManager, OfficeDocumentExtendedProperties.SharedDoc, null, value );
		}

		#endregion // SharedDoc Element

		#region Slides Element

		/// <summary>
		/// Returns the current Slides value.
		/// </summary>
		public static void ReadSlidesElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.Slides, true );
		}

		/// <summary>
		/// Sets the current Slides value.
		/// </summary>
		public static void WriteApplicationElement( XmlPartManagerBase partManager, int value )
		{
			// The method name overloads WriteApplicationElement with an int parameter, but the
			// element it writes is Slides, as the constant shows.
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.Slides, null, value );
		}

		#endregion // Slides Element

		#region Template Element

		/// <summary>
		/// Returns the current Template value.
		/// </summary>
		public static void ReadTemplateElement( XmlPartManagerBase partManager, out string value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement( partManager, OfficeDocumentExtendedProperties.Template, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		/// <summary>
		/// Sets the current Template value.
		/// </summary>
		public static void WriteTemplateElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement( partManager, OfficeDocumentExtendedProperties.Template, null, value, null, XmlNamespaceDefinitionBase.PreserveSpaceMode.None );
		}

		#endregion // Template Element

		#region TitlesOfParts Element

		/// <summary>
		/// Reads an existing empty TitlesOfParts element so that we position 
		/// the XmlReader to its start tag for calling subsequent ReadElement calls.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadTitlesOfPartsElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Sets an empty TitlesOfParts element.
		/// </summary>
		public static void WriteTitlesOfPartsElement(XmlPartManagerBase partManager)
		{
			// Like HeadingPairs, only the start tag is written; the caller supplies the vector
			// content and the end tag.
			partManager.XmlWriteManager.WriteStartElement( OfficeDocumentExtendedProperties.TitlesOfParts, (string)null );
		}

		#endregion // TitlesOfParts Element

		#region TotalTime Element

		/// <summary>
		/// Returns the current TotalTime value.
		/// </summary>
		public static void ReadTotalTimeElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.TotalTime, true );
		}

		/// <summary>
		/// Sets the current TotalTime value.
		/// </summary>
		public static void WriteTotalTimeElement(XmlPartManagerBase partManager, int value)
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.TotalTime, null, value );
		}

		#endregion // TotalTime Element

		#region Words Element

		/// <summary>
		/// Returns the current Words value.
		/// </summary>
		public static void ReadWordsElement( XmlPartManagerBase partManager, out int value )
		{
			value = XmlNamespaceDefinitionBase.ReadXmlIntElement( partManager, OfficeDocumentExtendedProperties.Words, true );
		}

		/// <summary>
		/// Sets the current Words value.
		/// </summary>
		public static void WriteWordsElement(XmlPartManagerBase partManager, int value)
		{
			XmlNamespaceDefinitionBase.WriteXmlIntElement( partManager, OfficeDocumentExtendedProperties.Words, null, value );
		}

		#endregion // Words Element

		#endregion // Custom Property Element Helpers
	}

	#endregion // OfficeDocumentExtendedProperties    
}
