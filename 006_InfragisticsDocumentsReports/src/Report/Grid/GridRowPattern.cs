/*
 * Holds vertical margins and a cell pattern for ordinary grid rows. Apply sets the row's margins,
 * then formats each of the row's existing cells.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public class GridRowPattern
    {
        VerticalMargins _margins;
        GridCellPattern _cell;

        public GridRowPattern()
        {
            _margins = new VerticalMargins();
            _cell = new GridCellPattern();
        }

        public GridCellPattern Cell
        {
            get { return _cell; }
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

        public void Apply(IGridRow row)
        {
            if (row == null)
                throw new ArgumentNullException("row");

            row.Margins = _margins;

            // Casting to GridRow gives access to Cells; a row of another IGridRow type throws
            // InvalidCastException.
            foreach (GridCell cell in ((GridRow)row).Cells)
                _cell.Apply(cell);
        }
    }
}
