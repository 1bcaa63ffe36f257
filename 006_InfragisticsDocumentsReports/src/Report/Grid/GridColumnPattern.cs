/*
 * Carries horizontal margins for grid columns and assigns them to a column through Apply. The
 * margins are created in the constructor and the setter rejects null, so Apply never passes null.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Grid
{
    public class GridColumnPattern
    {
        HorizontalMargins _margins;

        public GridColumnPattern()
        {
            _margins = new HorizontalMargins();
        }

        public HorizontalMargins Margins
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

        public void Apply(IGridColumn column)
        {
            if (column == null)
                throw new ArgumentNullException("column");

            column.Margins = _margins;
        }
    }
}
