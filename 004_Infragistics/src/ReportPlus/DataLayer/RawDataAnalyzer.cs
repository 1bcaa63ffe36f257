/*
 * Turns a raw table into schema information for dashboards. Inferred column types become
 * TableSchemaColumn entries named from the table's headers, and table-detection ranges from
 * FindTablesTool are wrapped as CellsRange and CellLocation values. InferTypes delegates to
 * InferTypesTool and pairs result i with column name i. GetColumn and GetAggregationType then fill
 * in each column's default date grouping.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class RawDataAnalyzer
    {
        public List<TableSchemaColumn> InferTypes(IRawData data, int rowsToExplore, string userDateFormat)
        {
            // A null table, or one without columns, yields an empty list without sampling
            // anything.
            if (data == null || data.GetColumnCount() <= 0)
            {
                return new List<TableSchemaColumn>();
            }

            List<object> inferTypesResultColumns = InferTypesTool.InferTypes(data, rowsToExplore, userDateFormat).Columns;
            List<TableSchemaColumn> columns = new List<TableSchemaColumn>();
            int n = inferTypesResultColumns.Count;
            for (int i = 0; i < n; ++i)
            {
                InferTypesResultColumn inferColumn = (InferTypesResultColumn)inferTypesResultColumns[i];
                // Results come back in column index order, so index i also gives the column's
                // name.
                columns.Add(GetColumn(inferColumn, data.GetColumnName(i)));
            }
            return columns;
        }

        public List<object> GetDataRanges(IRawData data)
        {
            // Each detected range is wrapped one-to-one, keeping FindTablesTool's order.
            List<Object> ranges = FindTablesTool.GetDataRangesInSheet(data);
            int n = ranges.Count;
            List<Object> cellsRanges = new List<Object>();
            for (int i = 0; i < n; ++i)
            {
                cellsRanges.Add(GetCellsRange((FindTablesCellsRange)ranges[i]));
            }
            return cellsRanges;
        }

        public CellsRange GetSuggestedRange(IRawData data, int scanLimit)
        {
            return GetCellsRange(FindTablesTool.GetSuggestedRangeFromSheet(data, scanLimit));
        }

        /// <summary>
        /// Same as the overload above, but passes the known data dimensions on to FindTablesTool.
        /// </summary>
        public CellsRange GetSuggestedRange(IRawData data, int scanLimit, FindTablesCellsRange dataDimensions)
        {
            return GetCellsRange(FindTablesTool.GetSuggestedRangeFromSheet(data, scanLimit, dataDimensions));
        }

        private static TableSchemaColumn GetColumn(InferTypesResultColumn column, string columnName)
        {
            TableSchemaColumn returnColumn = new TableSchemaColumn();
            returnColumn.Name = columnName;
            returnColumn.Type = column.Type;
            returnColumn.DateFormat = column.DateFormat;
            returnColumn.DateAggregation = GetAggregationType(column);
            return returnColumn;
        }

        private static CellsRange GetCellsRange(FindTablesCellsRange range)
        {
            return new CellsRange(range);
        }

        /// <summary>
        /// An explicit aggregation from inference wins. With None, Time columns group by Hour, and
        /// every other type, including non-date ones, defaults to Year.
        /// </summary>
        private static DashboardDateAggregationType GetAggregationType(InferTypesResultColumn column)
        {
            switch (column.DateAggregationType)
            {
                case InferDateAggregationType.Year: return DashboardDateAggregationType.Year;
                case InferDateAggregationType.Month: return DashboardDateAggregationType.Month;
                case InferDateAggregationType.Day: return DashboardDateAggregationType.Day;
                case InferDateAggregationType.Hour: return DashboardDateAggregationType.Hour;
                default:
                    switch (column.Type) {
                        case DashboardDataType.DateTime: return DashboardDateAggregationType.Year;
                        case DashboardDataType.Date: return DashboardDateAggregationType.Year;
                        case DashboardDataType.Time: return DashboardDateAggregationType.Hour;
                        default: return DashboardDateAggregationType.Year;
                    }
            }
        }
    }

    public class CellsRange
    {
        private FindTablesCellsRange Range { get; set; }

        public CellsRange(FindTablesCellsRange cellsRange)
        {
            // A null range becomes an empty range at the origin, so the getters below always have
            // a range to read.
            Range = cellsRange == null ?
                new FindTablesCellsRange(0, 0, 0, 0) :
                cellsRange;
        }

        public CellLocation GetTopLeft()
        {
            return new CellLocation(Range.TopLeft);
        }

        public CellLocation GetBottomRight()
        {
            return new CellLocation(Range.BottomRight);
        }

        public int GetWidth()
        {
            return Range.GetWidth();
        }

        public int GetHeight()
        {
            return Range.GetHeight();
        }

        public int GetSize()
        {
            return Range.GetSize();
        }

        public int GetDistanceFromOrigin()
        {
            return Range.GetDistanceFromOrigin();
        }
    }

    public class CellLocation
    {
        private FindTablesPair Location { get; set; }

        public CellLocation(FindTablesPair pair)
        {
            Location = pair;
        }

        public int GetX()
        {
            return Location.X;
        }

        public int GetY()
        {
            return Location.Y;
        }
    }
}
