namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_FixedPercentage
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_FixedPercentage
	{
		#region Public Properties

		/// <summary>
		/// val
		/// </summary>
		/// <value>
		/// ST_FixedPercentage
		/// </value>
		public ST_FixedPercentage Value { get; set; }

		#endregion // Public Properties
	}
}
