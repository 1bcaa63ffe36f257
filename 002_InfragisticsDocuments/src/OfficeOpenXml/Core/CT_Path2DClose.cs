/*
 * Marks the close of a path's current subpath. It has no data, so Accept only dispatches to
 * VisitCT_Path2DClose, and Save writes an empty element under the name it is given.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Path2DClose : IPath2DCommand, ISaveToXLSX
	{
		#region IPath2DCommand Members

		public TResult Accept<TArg, TResult>(IPath2DCommandVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitCT_Path2DClose(this, argument);
		}

		#endregion //IPath2DCommand Members

		#region ISaveToXLSX Members

		string ISaveToXLSX.ElementName { get { return OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.close; } }

		void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
		{
			// No attributes or children are ever written; partManager and saveManager are not
			// used.
			writer.WriteStartElement(elementName);
			writer.WriteEndElement();
		}

		#endregion //ISaveToXLSX Members
	}
}
