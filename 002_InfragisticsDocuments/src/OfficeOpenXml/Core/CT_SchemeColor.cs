/*
 * A scheme color choice holding an ST_SchemeColorVal. Accept overrides the EG_ColorChoice member
 * and dispatches to VisitCT_SchemeColor.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_SchemeColor : EG_ColorChoice, IEG_ColorChoice
	{
		#region Public Properties

		public ST_SchemeColorVal Value { get; set; }

		#endregion // Public Properties

		#region IEG_ColorChoice Members

		public override TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_SchemeColor(this, argument);
		}

		#endregion // IEG_ColorChoice Members
	}
}
