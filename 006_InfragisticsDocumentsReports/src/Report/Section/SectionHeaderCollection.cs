/*
 * A typed list of SectionHeader objects; it adds no members of its own.
 */
using System.Collections.Generic;


namespace Infragistics.Documents.Reports.Report.Section
{
    class SectionHeaderCollection : List<SectionHeader>
    {
        public SectionHeaderCollection()
        {
        }
    }
}
