/*
 * Holds one set of cell formatting (alignment, borders, paddings, background) and writes it onto a
 * cell through Apply. Alignment and borders exist from construction and their setters refuse null.
 * Paddings and background are created only when their getter is first read.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public class GridCellPattern
    {
        ContentAlignment _alignment;
        Borders _borders;
        Paddings _paddings;
        Background _background;

        public GridCellPattern()
        {
            _alignment = new ContentAlignment();
            _borders = new Borders();
        }

        public ContentAlignment Alignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                _alignment = value;
            }
        }

        public Background Background
        {
            get
            {
                // Created on first read, so a pattern whose background is never touched keeps the
                // field null for Apply.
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

        public void Apply(IGridCell cell)
        {
            if (cell == null)
                throw new ArgumentNullException("cell");

            // Apply reads the fields directly, not the lazy getters, so paddings or a background
            // that were never read, or were set to null, reach the cell as null.
            cell.Alignment = _alignment;
            cell.Borders = _borders;
            cell.Paddings = _paddings;
            cell.Background = _background;
        }
    }
}
