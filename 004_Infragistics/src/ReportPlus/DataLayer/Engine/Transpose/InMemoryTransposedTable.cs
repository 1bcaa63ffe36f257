/*
 * Presents an InMemoryDataTable as raw data turned on its side: each source column after the first
 * becomes a row, and each source row becomes a column. Column 0 of the view holds source column
 * names. View column c holds source row c - 1, and that row's first-column value serves as the
 * column's header.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer.Engine.Transpose {
    internal class InMemoryTransposedTable : IRawData {
        private InMemoryDataTable _sourceTable = null;
        private int _maxRows = -1;

        public InMemoryTransposedTable(InMemoryDataTable inputTable, int maxRows) {
            _maxRows = maxRows;
            _sourceTable = inputTable;
        }
        /// <summary>
        /// One column per source row plus the names column, e.g. 10 source rows give 11 columns.
        /// </summary>
        public int GetColumnCount() {
            return _sourceTable.RowCount + 1;
        }
        /// <summary>
        /// Source columns minus the header column, capped by maxRows only when it is positive; e.g.
        /// 3 source columns with maxRows 0 give 2 rows.
        /// </summary>
        public int GetRowCount() {
            if (_maxRows <= 0) {
                return _sourceTable.ColumnCount - 1;
            } else {
                return Math.Min(_maxRows, _sourceTable.ColumnCount - 1);
            }
        }

        public string GetColumnName(int col) {
            if (col == 0) {
                return this._sourceTable.GetDataColumn(0).name;
            }
            // Header text comes from the source's first column: numbers via FormatDecimal(0, 2),
            // dates via FormatDateTime, and null as "<null>".
            object colValue = this._sourceTable.GetDataColumn(0).GetObjectValue(col - 1);
            if (colValue is double) {
                return (((double)colValue)).FormatDecimal(0, 2);
            }
            if (colValue is DateTime) {
                return NativeDataLayerUtility.FormatDateTime((DateTime)colValue);
            }
            if (colValue != null) {
                return colValue.ToString();
            } else {
                return "<null>";
            }
        }

        /// <summary>
        /// View row r reads source column r + 1. Column 0 returns that column's name and column c
        /// its value at source row c - 1.
        /// </summary>
        public object GetDataAt(int row, int col) {
            if (row == 0 && col == 0) {
                return this._sourceTable.GetDataColumn(1).name;
            }
            if (row == 0) {
                return this._sourceTable.GetDataColumn(row + 1).GetObjectValue(col - 1);
            } else {
                if (col == 0) {
                    return this._sourceTable.GetDataColumn(row + 1).name;
                }

                return this._sourceTable.GetDataColumn(row + 1).GetObjectValue(col - 1);
            }
        }

        public object[] GetLabelsForColumn(int columnIndex) {
            int count = this.GetRowCount();
            object[] columnValues = new object[count];
            for (int i = 0; i < count; i++) {
                columnValues[i] = GetDataAt(i, columnIndex);
            }
            return columnValues;
        }

        /// <summary>
        /// Numbers pass through and numeric strings are parsed; anything else stays NaN, and
        /// non-numeric strings also trip the assertion.
        /// </summary>
        public double[] GetValuesForColumn(int columnIndex) {
            int count = this.GetRowCount();
            double[] columnValues = new double[count];
            for (int i = 0; i < count; i++) {
                double doubleVal = double.NaN;

                object valueObject = this.GetDataAt(i, columnIndex);
                if (NativeDataLayerUtility.IsNumber(valueObject)) {
                    doubleVal = (double)valueObject;
                } else if (valueObject is string){
                    if (((string)valueObject).IsNumeric()) {
                        doubleVal = ((string)valueObject).ParseNumber();
                    } else {
                        NativeDataLayerUtility.Assert(false, "This shouldn't happen.");
                    }
                }

                columnValues[i] = doubleVal;
            }
            return columnValues;
        }


        public bool IsEmptyCell(int row, int col) {
            return this.GetDataAt(row, col) == null;
        }
        /// <summary>
        /// Returns the type of source column row + 1, the same for every column of the view row.
        /// </summary>
        public DashboardDataType GetSourceColumnType(int row, int col) {
            if (row == 0 && col == 0) {
                return this._sourceTable.GetDataColumn(1).type;
            }
            if (row == 0) {
                return this._sourceTable.GetDataColumn(row + 1).type;
            } else {
                return this._sourceTable.GetDataColumn(row + 1).type;
            }
        }
    }
}
