/*
 * Bundles the settings for a grid footer: the Repeat flag, vertical margins and a nested cell
 * pattern. Apply sets the flag and margins on the footer first, then formats each of its cells
 * with the cell pattern.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public class GridFooterPattern
    {
        bool _repeat;
        VerticalMargins _margins;
        GridCellPattern _cell;

        public GridFooterPattern()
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

        public void Apply(IGridFooter footer)
        {
            if (footer == null)
                throw new ArgumentNullException("footer");

            footer.Repeat = _repeat;
            footer.Margins = _margins;

            // Casting to GridFooter gives access to Cells; a footer of any other IGridFooter type
            // throws InvalidCastException.
            foreach (GridCell cell in ((GridFooter)footer).Cells)
                _cell.Apply(cell);
        }
    }
}
