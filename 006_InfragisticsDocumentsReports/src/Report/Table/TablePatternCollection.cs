/*
 * A plain list of table patterns with no members beyond List<TablePattern>.
 */
using System.Collections.Generic;


namespace Infragistics.Documents.Reports.Report.Table
{
	internal class TablePatternCollection : List<TablePattern>
	{
		public TablePatternCollection() : base()
		{
		}
	}
}
