namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_DashStop
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_DashStop
	{
		#region Public Properties
		/// <summary>
		/// d - Dash Length
		/// </summary>
		/// <value>
		/// ST_PositivePercentage
		/// </value>
		public ST_PositivePercentage D { get; set; }

		/// <summary>
		/// sp - Space Length
		/// </summary>
		/// <value>
		/// ST_PositivePercentage
		/// </value>
		public ST_PositivePercentage Sp { get; set; }

		#endregion // Public Properties
	}
}
