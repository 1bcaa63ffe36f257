using System.Collections.Generic;

#if GRID || RELEASE

namespace Infragistics.Documents.Reports.Report.Grid
{
    internal class GridCellCollection : List<GridCell>
    {
    }
}

#endif
