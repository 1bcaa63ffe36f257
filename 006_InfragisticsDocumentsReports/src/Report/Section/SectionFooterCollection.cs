/*
 * A typed list of SectionFooter objects; it adds no members of its own.
 */
using System.Collections.Generic;


namespace Infragistics.Documents.Reports.Report.Section
{
    class SectionFooterCollection : List<SectionFooter>
    {
        public SectionFooterCollection()
        {
        }
    }
}
