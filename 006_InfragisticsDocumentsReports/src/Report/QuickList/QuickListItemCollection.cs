/*
 * Defines a list type that holds QuickListItem objects.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.QuickList
{
	internal class QuickListItemCollection : List<QuickListItem>
	{
        public QuickListItemCollection()
        {
        }
	}
}
