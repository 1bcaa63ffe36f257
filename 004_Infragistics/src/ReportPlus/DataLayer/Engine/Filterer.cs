/*
 * Filters an in-memory table row by row with one optional filter per column. Before the scan, top,
 * bottom and average number rules are turned into plain comparisons against a reference value
 * computed over the whole column. A row is kept only if every filtered column accepts it. Kept
 * values are appended to fresh per-column lists that become the columns of the returned table. The
 * totals row is never scanned, so it is absent from the result.
 */
using System;
using System.Collections.Generic;

using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class Filterer
    {
        /// <summary>
        /// filtersMapping needs an entry per column; a negative entry means that column has no
        /// filter.
        /// </summary>
        public static InMemoryDataTable Filter(int[] filtersMapping, List<object> filters, InMemoryDataTable table)
        {
            int rowCount = table.RowCount;
            // The totals row is taken to be the last row, so it is left out of the scan.
            if (table.HasTotalsRow)
                rowCount--;
            // Reference values are computed once over the full column, before any row is removed.
            filters = SimplifyFilters(filtersMapping, filters, table);
            int columnCount = table.ColumnCount;
            List<object> arrays = GetColumnArrays(table.DataColumns);
            int filteredRowCount = 0;
            for (int i = 0; i < rowCount; i++)
            {
                bool rowEliminated = false;
                for (int j = 0; j < columnCount; j++)
                {
                    object arr = arrays[j];
                    DataColumn desc = table.GetDataColumn(j);
                    int filterIndex = filtersMapping[j];
                    if (filterIndex < 0)
                        continue;
                    Filter filter = (Filter) filters[filterIndex];

                    // Numeric columns are tested on their values array; every other column is
                    // tested on its labels.
                    if (arr is DoubleArrayBackedList)
                    {
                        double v = desc.values[i];
                        if (!MatchesNumericFilter(filter, v))
                        {
                            // The first rejecting column ends the checks for this row.
                            rowEliminated = true;
                            break;
                        }
                    }
                    else
                    {
                        var v = desc.labels[i];
                        if (!MatchesObjectFilter(filter, v))
                        {
                            rowEliminated = true;
                            break;
                        }
                    }
                }

                if (rowEliminated)
                    continue;
                // A surviving row is appended to every output list, which keeps all columns the
                // same length.
                for (int j = 0; j < columnCount; j++)
                {
                    object arr = arrays[j];
                    DataColumn desc = table.GetDataColumn(j);
                    if (arr is DoubleArrayBackedList)
                        ((DoubleArrayBackedList) arr).Add(desc.values[i]);
                    else
                        ((ObjectArrayBackedList)arr).Add(desc.labels[i]);
                }
                filteredRowCount++;
            }
            // The Truncated flag of the source table is carried over to the result.
            return new InMemoryDataTable(CreateColumns(arrays, table.DataColumns), filteredRowCount, false, table.Truncated);
        }

        private static bool MatchesNumericFilter(Filter filter, double value)
        {
            // Any filter that is not a NumberFilter rejects every row of a numeric column.
            if (!(filter is NumberFilter))
                return false;
            NumberFilter numberFilter = (NumberFilter) filter;
            switch (numberFilter.FilterType)
            {
                case DashboardFilterEnumType.AllValues:
                    return true;
                case DashboardFilterEnumType.FilterEmptyValues:
                    // NaN marks an empty numeric value.
                    return !double.IsNaN(value);
                case DashboardFilterEnumType.SelectedValues:
                    var selectedValues = numberFilter.SelectedValues;
                    // An empty or null selection keeps every row. Null selected values are
                    // skipped, and the rest are converted to double and compared for exact
                    // equality.
                    if (selectedValues != null && selectedValues.Count > 0)
                    {
                        bool hasMatch = false;
                        foreach (FilterValue fv in selectedValues)
                        {
                            var valObj = fv.Value;
                            if (valObj == null)
                                continue;
                            double d = NativeDataLayerUtility.ToDouble(valObj);
                            if (value == d)
                            {
                                hasMatch = true;
                                break;
                            }
                        }
                        return hasMatch;
                    }
                    else
                        return true;
                case DashboardFilterEnumType.FilterByRule:
                    return MatchesNumericRule(numberFilter, value);
                default:
                    return true;
            }
        }

        private static bool MatchesNumericRule(NumberFilter filter, double value)
        {
            if (filter.RuleType == DashboardNumberRuleType.None)
                return true;
            // A rule with no value rejects every row.
            if (NativeDataLayerUtility.IsNullDouble(filter.Value))
                return false;
            double filterValue = NativeDataLayerUtility.UnwrapDouble(filter.Value);
            switch (filter.RuleType)
            {
                case DashboardNumberRuleType.None:
                    return true;
                case DashboardNumberRuleType.AboveValue:
                    return value > filterValue;
                case DashboardNumberRuleType.AboveEqualsValue:
                    return value >= filterValue;
                case DashboardNumberRuleType.BelowValue:
                    return value < filterValue;
                case DashboardNumberRuleType.BelowEqualsValue:
                    return value <= filterValue;
                // Rule types without a case here reject the row, including complex types that were
                // left unsimplified.
                default:
                    return false;
            }
        }

        private static bool MatchesObjectFilter(Filter filter, object value)
        {
            return true;
        }

        /// <summary>
        /// A column with a values array gets a double list; any other column gets an object list.
        /// </summary>
        private static List<object> GetColumnArrays(List<object> columns)
        {
            List<object> res = new List<object>();
            for (int i = 0, n = columns.Count; i < n; i++)
            {
                DataColumn column = (DataColumn) columns[i];
                if (column.values != null)
                    res.Add(new DoubleArrayBackedList());
                else
                    res.Add(new ObjectArrayBackedList());
            }
            return res;
        }

        /// <summary>
        /// Each output column copies the source column's name, label, type and total flag, and
        /// takes the backing array of the matching filled list.
        /// </summary>
        private static List<object> CreateColumns(List<object> dataArrays, List<object> sourceColumns)
        {
            int count = dataArrays.Count;
            List<object> res = new List<object>();
            for (int i = 0; i < count; i++)
            {
                DataColumn sourceColumn = (DataColumn) sourceColumns[i];
                TableSchemaColumn schemaColumn = new TableSchemaColumn();
                schemaColumn.IsTotalColumn = sourceColumn.IsTotalColumn;
                schemaColumn.Label = sourceColumn.label;
                schemaColumn.Name = sourceColumn.name;
                schemaColumn.Type = sourceColumn.type;
                DataColumn dataColumn;
                object obj = dataArrays[i];
                if (obj is DoubleArrayBackedList)
                {
                    dataColumn = new DataColumn(schemaColumn, ((DoubleArrayBackedList)obj).GetBackingArray());
                }
                else
                {
                    dataColumn = new DataColumn(schemaColumn, ((ObjectArrayBackedList)obj).GetBackingArray());
                }
                res.Add(dataColumn);
            }
            return res;
        }

        /**
         * Contextual rules rely on statistics that can be done without explicitly applying all the constraints.
         * For example, a TopItems(3) filter on the {Sales} column can be considered as >= value, where value is the
         * item that would be at position #3 in an ordered by value sequence.
         *
         * In this way, we eliminate the need to cache the source dataset.
         * It can be streamed through the filterer anc cached in the target dataset.
         *
         * Another strategy(e.g. explicit ordering with dataset cache) could be implemented, and the source dataset
         * cache could only be useful in scenarios like progress updates of a filter task,
         * the same as in the datalayer cache between tasks.
         *
         */
        private static List<object> SimplifyFilters(int[] filtersMapping, List<object> filters, InMemoryDataTable table)
        {
            int columnCount = table.ColumnCount;
            List<object> simplifiedFilters = new List<object>();
            // Adds one entry per column that has a filter, in column order.
            for (int i = 0; i < columnCount; i++)
            {
                int filterIndex = filtersMapping[i];
                if (filterIndex < 0)
                    continue;
                Filter filter = (Filter) filters[filterIndex];
                if (FilterIsComplex(filter))
                {
                    simplifiedFilters.Add(SimplifyFilter(filter, table.GetDataColumn(i), table.HasTotalsRow));
                }
                else
                {
                    simplifiedFilters.Add(filter);
                }
            }
            return simplifiedFilters;
        }

        /// <summary>
        /// True for the six number rules that depend on the column's statistics rather than on one
        /// row.
        /// </summary>
        private static bool FilterIsComplex(Filter filter)
        {
            if (filter is NumberFilter)
            {
                DashboardNumberRuleType ruleType = ((NumberFilter) filter).RuleType;
                if (ruleType == DashboardNumberRuleType.AboveAverage
                    || ruleType == DashboardNumberRuleType.TopItems
                    || ruleType == DashboardNumberRuleType.TopPercent
                    || ruleType == DashboardNumberRuleType.BottomItems
                    || ruleType == DashboardNumberRuleType.BottomPercent
                    || ruleType == DashboardNumberRuleType.BelowAverage)
                    return true;
            }
            return false;
        }

        private static Filter SimplifyFilter(Filter filter, DataColumn dataColumn, bool hasTotals)
        {
            // Non-number filters and columns without numeric values are returned unchanged.
            if (!(filter is NumberFilter) || dataColumn.values == null)
                return filter;

            NumberFilter numberFilter = (NumberFilter) filter;
            switch (numberFilter.RuleType)
            {
                case DashboardNumberRuleType.AboveAverage:
                    // For example, values 2, 4 and 6 with a totals row of 12 average to 4, so
                    // AboveAverage becomes AboveValue 4 and only 6 passes.
                    return CreateCompareFilter(DashboardNumberRuleType.AboveValue, GetColumnAverage(ExcludeTotals(dataColumn.values, hasTotals)));
                case DashboardNumberRuleType.BelowAverage:
                    return CreateCompareFilter(DashboardNumberRuleType.BelowValue, GetColumnAverage(ExcludeTotals(dataColumn.values, hasTotals)));
                case DashboardNumberRuleType.BottomItems:
                    // Item rules become inclusive comparisons, so values tied with the reference
                    // also pass. With TopItems 3 over 9, 7, 7, 7, 1, for example, four rows pass.
                    return CreateCompareFilter(DashboardNumberRuleType.BelowEqualsValue, GetColumnItemsReferenceValue(true, dataColumn.values, numberFilter.Value, hasTotals));
                case DashboardNumberRuleType.BottomPercent:
                    return CreateCompareFilter(DashboardNumberRuleType.BelowEqualsValue, GetColumnPercentReferenceValue(true, dataColumn.values, numberFilter.Value, hasTotals));
                case DashboardNumberRuleType.TopItems:
                    return CreateCompareFilter(DashboardNumberRuleType.AboveEqualsValue, GetColumnItemsReferenceValue(false, dataColumn.values, numberFilter.Value, hasTotals));
                case DashboardNumberRuleType.TopPercent:
                    return CreateCompareFilter(DashboardNumberRuleType.AboveEqualsValue, GetColumnPercentReferenceValue(false, dataColumn.values, numberFilter.Value, hasTotals));
                default:
                    return filter;
            }
        }

        /// <summary>
        /// Drops the last element, which is the totals row; an empty array is returned as is.
        /// </summary>
        private static double[] ExcludeTotals(double[] values, bool hasTotals)
        {
            if (!hasTotals || values.Length == 0)
                return values;
            double[] res = new double[values.Length - 1];
            Array.Copy(values, res, res.Length);
            return res;
        }

        /// <summary>
        /// FilterByRule sends the result through MatchesNumericRule in the row scan.
        /// </summary>
        private static Filter CreateCompareFilter(DashboardNumberRuleType ruleType, double value)
        {
            return new NumberFilter
            {
                FilterType = DashboardFilterEnumType.FilterByRule,
                RuleType = ruleType,
                Value = value
            };
        }

        /// <summary>
        /// NaN entries are ignored. An all-NaN or empty column averages to 0. The whole array is
        /// used, so callers drop a totals row before averaging.
        /// </summary>
        private static double GetColumnAverage(double[] values)
        {
            int n = values.Length;
            double sum = 0;
            int valueCount = 0;
            for (int i = 0; i < n; i++)
            {
                var x = values[i];
                if (double.IsNaN(x)) continue;
                sum += x;
                valueCount++;
            }
            return valueCount != 0 ? sum / valueCount : 0;
        }

        /// <summary>
        /// Returns 0 for a null count, an empty column, a column holding only a totals row, or a
        /// count of zero or less.
        /// </summary>
        private static double GetColumnItemsReferenceValue(bool bottom, double[] values, double? itemsDouble, bool hasTotals)
        {
            int n = values.Length;
            if (NativeDataLayerUtility.IsNullDouble(itemsDouble) || n == 0 || (hasTotals && n == 1))
                return 0;
            // A fractional count is truncated, so 2.9 items means 2.
            int items = (int) NativeDataLayerUtility.UnwrapDouble(itemsDouble);
            if (items <= 0)
            {
                return 0;
            }
            int count = hasTotals ? n - 1 : n;
            var sorted = NativeDataLayerUtility.SortDoubleArray(values, bottom, count);
            int i = items - 1;
            // Takes position items - 1 of the first count sorted values, clamped to the last one.
            // For example, 20 items over 10 values gives sorted[9].
            return i < count ? sorted[i] : sorted[count - 1];
        }

        /// <summary>
        /// For bottom percent, returns min + (max - min) * percent / 100 over the non-NaN, non-total
        /// values, so this is a share of the value range and not a share of the rows; for top
        /// percent, max - (max - min) * percent / 100. For example, min 10, max 110, 25 percent
        /// gives 35 for bottom and 85 for top.
        /// </summary>
        private static double GetColumnPercentReferenceValue(bool bottom, double[] values, double? percentDouble, bool hasTotals)
        {
            if (NativeDataLayerUtility.IsNullDouble(percentDouble))
                return 0;
            double percent = NativeDataLayerUtility.UnwrapDouble(percentDouble);
            if (percent <= 0)
                return 0;
            int count = values.Length;
            if (hasTotals)
                count--;
            if (count <= 0)
                return 0;
            // The first non-NaN value seeds both min and max, and NaN values are skipped.
            bool started = true;
            double start = 0;
            double stop = 0;
            for (int i = 0; i < count; i++)
            {
                double d = values[i];
                if (double.IsNaN(d)) continue;
                if (started)
                {
                    start = d;
                    stop = d;
                    started = false;
                }
                else if (d < start)
                    start = d;
                else if (d > stop)
                    stop = d;
            }
            double range = stop - start;
            // With one distinct value the reference is that value. An all-NaN column leaves start
            // at 0 and returns 0.
            if (range <= 0)
                return start;
            double target = range * (percent / 100);
            return bottom ? start + target : stop - target;
        }
    }
}
