/*
 * Defines a list type that holds QuickTableRow objects in table order.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    internal class QuickTableRowCollection : List<QuickTableRow>
    {
        public QuickTableRowCollection()
        {
        }
    }

}
