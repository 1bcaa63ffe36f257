/*
 * Holds TableRow items, adding nothing to what List provides.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Table
{


    internal class TableRowCollection : List<TableRow>
    {

        public TableRowCollection()
        {
        }
    }
}
