/*
 * A preset color choice holding an ST_PresetColorVal. Accept overrides the EG_ColorChoice member
 * and dispatches to VisitCT_PresetColor, so color visitors handle it like the other color kinds.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_PresetColor_Core : EG_ColorChoice, IEG_ColorChoice
	{
		#region Public Properties

		public ST_PresetColorVal Value { get; set; }

		#endregion //Public Properties

		#region IEG_ColorChoice Members

		public override TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_PresetColor(this, argument);
		}

		#endregion //IEG_ColorChoice Members
	}
}
