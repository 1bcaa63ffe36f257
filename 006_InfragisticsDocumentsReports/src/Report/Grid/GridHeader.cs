/*
 * A grid row that also carries a Repeat flag and reports itself as ElementType.GridHeader; all
 * measuring and layout come from GridRow.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    internal class GridHeader : GridRow, IGridHeader
    {
        bool _repeat;

        public GridHeader(Report report, Grid grid)
            : base(report, grid)
        {
        }

        public override void Process(Visitor visitor)
        {
            // The visitor sees the header first, then each cell in order, then Exit, so cell
            // visits are bracketed by the header.
            visitor.Process(this);
            foreach (GridCell cell in _cells)
                cell.Process(visitor);
            visitor.Exit(this);
        }

        public override ElementType Type
        {
            get { return ElementType.GridHeader; }
        }

        public bool Repeat
        {
            get { return _repeat; }
            set { _repeat = value; }
        }
    }
}
