namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_FontReference
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_FontReference
	{
		#region Public Properties
		/// <summary>
		/// EG_ColorChoice
		/// </summary>
		/// <value>
		/// EG_ColorChoice
		/// </value>
		public EG_ColorChoice Color { get; set; }

		/// <summary>
		/// idx
		/// </summary>
		/// <value>ST_FontCollectionIndex</value>
		public ST_FontCollectionIndex Idx { get; set; }

		#endregion // Public Properties
	}
}
