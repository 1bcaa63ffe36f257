namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_Connection
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_Connection
	{
		#region Public Properties
		/// <summary>
		/// destination id
		/// </summary>
		/// <value>
		/// ST_DrawingElementId
		/// </value>
		public uint Id { get; set; }

		/// <summary>
		/// index on connection site
		/// </summary>
		/// <value>
		/// ST_Index
		/// </value>
		public uint Idx { get; set; }
		#endregion // Public Properties
	}
}
