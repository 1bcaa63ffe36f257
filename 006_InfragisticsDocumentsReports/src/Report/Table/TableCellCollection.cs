/*
 * A plain list of table cells with no members beyond List<TableCell>.
 */
using System.Collections.Generic;


namespace Infragistics.Documents.Reports.Report.Table
{
	internal class TableCellCollection : List<TableCell>
	{
		public TableCellCollection() : base()
		{
		}
	}
}
