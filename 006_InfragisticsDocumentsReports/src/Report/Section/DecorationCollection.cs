/*
 * A typed list of Decoration objects; it adds no members of its own.
 */
using System.Collections.Generic;


namespace Infragistics.Documents.Reports.Report.Section
{
    class DecorationCollection : List<Decoration>
    {
        public DecorationCollection()
        {
        }
    }
}
