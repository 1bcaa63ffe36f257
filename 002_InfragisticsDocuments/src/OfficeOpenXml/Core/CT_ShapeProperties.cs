/*
 * Shape properties adding Geom, Ln and Xfrm to the BwMode and Fill inherited from
 * CT_ShapePropertiesBase, plus a static Read that parses the bwMode attribute of the current
 * element.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_ShapeProperties : CT_ShapePropertiesBase
	{
		#region Public Properties

		public IEG_Geometry Geom { get; set; }

		public CT_LineProperties Ln { get; set; }

		public CT_Transform2D Xfrm { get; set; }

		#endregion //Public Properties

		#region Methods

		public static void Read(XmlPartManagerBase partManager, out ST_BlackWhiteMode? bwMode)
		{
			// Stays null when no bwMode attribute is present; otherwise it holds what
			// ParseAttributeEnumValue returns for the text, given ST_BlackWhiteMode.clr as its
			// second argument. Other attributes are ignored.
			bwMode = null;
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "bwMode":
						bwMode = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BlackWhiteMode>(attr.Value, ST_BlackWhiteMode.clr);
						break;
				}
			}
		}
		#endregion //Methods
	}
}
