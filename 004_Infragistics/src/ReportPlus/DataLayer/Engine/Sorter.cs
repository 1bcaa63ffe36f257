/*
 * Sorts the rows of an in-memory result table by one or more columns and returns the same table
 * instance. The short Sort overload collects the columns whose mode is not Sort_None, in column
 * order, and uses them as the sort order. The full overload then takes each key from last to
 * first, computes a row mapping from that column and reorders every column with it. A totals row
 * is left out of the row count given to the sort helpers.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Used for sorting cross-tab query results.
    /// </summary>
    public class Sorter
    {
        /// <summary>
        /// Per-column modes used in sortMapping; in the full Sort, a mode other than Sort_Asc or
        /// Sort_Desc leaves its column unsorted.
        /// </summary>
        public const int Sort_None = 0;
        public const int Sort_Asc = 1;
        public const int Sort_Desc = 2;

        /// <summary>
        /// Sorts the table by every column that has a sort mode set, in column order.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="sortMapping"></param>
        /// <returns></returns>
        public static InMemoryDataTable Sort(InMemoryDataTable table, int[] sortMapping)
        {
            // sortMapping needs at least ColumnCount entries. For example, modes {Sort_Asc,
            // Sort_None, Sort_Desc} give sortOrder {0, 2}.
            int[] sortedColumns = new int[table.ColumnCount];
            int colCount = table.ColumnCount, spCount = 0;
            for (int c = 0; c < colCount; c++)
            {
                if (sortMapping[c] != Sort_None)
                {
                    sortedColumns[spCount] = c;
                    spCount++;
                }
            }

            int[] sortOrder = new int[spCount];
            for (int i = 0; i < spCount; i++)
            {
                sortOrder[i] = sortedColumns[i];
            }

            return Sort(table, sortMapping, sortOrder);
        }

        public static InMemoryDataTable Sort(InMemoryDataTable table, int[] sortMapping, int[] sortOrder)
        {
            int noOfRowsInDataSet = table.RowCount;
            // If totalsRow exists on the result table then the result sort should not consider it
            if (table.HasTotalsRow)
            {
                // With 11 rows including the totals row, the helpers get a count of 10.
                noOfRowsInDataSet = noOfRowsInDataSet - 1;
            }

            // Keys are applied from last to first, so sortOrder[0] is applied last; with {0, 2},
            // column 2 is sorted descending first and then column 0 ascending.
            for (int sIdx = sortOrder.Length - 1; sIdx >= 0; sIdx--)
            {
                int idx = sortOrder[sIdx];
                int sortMode = sortMapping[idx];

                if (sortMode == Sort_Asc || sortMode == Sort_Desc)
                {
                    // The mapping is computed from the table as the previous key left it, because
                    // table is reassigned on each pass.
                    int[] mapping = GetArraySortMapping(table.GetDataColumn(idx), sortMode, noOfRowsInDataSet);
                    table = ReorderRows(table, mapping);
                }
            }
            return table;
        }

        private static int[] GetArraySortMapping(DataColumn dataColumn, int sort, int rowCount)
        {
            switch (dataColumn.type)
            {
                case DashboardDataType.Number:
                {
                    // Numeric columns sort on the double array when it is present, and otherwise
                    // on the label objects.
                    if (dataColumn.values != null)
                        return NativeDataLayerUtility.GetDoubleArraySortMapping(dataColumn.values, sort == Sort_Asc, rowCount);
                    return NativeDataLayerUtility.GetDoubleArraySortMappingFromObjectArray(dataColumn.labels, sort == Sort_Asc, rowCount);
                }
                case DashboardDataType.Date:
                case DashboardDataType.DateTime:
                case DashboardDataType.Time:
                {
                    return NativeDataLayerUtility.GetDateArraySortMapping(dataColumn.labels, sort == Sort_Asc, rowCount);
                }
                default:
                    return NativeDataLayerUtility.GetStringArraySortMapping(dataColumn.labels, sort == Sort_Asc, rowCount);
            }
        }

        private static InMemoryDataTable ReorderRows(InMemoryDataTable table, int[] rowMapping)
        {
            int rowCount = table.RowCount;
            // If totalsRow exists on the result table then the result sort should not consider it
            if (table.HasTotalsRow)
            {
                rowCount--;
            }
            int colCount = table.ColumnCount;
            // The same mapping is applied to every column, and to cells when present, so the
            // values of a row stay together.
            for (int c = 0; c < colCount; c++)
            {
                DataColumn column = table.GetDataColumn(c);
                if (column.values != null)
                {
                    // A column with a values array has that array reordered; otherwise its labels
                    // are reordered.
                    NativeDataLayerUtility.SortDoubleArrayWithMapping(column.values, rowMapping, rowCount);
                }
                else {
                    NativeDataLayerUtility.SortObjectArrayWithMapping(column.labels, rowMapping, rowCount);
                }
                if (column.cells != null) {
                    NativeDataLayerUtility.SortObjectArrayWithMapping(column.cells, rowMapping, rowCount);
                }
            }
            return table;
        }
    }
}
