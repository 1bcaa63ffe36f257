/*
 * Defines the DCMI type namespace with prefix dcmitype as one shared instance; it has no element
 * helpers and is declared on the core properties root element.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	internal sealed class DcDcmiType : XmlNamespaceDefinitionBase
	{
		public static readonly DcDcmiType Instance = new DcDcmiType();


		private DcDcmiType()
		{

		}

		private const string Namespace = @"http://purl.org/dc/dcmitype/";

		private const string _NamespacePrefix = @"dcmitype";




		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			return Namespace;
		}

		public override string NamespacePrefix
		{
			get { return _NamespacePrefix; }
		}
	}
}
