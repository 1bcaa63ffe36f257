/*
 * Moves a path to Pt. Accept dispatches to VisitCT_Path2DMoveTo, and Save writes an element under
 * the passed name with Pt as its one pt child.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Path2DMoveTo : IPath2DCommand, ISaveToXLSX
	{
		#region Public Properties

		public CT_AdjPoint2D Pt { get; set; }

		#endregion //Public Properties

		#region IPath2DCommand Members

		public TResult Accept<TArg, TResult>(IPath2DCommandVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitCT_Path2DMoveTo(this, argument);
		}

		#endregion //IPath2DCommand Members

		#region ISaveToXLSX Members

		string ISaveToXLSX.ElementName { get { return OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.moveTo; } }

		void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
		{
			writer.WriteStartElement(elementName);
			// A null Pt yields an empty element; the point is written through partManager by
			// CT_AdjPoint2D.Save, not through the writer parameter.
			if (this.Pt != null)
				this.Pt.Save(partManager, OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.pt);
			writer.WriteEndElement();
		}

		#endregion //ISaveToXLSX Members
	}
}
