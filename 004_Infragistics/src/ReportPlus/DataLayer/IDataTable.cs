/*
 * View of a result table whose columns and cells are addressed by index. It offers raw, cell and
 * formatted reads, truncation to a cell limit, a sorted table, and JSON output.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDataTable {
        // properties
        int ColumnCount { get; }
        int DataColumnCount { get; }
        int RowCount { get; }
        bool Truncated { get; }
        List<TableColumn> Columns { get; }
        List<Field> TransposedFields { get; }
        // methods
        TableColumn GetColumn(int index);
        /// <summary>
        /// Row comes first, then column; GetCell and GetFormattedValue use the same order.
        /// </summary>
        Object GetValue(int row, int column);
        TableCell GetCell(int row, int column);
        string GetFormattedValue(int row, int column);
        DataColumn GetDataColumn(int index);
        bool HasTotalsRow();
        int GetDimensionColumnCount();
        void TruncateIfNeeded(int maxCells);
        /// <summary>
        /// Returns the sorted result as an IDataTable, taking the sort mapping and sort order as
        /// two int arrays.
        /// </summary>
        IDataTable SortedTable(int[] sortMapping, int[] sortOrder);
        Dictionary<string, Object> ToJson();
    }
}
