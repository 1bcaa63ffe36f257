/*
 * A plain typed list of GridRow objects with no added behavior.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Grid
{
	internal class RowCollection : List<GridRow>
	{
		public RowCollection()
		{
		}
	}
}
