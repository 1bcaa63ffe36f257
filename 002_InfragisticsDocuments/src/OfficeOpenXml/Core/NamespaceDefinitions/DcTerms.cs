/*
 * Defines the Dublin Core terms namespace, prefix dcterms, as one shared instance and reads and
 * writes the created and modified timestamps. Both helpers pass the element's strict name to the
 * base class date-time reader or writer, so parsing and formatting of the value happen there.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{

	internal sealed class DcTerms : XmlNamespaceDefinitionBase
	{
		public static readonly DcTerms Instance = new DcTerms();


		private DcTerms()
		{

		}

		private const string Namespace = @"http://purl.org/dc/terms/";

		private const string _NamespacePrefix = @"dcterms";


		#region Definitions
		public const string created = @"http://purl.org/dc/terms/created";

		public const string modified = @"http://purl.org/dc/terms/modified";

		public const string W3CDTF = @"http://purl.org/dc/terms/W3CDTF";
		#endregion // Definitions

        public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return Namespace;
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}

		#region ElementHelpers

		#region created

		/// <summary>
		/// Unlike the string helpers, the date-time helpers take no whitespace mode; the parsed
		/// value comes back through the out parameter.
		/// </summary>
		public static void ReadCreatedElement(XmlPartManagerBase partManager, out DateTime value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlDateTimeElement(partManager, created);
		}






		public static void WriteCreatedElement(XmlPartManagerBase partManager,  DateTime value)
		{
			XmlNamespaceDefinitionBase.WriteXmlDateTimeElement(partManager, created, _NamespacePrefix, value);
		}






		#endregion // created

		#region modified

		public static void ReadModifiedElement(XmlPartManagerBase partManager, out DateTime value)
		{
			value = XmlNamespaceDefinitionBase.ReadXmlDateTimeElement(partManager, modified);
		}






		public static void WriteModifiedElement(XmlPartManagerBase partManager,  DateTime value)
		{
			XmlNamespaceDefinitionBase.WriteXmlDateTimeElement(partManager, modified, _NamespacePrefix, value);
		}






		#endregion // modified
		#endregion // ElementHelpers

	}

}
