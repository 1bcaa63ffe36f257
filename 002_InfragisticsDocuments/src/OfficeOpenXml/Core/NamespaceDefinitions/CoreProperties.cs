/*
 * Maps the package core-properties XML namespace, with prefix cp, to one shared definition and
 * supplies static helpers that read and write its elements through a part manager. Each element
 * name is a strict name: the namespace URI, a slash and the local name, which is the form the part
 * manager compares against. Most read helpers pull the current element's text through the base
 * class string reader, and each write helper emits one element with the cp prefix. The keywords
 * pair works directly with the read and write managers instead, so it can carry an xml:lang
 * attribute. WriteCorePropertiesElement starts the root element and declares the Dublin Core, DCMI
 * type and XML Schema instance namespaces that the child elements use.
 */
using System.Diagnostics;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	internal sealed class CoreProperties : XmlNamespaceDefinitionBase
	{
		/// <summary>
		/// Single shared instance; the private constructor stops any other instance from being
		/// made, so namespace declarations are written by passing this object.
		/// </summary>
		public static readonly CoreProperties Instance = new CoreProperties();


		private CoreProperties()
		{

		}

		private const string Namespace = @"http://schemas.openxmlformats.org/package/2006/metadata/core-properties";

		private const string _NamespacePrefix = @"cp";


		#region Definitions
		/// <summary>
		/// Strict element names are the namespace URI with a slash and the local name appended, for
		/// example the namespace followed by /category.
		/// </summary>
		public const string category = @"http://schemas.openxmlformats.org/package/2006/metadata/core-properties/category";

		public const string contentStatus = @"http://schemas.openxmlformats.org/package/2006/metadata/core-properties/contentStatus";

		public const string coreProperties = @"http://schemas.openxmlformats.org/package/2006/metadata/core-properties/coreProperties";

		public const string keywords = @"http://schemas.openxmlformats.org/package/2006/metadata/core-properties/keywords";

		public const string lastModifiedBy = @"http://schemas.openxmlformats.org/package/2006/metadata/core-properties/lastModifiedBy";

		public const string revision = @"http://schemas.openxmlformats.org/package/2006/metadata/core-properties/revision";

		public const string version = @"http://schemas.openxmlformats.org/package/2006/metadata/core-properties/version";
		#endregion // Definitions

        /// <summary>
        /// The conformance class is not consulted, so strict and transitional documents get the
        /// same URI.
        /// </summary>
        public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return Namespace;
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		#region ElementHelpers

		#region category

		/// <summary>
		/// Reads the current element's text in HonorBoth whitespace mode, the same mode
		/// WriteCategoryElement uses for this element.
		/// </summary>
		public static void ReadCategoryElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, category, PreserveSpaceMode.HonorBoth);
		}






		public static void WriteCategoryElement(XmlPartManagerBase partManager,  string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, category, _NamespacePrefix, value, null, PreserveSpaceMode.HonorBoth);
		}







		#endregion // category

		#region contentStatus

		public static void ReadContentStatusElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, contentStatus, PreserveSpaceMode.HonorBoth);
		}






		public static void WriteContentStatusElement(XmlPartManagerBase partManager,  string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, contentStatus, _NamespacePrefix, value, null, PreserveSpaceMode.HonorBoth);
		}







		#endregion // contentStatus

		#region coreProperties




		/// <summary>
		/// Marked Conditional on DEBUG, so calls to it are removed from builds without that symbol;
		/// its body is empty.
		/// </summary>
		[Conditional("DEBUG")]
		public static void ReadCorePropertiesElement(XmlPartManagerBase partManager )
		{
		}








		/// <summary>
		/// Starts the cp:coreProperties element and declares five namespaces on it, each through
		/// its shared instance, before any child element is written. The element is not ended in
		/// this method.
		/// </summary>
		public static void WriteCorePropertiesElement(XmlPartManagerBase partManager )
		{
			partManager.XmlWriteManager.WriteStartElement(CoreProperties.coreProperties, _NamespacePrefix);

			var conf = partManager.DocumentManager.Conformance;

			partManager.XmlWriteManager.WriteNamespaceDeclaration(CoreProperties.Instance, false);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(DcElements.Instance, false);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(DcTerms.Instance, false);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(DcDcmiType.Instance, false);
			partManager.XmlWriteManager.WriteNamespaceDeclaration(XmlSchemaInstance.Instance, false);
		
        }






		#endregion // coreProperties

		#region keywords

		/// <summary>
		/// Finds the xml:lang attribute by its strict name, the XML namespace URI plus /lang, and
		/// takes the text straight from the read manager; langValue is null when no attribute
		/// matches.
		/// </summary>
		public static void ReadKeywordsElement(XmlPartManagerBase partManager, out string langValue, out string value)
		{
			langValue = partManager.GetOnlyAttributeValue("http://www.w3.org/XML/1998/namespace/lang");
			value = partManager.XmlReadManager.CurrentElementValue;
		}




		/// <summary>
		/// Writes the start tag, then the xml:lang attribute, then the text; attributes must
		/// precede element content, so these steps cannot be reordered.
		/// </summary>
		public static void WriteKeywordsElement(XmlPartManagerBase partManager, string langValue, string value)
		{
			partManager.XmlWriteManager.WriteStartElement(CoreProperties.keywords, _NamespacePrefix);

			partManager.XmlWriteManager.WriteAttribute("http://www.w3.org/XML/1998/namespace/lang", langValue);

			partManager.XmlWriteManager.WriteValue(value);
		}





		#endregion // keywords

		#region lastModifiedBy

		/// <summary>
		/// Unlike category and content status, lastModifiedBy, revision and version use
		/// PreserveSpaceMode.None for both reading and writing.
		/// </summary>
		public static void ReadLastModifiedByElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, lastModifiedBy, PreserveSpaceMode.None);
		}

		public static void WriteLastModifiedByElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, lastModifiedBy, _NamespacePrefix, value, null, PreserveSpaceMode.None);
		}


		#endregion // lastModifiedBy

		#region revision

		public static void ReadRevisionElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, revision, PreserveSpaceMode.None);
		}

		public static void WriteRevisionElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, revision, _NamespacePrefix, value, null, PreserveSpaceMode.None);
		}


		#endregion // revision

		#region version

		public static void ReadVersionElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, version, PreserveSpaceMode.None);
		}

		public static void WriteVersionElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, version, _NamespacePrefix, value, null, PreserveSpaceMode.None);
		}


		#endregion // version
		#endregion // ElementHelpers

	}

}
