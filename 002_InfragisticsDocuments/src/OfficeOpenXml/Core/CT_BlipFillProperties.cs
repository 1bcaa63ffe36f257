/*
 * Blip fill model that adds the image reference and a fill mode to the shared base properties, and
 * takes part in fill-properties visitor dispatch.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_BlipFillProperties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_BlipFillProperties : CT_BlipFillPropertiesBase, IEG_FillProperties
	{
		#region Public Properties

		/// <summary>
		/// Blip
		/// </summary>
		public CT_Blip Blip { get; set; }

		public IEG_FillModeProperties FillMode { get; set; }
		#endregion //Public Properties

		#region IEG_FillProperties Members

		/// <summary>
		/// Double dispatch: the visitor's CT_BlipFillProperties overload receives this instance
		/// along with the caller's argument.
		/// </summary>
		TResult IEG_FillProperties.Accept<TArg, TResult>( IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_BlipFillProperties( this, argument );
		}

		#endregion //IEG_FillProperties Members
	}

}
