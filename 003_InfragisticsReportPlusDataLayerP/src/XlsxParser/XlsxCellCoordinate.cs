/*
 * Mutable row and column pair with no range checks; a new instance has both values at 0.
 */
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxCellCoordinate
	/// </summary>
public class XlsxCellCoordinate
{
	#region Members & Methods

		public int Row { get; set; }
		public int Column { get; set; }

		public XlsxCellCoordinate()
		{
		}
		#endregion // Members & Methods
}
}
