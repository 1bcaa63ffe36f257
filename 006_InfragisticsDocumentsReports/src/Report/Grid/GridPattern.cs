/*
 * Aggregates patterns for every part of a grid (columns, header, footer, divider, rows) plus
 * grid-level borders, margins, paddings and background. Apply walks a grid in a fixed order: each
 * column, then the header, footer and divider, then the grid's own box settings, then each
 * existing row. The sub-patterns are created once in the constructor and exposed read-only, so
 * callers configure them in place.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public class GridPattern
    {
        GridColumnPattern _column;
        GridHeaderPattern _header;
        GridFooterPattern _footer;
        GridDividerPattern _divider;
        Borders _borders;
        Margins _margins;
        Paddings _paddings;
        Background _background;
        GridRowPattern _row;

        public GridPattern()
        {
            _column = new GridColumnPattern();
            _header = new GridHeaderPattern();
            _footer = new GridFooterPattern();
            _divider = new GridDividerPattern();
            _borders = new Borders();
            _row = new GridRowPattern();
        }

        public Background Background
        {
            get
            {
                if (_background == null)
                    _background = new Background();
                return _background;
            }
            set { _background = value; }
        }

        public Borders Borders
        {
            get
            {
                return _borders;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _borders = value;
            }
        }

        public GridColumnPattern Column
        {
            get { return _column; }
        }

        public GridDividerPattern Divider
        {
            get { return _divider; }
        }

        public GridFooterPattern Footer
        {
            get { return _footer; }
        }

        public GridHeaderPattern Header
        {
            get { return _header; }
        }

        public Paddings Paddings
        {
            get
            {
                if (_paddings == null)
                    _paddings = new Paddings();
                return _paddings;
            }
            set { _paddings = value; }
        }

        public GridRowPattern Row
        {
            get { return _row; }
        }

        public Margins Margins
        {
            get
            {
                if (_margins == null)
                    _margins = new Margins();
                return _margins;
            }
            set { _margins = value; }
        }

        public void Apply(IGrid grid)
        {
            if (grid == null)
                throw new ArgumentNullException("grid");

            // The cast limits Apply to the concrete Grid type; any other IGrid implementation
            // throws InvalidCastException.
            Grid gridDef = (Grid)grid;
            foreach (GridColumn column in gridDef.Columns)
                _column.Apply(column);
            _header.Apply(grid.Header);
            _footer.Apply(grid.Footer);
            _divider.Apply(grid.Divider);
            // These read the fields, not the lazy getters, so margins, paddings or a background
            // that were never read, or were set to null, are passed as null; borders can never be
            // null here.
            grid.Borders = _borders;
            grid.Margins = _margins;
            grid.Paddings = _paddings;
            grid.Background = _background;

            // Only rows already in the grid are touched here; GridRow.AddCell separately applies
            // Row.Cell to cells added later.
            foreach (GridRow row in gridDef.Rows)
                _row.Apply(row);
        }
    }
}
