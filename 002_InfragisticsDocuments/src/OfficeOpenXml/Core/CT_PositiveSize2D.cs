namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Specifies the size of a 2D object which cannot be negative.
	/// </summary>
	internal class CT_PositiveSize2D
    {
		/// <summary>
		/// Specifies the width of the 2D object.
		/// </summary>
		public ST_PositiveCoordinate CX { get; set; }

		/// <summary>
		/// Specifies the height of the 2D object.
		/// </summary>
		public ST_PositiveCoordinate CY { get; set; }
	}
}
