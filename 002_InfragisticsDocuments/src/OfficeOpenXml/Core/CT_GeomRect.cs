namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_GeomRect
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_GeomRect
	{
		#region Public Properties
		/// <summary>
		/// B
		/// </summary>
		/// <value>
		/// ST_AdjCoordinate
		/// </value>
		public ST_AdjCoordinate B { get; set; }

		/// <summary>
		/// L
		/// </summary>
		/// <value>
		/// ST_AdjCoordinate
		/// </value>
		public ST_AdjCoordinate L { get; set; }


		/// <summary>
		/// R
		/// </summary>
		/// <value>
		/// ST_AdjCoordinate
		/// </value>
		public ST_AdjCoordinate R { get; set; }

		/// <summary>
		/// T
		/// </summary>
		/// <value>
		/// ST_AdjCoordinate
		/// </value>
		public ST_AdjCoordinate T { get; set; }

		#endregion // Public Properties
	}
}
