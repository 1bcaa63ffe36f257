/*
 * A stretch fill mode whose FillRect holds a CT_RelativeRect or null.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_StretchInfoProperties
	/// </summary>
	internal class CT_StretchInfoProperties : IEG_FillModeProperties
	{
		#region Public Properties

		public CT_RelativeRect FillRect { get; set; }

		#endregion // Public Properties

		#region IEG_FillModeProperties Members

		/// <summary>
		/// Explicit, so reachable only through IEG_FillModeProperties; it hands this instance to
		/// VisitCT_StretchInfoProperties.
		/// </summary>
		TResult IEG_FillModeProperties.Accept<TArg, TResult>(IEG_FillModePropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_StretchInfoProperties(this, argument);
		}

		#endregion // IEG_FillModeProperties Members
	}
}
