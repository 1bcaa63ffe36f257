/*
 * A plain generic list of TOC items with no added members.
 */
using System.Collections.Generic;
namespace Infragistics.Documents.Reports.Report.TOC
{
    internal class ItemCollection : List<Item>
    {
        public ItemCollection()
        {
        }
    }
}
