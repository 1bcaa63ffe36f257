/*
 * A typed list of Range objects; it adds no members of its own.
 */
using System;
using System.Collections.Generic;


namespace Infragistics.Documents.Reports.Report.Section
{
    class RangeCollection : List<Range>
    {
        public RangeCollection()
        {
        }
    }
}
