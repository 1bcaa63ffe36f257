/*
 * A system color choice holding an ST_SystemColorVal in Value and an ST_HexColorRGB in LastColor.
 * Accept overrides the EG_ColorChoice member, defaults argument to default(TArg), and dispatches
 * to VisitCT_SysColor.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_SysColor
	/// </summary>
	internal class CT_SysColor : EG_ColorChoice, IEG_ColorChoice
	{
		#region Public Properties

		public ST_HexColorRGB LastColor { get; set; }

		public ST_SystemColorVal Value { get; set; }

		#endregion // Public Properties

		#region IEG_ColorChoice Members

		public override TResult Accept<TArg, TResult>(IEG_ColorChoiceVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitCT_SysColor(this, argument);
		}
		#endregion // IEG_ColorChoice Members
	}
}
