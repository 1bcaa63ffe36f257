/*
 * Grid of cells read by row and column, with column names and an empty-cell check.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IRawData {
        int GetColumnCount();
        int GetRowCount();
        String GetColumnName(int col);
        Boolean IsEmptyCell(int row, int col);
        Object GetDataAt(int row, int col);
    }
}
