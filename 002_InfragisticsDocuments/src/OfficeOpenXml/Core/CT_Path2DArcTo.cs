/*
 * An arc segment of a drawing path holding WR, HR, StAng and SwAng. Visitors reach it through
 * Accept, which dispatches to VisitCT_Path2DArcTo. Saving goes through the explicit
 * ISaveToXLSX.Save, which delegates to the static WriteAttributes, so the whole arc is one empty
 * element carrying four attributes.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Path2DArcTo : IPath2DCommand, ISaveToXLSX
	{
		#region Public Properties

		public ST_AdjCoordinate WR { get; set; }

		public ST_AdjCoordinate HR { get; set; }

		public ST_AdjAngle StAng { get; set; }

		public ST_AdjAngle SwAng { get; set; }

		#endregion //Public Properties

		#region IPath2DCommand Members

		/// <summary>
		/// Double dispatch: the visitor's arc-specific method produces the result, and argument is
		/// default(TArg) when omitted.
		/// </summary>
		public TResult Accept<TArg, TResult>(IPath2DCommandVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitCT_Path2DArcTo(this, argument);
		}

		#endregion //IPath2DCommand Members

		#region ISaveToXLSX Members

		string ISaveToXLSX.ElementName { get { return OpenXmlNamespaceDefinition.http___purl_oclc_org_ooxml_drawingml_main.arcTo; } }

		/// <summary>
		/// The writer and saveManager parameters go unused; WriteAttributes takes its writer from
		/// partManager.XmlWriteManager.
		/// </summary>
		void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
		{
			WriteAttributes(partManager, elementName, this);
		}

		#endregion //ISaveToXLSX Members

		#region Methods

		public static void WriteAttributes(XmlPartManagerBase partManager, string elementName, CT_Path2DArcTo instance)
		{
			XmlWriteManager writer = partManager.XmlWriteManager;
			// Opens the element with an explicit null namespace; attributes follow in the order
			// hR, stAng, swAng, wR.
			writer.WriteStartElement(elementName, (string)null);
			// All four values are structs rather than nullable, so each attribute is always
			// written, at its default if never set.
			partManager.XmlWriteManager.WriteAttribute("hR", ST_AdjCoordinate.ToString(instance.HR));
			partManager.XmlWriteManager.WriteAttribute("stAng", ST_AdjAngle.ToString(instance.StAng));
			partManager.XmlWriteManager.WriteAttribute("swAng", ST_AdjAngle.ToString(instance.SwAng));
			partManager.XmlWriteManager.WriteAttribute("wR", ST_AdjCoordinate.ToString(instance.WR));
			writer.WriteEndElement();
		}

		#endregion //Methods
	}
}
