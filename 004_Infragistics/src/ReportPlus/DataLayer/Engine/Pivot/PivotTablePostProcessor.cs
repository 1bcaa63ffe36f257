/*
 * Applies the per-value filters and sort orders of a summarization spec to a pivot result table,
 * finding the value columns by position.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
    public class PivotTablePostProcessor
    {
        private SummarizationSpec summarization;

        public PivotTablePostProcessor(SummarizationSpec summarizationSpec)
        {
            summarization = summarizationSpec;
        }

        public InMemoryDataTable Process(InMemoryDataTable table)
        {
            // Columns are read as row headers first, then column-field columns up to the first
            // total column, then one column per value; two rows and three values with no column
            // fields make 5 columns with values starting at index 2.
            int cc = table.ColumnCount;
            bool hasColumns = summarization.Columns.Count > 0;
            // filter & sort for columns
            int[] filterColumns = new int[cc];
            int[] sortColumns = new int[cc];
            int l = summarization.Rows.Count;
            int m = summarization.Values.Count;
            bool hasSorting = false;
            for (int i = 0; i < l; i++)
            {
                filterColumns[i] = -1;
                sortColumns[i] = -1;
            }

            int from = l;
            if (hasColumns)
            {
                for (int i = from; i < cc; i++)
                {
                    var column = table.GetDataColumn(i);
                    if (column.IsTotalColumn)
                    {
                        from = i;
                        break;
                    }

                    filterColumns[i] = -1;
                    sortColumns[i] = -1;
                }
            }

            // If the columns from that start are not exactly one per value, the table is returned
            // without filtering or sorting.
            List<object> filtersList = new List<object>();

            // fallback if bad input is provided
            if (cc - from != m)
            {
                return table;
            }

            // filterColumns holds an index into filtersList or -1; sortColumns holds 1 for Asc, 0
            // for None and 2 for any other sorting.
            for (int i = 0; i < m; i++)
            {
                var item = summarization.Values[i];
                if (item.Filter != null && FilterUtility.IsFilterFiltering(item.Filter))
                {
                    filterColumns[from + i] = filtersList.Count;
                    filtersList.Add(item.Filter);
                }
                else
                {
                    filterColumns[from + i] = -1;
                }

                var type = item.Sorting;
                sortColumns[from + i] = type == DashboardSortingType.Asc ? 1 : (type == DashboardSortingType.None ? 0 : 2);
                if (type != DashboardSortingType.None)
                {
                    hasSorting = true;
                }
            }

            // Filtering runs before sorting, and each step replaces the table only when something
            // applies.
            if (filtersList.Count > 0)
            {
                table = Filterer.Filter(filterColumns, filtersList, table);
            }

            if (hasSorting)
            {
                table = Sorter.Sort(table, sortColumns);
            }

            return table;
        }
    }
}
