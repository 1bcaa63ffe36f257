/*
 * Turns an in-memory data table into global filter values, one per row. Each value holds every
 * column's value and a label built from the main field. In hierarchical lists each value also
 * records the expansion path that led to it and a level name derived from the path's depth. Empty
 * main values become a single empty entry for string columns, and any other row with an empty main
 * value is dropped. GetFieldNames lists the table's column names in column order.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class GlobalFilterResultBuilder
    {
        public static List<GlobalFilterValue> LoadValues(IDataLayerContext context, InMemoryDataTable data, string mainFieldName, bool hierarchical, List<GlobalFilterValue> expansionPath)
        {
            List<GlobalFilterValue> result = new List<GlobalFilterValue>();

            List<Object> columns = data.DataColumns;
            int colCount = data.ColumnCount;
            int rowCount = data.RowCount;

            Boolean nullFilterValueAdded = false;
            if (expansionPath == null)
            {
                expansionPath = new List<GlobalFilterValue>();
            }

            // Both branches give the path length plus one: no path gives Level1, and a path of two
            // values gives Level3.
            int depth = expansionPath.Count == 0 ? 1 : expansionPath.Count + 1;
            String level = "Level" + depth;
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                // Every hierarchical value built in one call refers to the same expansionPath list
                // instance.
                GlobalFilterValue value = hierarchical ? new HierarchicalGlobalFilterValue() : new GlobalFilterValue();
                if (hierarchical)
                {
                    ((HierarchicalGlobalFilterValue)value).Path = expansionPath;
                    ((HierarchicalGlobalFilterValue)value).LevelName = level;
                }
                value.Values = new NativeTypedDictionary();
                bool skipRow = false;
                for (int columnIndex = 0; columnIndex < colCount; columnIndex++)
                {
                    DataColumn column = (DataColumn)columns[columnIndex];
                    object dataValue;
                    // A column's labels take precedence over its raw values, and a column with
                    // neither contributes null.
                    if (column.labels != null)
                    {
                        dataValue = column.labels[rowIndex];
                    }
                    else if (column.values != null)
                    {
                        dataValue = column.values[rowIndex];
                    }
                    else
                    {
                        dataValue = null;
                    }

                    if (column.name == mainFieldName)
                    {
                        if (dataValue == null || (dataValue is string && "" == (string)dataValue)) //We cannot rely on ==null, because it may be NativeString.Null here
                        {
                            // Only String columns keep a single "<Empty>" entry; empty cells in
                            // other column types, and any later empty string cells, cause the
                            // whole row to be skipped.
                            if (nullFilterValueAdded ||
                                column.type != DashboardDataType.String) //we don't need multiple "<Empty>" items (but only for string fields)
                            {
                                skipRow = true;
                                break; //with the next row
                            }
                            nullFilterValueAdded = true;
                            // The kept empty entry is normalised to "", so null and empty strings
                            // map to the same entry.
                            dataValue = "";
                        }
                        // Only the main column sets the label, so when no column matches
                        // mainFieldName the values get no label.
                        value.Label = QuickFilterResultBuilder.GetFilterValueLabel(context, column.type, (FormattingSpec)null, dataValue, false);
                    }

                    value.Values.SetObjectValue(column.name, dataValue);
                }
                // A row is dropped when its main value was skipped or when it holds no columns.
                if (!skipRow && value.Values.Count > 0)
                {
                    result.Add(value);
                }
            }
            return result;
        }

        public static List<String> GetFieldNames(List<object> dataColumns)
        {
            List<String> fieldNames = new List<String>();

            int colCount = dataColumns.Count;
            for (int columnIndex = 0; columnIndex < colCount; columnIndex++)
            {
                // Each entry must be a DataColumn, or the cast throws.
                fieldNames.Add(((DataColumn)dataColumns[columnIndex]).name);
            }
            return fieldNames;
        }
    }
}
