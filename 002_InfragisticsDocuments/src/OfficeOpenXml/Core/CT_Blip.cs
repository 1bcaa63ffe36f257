namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_Blip
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_Blip
	{
		#region Public Properties

		/// <summary>
		/// cstate
		/// </summary>
		/// <value>
		/// ST_BlipCompression
		/// </value>
		public ST_BlipCompression? CState { get; set; }

		/// <summary>
		/// clrFrom
		/// </summary>
		/// <value>
		/// CT_Color
		/// </value>
		public CT_Color ClrFrom { get; set; }

		/// <summary>
		/// clrTo
		/// </summary>
		/// <value>
		/// CT_Color
		/// </value>
		public CT_Color ClrTo { get; set; }

		/// <summary>
		/// id for Embedded Data
		/// </summary>
		/// <value>
		/// ST_RelationshipId
		/// </value>
		public string Embed { get; set; }

		/// <summary>
		/// id for External Linked Data
		/// </summary>
		/// <value>
		/// ST_RelationshipId
		/// </value>
		public string Link { get; set; }

		#endregion // Public Properties
	}
}
