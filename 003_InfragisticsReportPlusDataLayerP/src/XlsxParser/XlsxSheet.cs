/*
 * Plain record of one sheet entry in the workbook part: display name, sheet id and the
 * relationship id that locates its part.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxSheet
	/// </summary>
public class XlsxSheet
{
	#region Members & Methods

				public string Name { get; set; }
		public string SheetId { get; set; }
		public string RelationshipId { get; set; }
		#endregion // Members & Methods
}
}
