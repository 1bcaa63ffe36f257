/*
 * Defines the Office 2010 drawing namespace with prefix a14 as one shared instance; it has no
 * element helpers, and its URI does not depend on the conformance class.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	internal sealed class Drawing2010Main : XmlNamespaceDefinitionBase
	{
		public static readonly Drawing2010Main Instance = new Drawing2010Main();


		private Drawing2010Main()
		{

		}

		private const string Namespace = @"http://schemas.microsoft.com/office/drawing/2010/main";

		private const string _NamespacePrefix = @"a14";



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
