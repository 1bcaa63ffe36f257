/*
 * Steps an XmlaColumnDataProvider through rows from a start row to the scope's last row and
 * forwards column reads to it. Each MoveNext puts the provider on the next row before advancing.
 * The last row is raised to at least the start row, so at least one row is visited: start 3 and
 * last 1 yield row 3 only.
 */
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.ReportPlus.DataLayer.Engine.Xmla
{
    public class XmlaDataIterator : IExprDataIterator
    {
        public XmlaDataIterator(XmlaColumnDataProvider columnProvider, int startRow, int startColumn, bool hasTotals, int scopeLastRow)
        {
            this.columnProvider = columnProvider;
            this.startColumn = startColumn;
            row = startRow;
            lastRow = scopeLastRow;
            if (lastRow < startRow)
            {
                lastRow = startRow;
            }
        }

        public object GetColumnValue(string columnName)
        {
            return columnProvider.GetColumnValue(columnName);
        }

        public bool MoveNext()
        {
            if (row <= lastRow)
            {
                columnProvider.SetCurrentPosition(row, startColumn, false, lastRow);
                row++;
                return true;
            }
            return false;
        }

        private XmlaColumnDataProvider columnProvider;
        private int startColumn;
        private int row;
        private int lastRow;
    }
}
