/*
 * Ordered list of stationeries that Section.AddPage indexes by page index within a section.
 */
using System.Collections.Generic;
namespace Infragistics.Documents.Reports.Report.Section
{
    internal class StationeryCollection : List<Stationery>
    {
        public StationeryCollection()
        {
        }
    }
}
