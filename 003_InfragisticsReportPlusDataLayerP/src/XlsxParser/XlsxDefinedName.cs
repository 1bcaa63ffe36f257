/*
 * Holds a workbook defined name and its formula text; CellRange parses that text again on each
 * call through XlsxUtility.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxDefinedName
	/// </summary>
public class XlsxDefinedName
{
	#region Members & Methods

		public string Name { get; set; }
		public string Expresion { get; set; }

		public XlsxAdjacentCellRange CellRange()
		{
			return XlsxUtility.ParseNamedRangeExpression(this.Expresion);
		}
		#endregion // Members & Methods
}
}
