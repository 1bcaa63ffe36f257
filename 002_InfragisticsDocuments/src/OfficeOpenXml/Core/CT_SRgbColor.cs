/*
 * An sRGB color choice holding an ST_HexColorRGB in Value. The static Read parses the val
 * attribute of the element the part manager's reader is currently on, and Accept dispatches to
 * VisitCT_SRgbColor.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_SRgbColor : EG_ColorChoice, IEG_ColorChoice
	{
		#region Public Properties

		public ST_HexColorRGB Value { get; set; }

		#endregion // Public Properties

		#region Methods

		public static void Read(XmlPartManagerBase partManager, out ST_HexColorRGB val)
		{
			// Starts at the default, so an element without a val attribute yields
			// default(ST_HexColorRGB); every other attribute is ignored.
			val = default(ST_HexColorRGB);
			foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						val = ST_HexColorRGB.Parse(attr.Value);
						break;
				}
			}
		}

		#endregion // Methods

		#region IEG_ColorChoice Members

		public override TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitCT_SRgbColor(this, argument);
		}

		#endregion // IEG_ColorChoice Members
	}
}
