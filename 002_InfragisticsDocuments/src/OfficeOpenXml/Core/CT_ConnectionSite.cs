namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_ConnectionSite
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_ConnectionSite
	{
		#region Public Properties

		/// <summary>
		/// connection angle
		/// </summary>
		/// <value>
		/// ST_AdjAngle
		/// </value>
		public ST_AdjAngle Ang { get; set; }

		/// <summary>
		/// connection location
		/// </summary>
		public CT_AdjPoint2D Pos { get; set; }
		#endregion // Public Properties
	}
}
