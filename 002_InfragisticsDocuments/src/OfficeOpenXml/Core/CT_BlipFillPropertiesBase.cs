namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// This element specifies that a BLIP should be used as a fill.  The image is stretched to fill the entire shape.
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_BlipFillPropertiesBase
	{
		#region Public Properties
		/// <summary>
		/// dpi
		/// </summary>
		/// <value>
		/// ST_DPI
		/// </value>
		public uint? Dpi { get; set; }

		/// <summary>
		/// rotWithShape
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool? RotWithShape { get; set; }

		/// <summary>
		/// Source Rectangle
		/// </summary>
		public CT_RelativeRect SrcRect { get; set; }
		#endregion //Public Properties
	}
}
