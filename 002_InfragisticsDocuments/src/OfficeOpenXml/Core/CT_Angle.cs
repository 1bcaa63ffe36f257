namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_Angle
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_Angle
	{
		#region Public Properties

		/// <summary>
		/// value
		/// </summary>
		/// <value>
		/// ST_Angle
		/// </value>
		public ST_Angle Value { get; set; }

		#endregion // Public Properties
	}
}
