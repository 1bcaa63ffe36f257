/*
 * A quadratic Bezier segment with points Pt1 and Pt2. Accept dispatches to
 * VisitCT_Path2DQuadBezierTo, and Save writes an element under the passed name containing the
 * non-null points as pt children.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Path2DQuadBezierTo : IPath2DCommand, ISaveToXLSX
	{
		#region Public Properties

		public CT_AdjPoint2D Pt1 { get; set; }

		public CT_AdjPoint2D Pt2 { get; set; }

		#endregion //Public Properties

		#region IPath2DCommand Members

		public TResult Accept<TArg, TResult>(IPath2DCommandVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitCT_Path2DQuadBezierTo(this, argument);
		}

		#endregion //IPath2DCommand Members

		#region ISaveToXLSX Members

		string ISaveToXLSX.ElementName { get { return OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.quadBezTo; } }

		void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
		{
			writer.WriteStartElement(elementName);
			// Pt1 is written before Pt2 and null points are skipped, so output with only Pt2 set
			// is one pt child, the same as output with only Pt1 set.
			if (this.Pt1 != null)
				this.Pt1.Save(partManager, OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.pt);
			if (this.Pt2 != null)
				this.Pt2.Save(partManager, OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.pt);
			writer.WriteEndElement();
		}

		#endregion //ISaveToXLSX Members
	}
}
