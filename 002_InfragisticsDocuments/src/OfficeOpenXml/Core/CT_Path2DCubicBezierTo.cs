/*
 * A cubic Bezier segment of a path with three points, Pt1 to Pt3. Accept dispatches to
 * VisitCT_Path2DCubicBezierTo, and Save writes an element under the passed name whose children are
 * the points, each saved by CT_AdjPoint2D.Save as a pt element.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Path2DCubicBezierTo : IPath2DCommand, ISaveToXLSX
	{
		#region Public Properties

		public CT_AdjPoint2D Pt1 { get; set; }

		public CT_AdjPoint2D Pt2 { get; set; }

		public CT_AdjPoint2D Pt3 { get; set; }

		#endregion //Public Properties

		#region IPath2DCommand Members

		public TResult Accept<TArg, TResult>(IPath2DCommandVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitCT_Path2DCubicBezierTo(this, argument);
		}

		#endregion //IPath2DCommand Members

		#region ISaveToXLSX Members

		string ISaveToXLSX.ElementName { get { return OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.cubicBezTo; } }

		void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
		{
			writer.WriteStartElement(elementName);
			// Points go out in the order Pt1, Pt2, Pt3 and any null point is skipped, so with Pt1
			// null and Pt2, Pt3 set the element holds only two pt children and their order alone
			// no longer shows which points they were.
			if (this.Pt1 != null)
				this.Pt1.Save(partManager, OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.pt);
			if (this.Pt2 != null)
				this.Pt2.Save(partManager, OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.pt);
			if (this.Pt3 != null)
				this.Pt3.Save(partManager, OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.pt);
			writer.WriteEndElement();
		}

		#endregion //ISaveToXLSX Members
	}
}
