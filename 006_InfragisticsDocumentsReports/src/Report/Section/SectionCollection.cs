/*
 * A plain generic list of Section objects with no added members.
 */
using System.Collections.Generic;
namespace Infragistics.Documents.Reports.Report.Section
{
    internal class SectionCollection : List<Section>
    {
        public SectionCollection()
        {
        }
    }
}
