/*
 * Bundles the settings for a grid header: the Repeat flag, vertical margins and a nested cell
 * pattern. Apply writes the flag and margins onto the header, then passes each header cell through
 * the cell pattern.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public class GridHeaderPattern
    {
        bool _repeat;
        VerticalMargins _margins;
        GridCellPattern _cell;

        public GridHeaderPattern()
        {
            _margins = new VerticalMargins();
            _cell = new GridCellPattern();
        }

        public GridCellPattern Cell
        {
            get { return _cell; }
        }

        public bool Repeat
        {
            get { return _repeat; }
            set { _repeat = value; }
        }

        public VerticalMargins Margins
        {
            get
            {
                return _margins;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                _margins = value;
            }
        }

        public void Apply(IGridHeader header)
        {
            if (header == null)
                throw new ArgumentNullException("header");

            header.Repeat = _repeat;
            header.Margins = _margins;

            // Casting to GridHeader gives access to Cells; an IGridHeader of another type throws
            // InvalidCastException.
            foreach (GridCell cell in ((GridHeader)header).Cells)
                _cell.Apply(cell);
        }
    }
}
