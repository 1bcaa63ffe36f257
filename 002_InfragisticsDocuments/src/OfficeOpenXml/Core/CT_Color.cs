namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_Color
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_Color
	{
		#region Public Properties

		/// <summary>
		/// EG_ColorChoice
		/// </summary>
		/// <value>
		/// EG_ColorChoice
		/// </value>
		public EG_ColorChoice Value { get; set; }

		#endregion // Public Properties
	}
}
