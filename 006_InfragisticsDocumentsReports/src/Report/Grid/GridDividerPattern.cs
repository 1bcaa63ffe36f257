/*
 * Bundles the settings for a grid divider: the Inner flag, vertical margins and a nested cell
 * pattern. Apply copies the flag and margins onto the divider, then runs the cell pattern over
 * each of the divider's cells.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public class GridDividerPattern
    {
        bool _inner;
        VerticalMargins _margins;
        GridCellPattern _cell;

        public GridDividerPattern()
        {
            _margins = new VerticalMargins();
            _cell = new GridCellPattern();
        }

        public GridCellPattern Cell
        {
            get { return _cell; }
        }

        public bool Inner
        {
            get { return _inner; }
            set { _inner = value; }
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

        public void Apply(IGridDivider divider)
        {
            if (divider == null)
                throw new ArgumentNullException("divider");

            divider.Inner = _inner;
            divider.Margins = _margins;

            // The cast means Apply accepts only dividers of the concrete GridDivider type; any
            // other IGridDivider throws InvalidCastException.
            foreach (GridCell cell in ((GridDivider)divider).Cells)
                _cell.Apply(cell);
        }
    }
}
