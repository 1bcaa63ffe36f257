/*
 * Holds a tabular query result as two parallel lists: Columns carries column metadata (TableColumn
 * and its subtypes), and DataColumns carries the cell data, which is cast to DataColumn wherever
 * it is read. Instances come from a JSON dictionary, from explicit lists, or as deep copies of
 * another IDataTable, and ToJson writes the same keys the JSON constructor reads. Cells are read
 * through GetCell, which builds a TableCell from the raw value when the column holds no prebuilt
 * cell. TruncateIfNeeded shrinks every data column to fit a cell budget and marks the table as
 * truncated.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer
{
    public class ClientDataTable : IDataTable
    {
        /// <summary>
        /// Written under the "Type" key by ToJson; the JSON constructor does not read it back.
        /// </summary>
        private const string DATA_TABLE_TYPE = "DataTable";

        #region Public Instance Properties
        public List<object> DataColumns { get; protected set; }
        public int RowCount { get; protected set; }
        public bool Truncated { get; protected set; }
        public List<TableColumn> Columns { get; protected set; }
        public bool TotalsRow { get; set; }
        public List<DashboardModel.Field> TransposedFields { get; protected set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Reads the keys that ToJson writes. A column whose _type is not recognised by
        /// TableColumnFromJson is dropped, so Columns can end up shorter than DataColumns. When
        /// GetJsonList yields null for TransposedFields, the property stays an empty list.
        /// </summary>
        public ClientDataTable(IReadOnlyDictionary<string, object> json)
        {
            this.RowCount = JsonUtility.LoadInt(json, "RowCount");
            this.TotalsRow = JsonUtility.LoadBool(json, "TotalsRow");
            this.Truncated = JsonUtility.LoadBool(json, "Truncated");
            this.Columns = new List<TableColumn>();
            CPList columns = NativeDataLayerUtility.GetJsonList(json, "Columns");
            int reportCount = columns.Count;
            for (int i = 0; i < reportCount; i++)
            {
                TableColumn tc = TableColumnFromJson(NativeDataLayerUtility.GetJsonObject(columns[i]));
                if (tc != null)
                {
                    this.Columns.Add(tc);
                }
            }

            this.DataColumns = new List<object>();
            CPList dataColumns = NativeDataLayerUtility.GetJsonList(json, "DataColumns");
            reportCount = dataColumns.Count;
            for (int i = 0; i < reportCount; i++)
            {
                DataColumn tc = new DataColumn(NativeDataLayerUtility.GetJsonObject(dataColumns[i]));
                this.DataColumns.Add(tc);
            }

            this.TransposedFields = new List<DashboardModel.Field>();
            CPList transposedFields = NativeDataLayerUtility.GetJsonList(json, "TransposedFields");
            if(transposedFields != null) 
            { 
                for (int i = 0; i < transposedFields.Count; i++)
                {
                    this.TransposedFields.Add(new DashboardModel.Field(NativeDataLayerUtility.GetJsonObject(transposedFields[i])));
                }
            }
        }

        /// <summary>
        /// Shorthand for a table that is not truncated and has null transposed fields.
        /// </summary>
        public ClientDataTable(List<TableColumn> tableColumnList, List<object> dataColumnList, int numberOfRows, bool hasTotalsRow): this(tableColumnList, dataColumnList, numberOfRows, hasTotalsRow, false, null)
        {
        }

        /// <summary>
        /// Stores the given lists by reference without copying them, so later changes to those
        /// lists show through this table.
        /// </summary>
        public ClientDataTable(List<TableColumn> tableColumnList, List<object> dataColumnList, int numberOfRows, bool hasTotalsRow, bool truncated, List<DashboardModel.Field> transposedFields)
        {
            this.Columns = tableColumnList;
            this.DataColumns = dataColumnList;
            this.RowCount = numberOfRows;
            this.TotalsRow = hasTotalsRow;
            this.Truncated = truncated;
            this.TransposedFields = transposedFields;
        }
        #endregion

        /// <summary>
        /// ColumnCount counts metadata columns and DataColumnCount counts data columns.
        /// TruncateIfNeeded and Copy index data columns by ColumnCount, so both lists are expected
        /// to have the same length.
        /// </summary>
        public int ColumnCount => Columns.Count;
        public int DataColumnCount => DataColumns.Count;

        #region Static Methods
        public static ClientDataTable FromJSON(IReadOnlyDictionary<string, object> json)
        {
            return new ClientDataTable(json);
        }

        /// <summary>
        /// A table with no columns and no rows. TransposedFields is null here, whereas a table read
        /// from JSON gets an empty list.
        /// </summary>
        public static ClientDataTable Empty()
        {
           return new ClientDataTable(new List<TableColumn>(), new List<object>(), 0, false, false, null);
        }

        /// <summary>
        /// Chooses the column class from the _type string. Any other value yields null, and the
        /// JSON constructor then skips that column.
        /// </summary>
        public static TableColumn TableColumnFromJson(IReadOnlyDictionary<string, object> tcJson)
        {
            TableColumn res = null;
            string type = JsonUtility.LoadString(tcJson, "_type");
            if (type == "TableColumnType")
            {
                res = new TableColumn(tcJson);
            }
            else if (type == "FieldTableColumnType")
            {
                res = new FieldTableColumn(tcJson);
            }
            else if (type == "PivotDimensionColumnType")
            {
                res = new PivotDimensionColumn(tcJson);
            }
            else if (type == "PivotMeasureColumnType")
            {
                res = new PivotMeasureColumn(tcJson);
            }
            else if (type == "PivotAdhocColumnType")
            {
                res = new PivotAdhocColumn(tcJson);
            }
            else if (type == "XmlaHierarchyColumnType")
            {
                res = new XmlaHierarchyColumn(tcJson);
            }
            else if (type == "XmlaMeasureColumnType")
            {
                res = new XmlaMeasureColumn(tcJson);
            }
            return res;
        }

        /// <summary>
        /// Deep-copies another table. Each data column and table column is cloned, transposed
        /// fields are cloned through DashboardModelUtils when present, and the row count, totals
        /// flag and truncation flag are carried over.
        /// </summary>
        public static ClientDataTable Copy(IDataTable other)
        {
            List<object> dataColumns = new List<object>();

            for (int i = 0; i < other.ColumnCount; i++)
            {
                DataColumn newDataColumn = other.GetDataColumn(i);
                dataColumns.Add(newDataColumn.Clone());
            }

            List<TableColumn> tableColumns = new List<TableColumn>();
            for (int i = 0; i < other.ColumnCount; i++)
            {
                TableColumn tableColumn = other.GetColumn(i);
                tableColumns.Add(tableColumn.Clone());
            }

            List<DashboardModel.Field> transposedFields = null;
            if(other.TransposedFields != null)
            {
                transposedFields = DashboardModelUtils.CloneFieldList(other.TransposedFields);
            }

            return new ClientDataTable(tableColumns, dataColumns, other.RowCount, other.HasTotalsRow(), other.Truncated, transposedFields);
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Every entry in DataColumns must be a DataColumn, because each one is cast before its
        /// ToJson call. The TransposedFields key is written only when the list is non-null.
        /// </summary>
        public Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> res = new Dictionary<string, object>();
            JsonUtility.SaveInt(res, "RowCount", RowCount);
            JsonUtility.SaveBool(res, "TotalsRow", TotalsRow);
            JsonUtility.SaveBool(res, "Truncated", Truncated);
            JsonUtility.SaveObject(res, "Type", DATA_TABLE_TYPE);

            List<object> dataColumns = new List<object>();
            int numOfDataColumns = DataColumns.Count;
            for (int i = 0; i < numOfDataColumns; i++)
            {
                dataColumns.Add(((DataColumn)DataColumns[i]).ToJson());
            }
            res["DataColumns"] = dataColumns;

            List<object> tableColumns = new List<object>();
            for (int i = 0; i < Columns.Count; i++)
            {
                tableColumns.Add(Columns[i].ToJson());
            }
            res["Columns"] = tableColumns;

            List<object> transposedFields = new List<object>();
            if (this.TransposedFields != null)
            {
                for (int i = 0; i < TransposedFields.Count; i++)
                {
                    transposedFields.Add(TransposedFields[i].ToJson());
                }
                
                res["TransposedFields"] = transposedFields;
            }

            return res;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Passes Sorter.Sort a new InMemoryDataTable built over this table's own DataColumns list,
        /// then returns this same instance rather than a new table. Any reordering that lasts must
        /// therefore happen inside the shared DataColumns.
        /// </summary>
        public IDataTable SortedTable(int[] sortMapping, int[] sortOrder)
        {
            Sorter.Sort(new InMemoryDataTable(DataColumns, RowCount, HasTotalsRow(), Truncated), sortMapping, sortOrder);
            return this;
        }

        public TableColumn GetColumn(int index)
        {
            return this.Columns[index];
        }

        public DataColumn GetDataColumn(int index)
        {
            return (DataColumn)this.DataColumns[index];
        }

        public bool HasTotalsRow()
        {
            return this.TotalsRow;
        }

        /// <summary>
        /// Counts the leading run of IHierarchyColumn columns and stops at the first column of
        /// another kind. For columns [hierarchy, hierarchy, other, hierarchy] it returns 2.
        /// </summary>
        public int GetDimensionColumnCount()
        {
            if (this.Columns == null || this.Columns.Count == 0)
            {
                return 0;
            }

            int count = 0;
            for (int i = 0; i < this.Columns.Count; i++)
            {
                if (!(this.Columns[i] is IHierarchyColumn))
                {
                    break;
                }

                count++;
            }

            return count;
        }

        /// <summary>
        /// A null formatted value comes back as an empty string, so this method never returns null.
        /// </summary>
        public string GetFormattedValue(int row, int column)
        {
            TableCell cell = this.GetCell(row, column);
            if (cell.FormattedValue == null)
            {
                return "";
            }

            return cell.FormattedValue;
        }

        /// <summary>
        /// A maxCells of zero or less means no limit, and a table already within the budget is left
        /// alone. A table with no columns also returns here, because 0 cells is never more than a
        /// positive budget, so the division below never divides by zero. Otherwise the new row
        /// count is maxCells / ColumnCount using integer division: a budget of 100 on 3 columns by
        /// 50 rows (150 cells) leaves 33 rows, which is 99 cells. TotalsRow is then cleared and
        /// Truncated is set.
        /// </summary>
        public void TruncateIfNeeded(int maxCells)
        {
            if (maxCells <= 0 || maxCells >= (ColumnCount * RowCount))
            {
                return;
            }

            // 1. Calculate new rowCount to not be higher than the limit of maxCells
            int newRowCount = maxCells / ColumnCount;

            // 2. Truncate each DataColumn
            for (int i = 0; i < ColumnCount; i++)
            {
                ((DataColumn)DataColumns[i]).Truncate(newRowCount);
            }

            RowCount = newRowCount;
            TotalsRow = false;
            Truncated = true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns the prebuilt TableCell when the data column has a cells array that holds one at
        /// this row. Otherwise GetCellLazyly builds a fresh cell on every call, and that cell is
        /// not stored.
        /// </summary>
        public TableCell GetCell(int row, int column)
        {
            object[] cells = ((DataColumn)DataColumns[column]).cells;
            if (cells != null)
            {
                TableCell tableCell = (TableCell)cells[row];
                if (tableCell != null)
                {
                    return tableCell;
                }
            }

            return GetCellLazyly(row, column);
        }

        /// <summary>
        /// Returns the raw value as the DataColumn stores it, with no formatting applied.
        /// </summary>
        public object GetValue(int row, int column)
        {
            return ((DataColumn)DataColumns[column]).GetValue(row);
        }

        /// <summary>
        /// A null value gets an empty formatted string. Numbers are converted to double and then go
        /// through NativeDataLayerUtility.FormatDecimal, and anything else uses ToString.
        /// </summary>
        private TableCell GetCellLazyly(int row, int column)
        {
            object value = GetValue(row, column);

            string formattedValue;
            if (value == null)
            {
                formattedValue = "";
            }
            else if (NativeDataLayerUtility.IsNumber(value))
            {
                formattedValue = NativeDataLayerUtility.FormatDecimal(NativeDataLayerUtility.ToDouble(value), 0, 2);
            }
            else
            {
                formattedValue = value.ToString();
            }
            
            return new TableCell(value, formattedValue);
        }
        #endregion
    }
}
