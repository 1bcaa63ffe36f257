/*
 * A plain generic list of TOC levels with no added members.
 */
using System.Collections.Generic;
namespace Infragistics.Documents.Reports.Report.TOC
{
    internal class LevelCollection : List<Level>
    {
        public LevelCollection()
        {
        }
    }
}
