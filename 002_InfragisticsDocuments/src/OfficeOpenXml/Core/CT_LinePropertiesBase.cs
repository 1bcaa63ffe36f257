namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_LinePropertiesBase
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_LinePropertiesBase
	{
		#region Public Properties
		/// <summary>
		/// algn attribute value
		/// </summary>
		/// <value>
		/// ST_PenAlignment
		/// </value>
		public ST_PenAlignment? Algn { get; set; }

		/// <summary>
		/// cap attribute value
		/// </summary>
		/// <value>
		/// ST_LineCap
		/// </value>
		public ST_LineCap? Cap { get; set; }

		/// <summary>
		/// cmpd attribute value
		/// </summary>
		/// <value>
		/// ST_CompoundLine
		/// </value>
		public ST_CompoundLine? Cmpd { get; set; }

		/// <summary>
		/// headEnd
		/// </summary>
		/// <value>
		/// CT_LineEndProperties
		/// </value>
		public CT_LineEndProperties HeadEnd { get; set; }

		/// <summary>
		/// EG_LineDashProperties
		/// </summary>
		/// <value>
		/// EG_LineDashProperties
		/// </value>
		public IEG_LineDashProperties LineDash { get; set; }

		/// <summary>
		/// EG_LineJoinProperties
		/// </summary>
		/// <value>
		/// EG_LineJoinProperties
		/// </value>
		public IEG_LineJoinProperties LineJoin { get; set; }

		/// <summary>
		/// tailEnd
		/// </summary>
		/// <value>
		/// CT_LineEndProperties
		/// </value>
		public CT_LineEndProperties TailEnd { get; set; }

		/// <summary>
		/// w attribute value
		/// </summary>
		/// <value>
		/// ST_LineWidth
		/// </value>
		public ST_LineWidth? W { get; set; }
		#endregion // Public Properties
	}
}
