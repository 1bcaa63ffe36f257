namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	///Point2d Coordinates Simple Type represents the coordinates of a point.
	/// </summary>
	internal class CT_Point2D
    {
		/// <summary>
		/// Shifting in the X distance.
		/// </summary>
		public ST_Coordinate X { get; set; }

		/// <summary>
		/// Shifting in the Y distance.
		/// </summary>
		public ST_Coordinate Y { get; set; }
	}
}
