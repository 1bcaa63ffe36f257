/*
 * Defines the Dublin Core elements namespace, prefix dc, as one shared instance and provides read
 * and write helpers for the creator, description, subject and title elements. Each helper passes
 * the element's strict name (namespace URI, slash, local name) to the base class string reader or
 * writer, together with the dc prefix and a whitespace mode. Creator uses PreserveSpaceMode.None,
 * while description, subject and title use HonorBoth. Each read helper uses the same mode as its
 * matching write helper.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	internal sealed class DcElements : XmlNamespaceDefinitionBase
	{
		public static readonly DcElements Instance = new DcElements();


		private DcElements()
		{

		}

		private const string Namespace = @"http://purl.org/dc/elements/1.1/";

		private const string _NamespacePrefix = @"dc";


		#region Definitions
		/// <summary>
		/// Strict names are the namespace URI with the local name appended, for example the
		/// namespace followed by creator.
		/// </summary>
		public const string creator = @"http://purl.org/dc/elements/1.1/creator";

		public const string description = @"http://purl.org/dc/elements/1.1/description";

		public const string subject = @"http://purl.org/dc/elements/1.1/subject";

		public const string title = @"http://purl.org/dc/elements/1.1/title";
		#endregion // Definitions

        /// <summary>
        /// Conformance is not consulted; the URI is the same for every conformance class.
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

		#region creator

		/// <summary>
		/// The out parameter receives whatever the base string reader returns for the current
		/// element.
		/// </summary>
		public static void ReadCreatorElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, creator, PreserveSpaceMode.None);
		}

		public static void WriteCreatorElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, creator, _NamespacePrefix, value, null, PreserveSpaceMode.None);
		}


		#endregion // creator

		#region description

		public static void ReadDescriptionElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, description, PreserveSpaceMode.HonorBoth);
		}

		public static void WriteDescriptionElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, description, _NamespacePrefix, value, null, PreserveSpaceMode.HonorBoth);
		}


		#endregion // description

		#region subject

		public static void ReadSubjectElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, subject, PreserveSpaceMode.HonorBoth);
		}

		public static void WriteSubjectElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, subject, _NamespacePrefix, value, null, PreserveSpaceMode.HonorBoth);
		}


		#endregion // subject

		#region title

		public static void ReadTitleElement(XmlPartManagerBase partManager, out string value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlStringElement(partManager, title, PreserveSpaceMode.HonorBoth);
		}

		public static void WriteTitleElement(XmlPartManagerBase partManager, string value)
		{
			XmlNamespaceDefinitionBase.WriteXmlStringElement(partManager, title, _NamespacePrefix, value, null, PreserveSpaceMode.HonorBoth);
		}


		#endregion // title
		#endregion // ElementHelpers

	}

}
