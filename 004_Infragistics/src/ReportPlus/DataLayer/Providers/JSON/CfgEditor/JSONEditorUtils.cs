/*
 * Builds an in-memory client table from a JSON tree source. A flattener walks the source and
 * pushes values into a row loader, which collects one value list per configured column. Those
 * lists are then turned into typed columns. The loader must be started before the source is fed,
 * and its columns are read only after feeding returns.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor {

public class JSONEditorUtils
{
    /// <summary>
    /// The two callbacks handed to the flattener advance the loader to the next row and close it at
    /// the end. After Feed returns, the loader's collected columns are converted by the private
    /// overload.
    /// </summary>
    public static IDataTable ClientDataTable(TabularDataSourceConfig tdsc, JSONTreeSource source) {
        ClientDataTableLoaderRow loaderRow = new ClientDataTableLoaderRow(tdsc.GetColumnsConfig().Count);
        loaderRow.Start();
        JSONFlattener listener = new JSONFlattener(tdsc, loaderRow, new ExecutionBlock(() => {
            loaderRow.Next();
        }), new ExecutionBlock(() => {
            loaderRow.Finish();
        }));
        source.Feed(listener);
        return ClientDataTable(tdsc, loaderRow.Columns);
    }

    private static IDataTable ClientDataTable(TabularDataSourceConfig tdsc, CPList listOfColumnsWithData) {
        List<TableSchemaColumn> tableSchemaColumns = tdsc.GetTableSchemaColumns();
        List<TableColumn> schemaList = new List<TableColumn>();
        List<object> columns = new List<object>();
        int numOfTuples = 0;
        // Column i of the loaded data is paired with schema column i, so the loader's column order
        // must match the order returned by GetTableSchemaColumns.
        for (int i = 0; i < listOfColumnsWithData.Count; i++) {
                CPList columnData = (CPList) listOfColumnsWithData[i];
                // Reassigned for every column, so the row count given to the table is the length
                // of the last column; with no columns it stays 0.
                numOfTuples = columnData.Count;
                TableSchemaColumn tableSchemaColumn = tableSchemaColumns[i];
                DashboardDataType tableSchemaColumnType = tableSchemaColumn.Type;
                TableColumn tableColumn = new TableColumn();
                tableColumn.Name = tableSchemaColumn.Name;
                tableColumn.Label = tableSchemaColumn.Label;
                tableColumn.Type = tableSchemaColumnType;
                schemaList.Add(tableColumn);
                DataColumn dc;
                // Number columns are stored in a double array; every other type keeps the raw
                // objects as labels.
                if (tableSchemaColumnType == DashboardDataType.Number) {
                dc = new DataColumn(tableSchemaColumn, new double[numOfTuples]);
                } else {
                dc = new DataColumn(tableSchemaColumn, new object[numOfTuples]);
                }
                for (int j = 0; j < numOfTuples; j++) {
                    object columnValue = columnData[j];
                    if (tableSchemaColumnType == DashboardDataType.Number) {
                        object val = NativeDataLayerUtility.UnwrapNull(columnValue);
                        // A wrapped null in a Number column becomes 0.0. Any other value must be a
                        // boxed double, because unboxing it with a cast of any other boxed type
                        // throws.
                        dc.values[j] = val != null ? (double) val : 0.0;
                    } else {
                        dc.labels[j] = columnValue;
                    }
                }
                columns.Add(dc);
        }
        return new ClientDataTable(schemaList, columns, numOfTuples, false);
    }
}
}
