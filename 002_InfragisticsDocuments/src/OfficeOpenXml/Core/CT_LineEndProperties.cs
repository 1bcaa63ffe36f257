namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_LineEndProperties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_LineEndProperties
	{
		#region Public Properties

		/// <summary>
		/// len attribute of tailEnd or headEnd
		/// </summary>
		/// <value>
		/// ST_LineEndLength
		/// </value>
		public ST_LineEndLength? Len { get; set; }

		/// <summary>
		/// type attribute of tailEnd or headEnd
		/// </summary>
		/// <value>
		/// ST_LineEndType
		/// </value>
		public ST_LineEndType? Type { get; set; }

		/// <summary>
		/// w attribute of tailEnd or headEnd
		/// </summary>
		/// <value>
		/// ST_LineEndWidth
		/// </value>
		public ST_LineEndWidth? W { get; set; }

		#endregion // Public Properties
	}

}
