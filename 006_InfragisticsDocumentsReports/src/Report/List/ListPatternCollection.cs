/*
 * A typed list of ListPattern items that adds no members of its own.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.List
{
	internal class ListPatternCollection : List<ListPattern>
	{
		public ListPatternCollection()
		{
		}
	}
}
