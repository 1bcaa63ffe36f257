/*
 * Names a plain List of GridPattern objects with no added members.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Grid
{
	#region GridPatternCollection

	internal class GridPatternCollection : List<GridPattern>
	{
	}

	#endregion //GridPatternCollection
}
