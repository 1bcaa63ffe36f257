/*
 * Pairs a sheet name with a two-dimensional cell range; XlsxDefinedName.CellRange returns one,
 * built by XlsxUtility.ParseNamedRangeExpression.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxAdjacentCellRange
	/// </summary>
public class XlsxAdjacentCellRange
{
	#region Members & Methods

		public string SheetName { get; set; }
		public XlsxBiDimRange Range { get; set; }

		public XlsxAdjacentCellRange(string sheetName, XlsxBiDimRange range)
		{
			this.SheetName = sheetName;
			this.Range = range;
		}
		#endregion // Members & Methods
}
}
