/*
 * Resolves column names used in expressions to values of an XMLA result table at a current row and
 * column offset. Row-axis captions map directly to table column indexes. Non-calculated measure
 * captions map to offsets added to startColumn, while calculated measures map to a DataColumn of
 * their own. SetCurrentPosition moves the cursor. GetIterator gives a copy of this provider to an
 * XmlaDataIterator, so iterating does not move this instance.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Xmla
{
    public class XmlaColumnDataProvider: IExprColumnDataProvider
    {
        public XmlaColumnDataProvider(XmlaDataSpec dataSpec, IDataTable table)
        {
            hasTotalRow = table.HasTotalsRow();
            this.table = table;
            scopeStartRow = 0;
            scopeLastRow = table.RowCount - 1;
            rowColumnMapping = new Dictionary<string, object>();
            columnMapping = new Dictionary<string, object>();
            colCount = table.ColumnCount;

            // Each row caption takes its position in dataSpec.Rows as its absolute table column.
            for (int i = 0; i < dataSpec.Rows.Count; i++)
            {
                rowColumnMapping[dataSpec.Rows[i].Caption] = i;
            }
            int j = 0;
            // Offsets count only non-calculated measures: for measures A, B (calculated) and C, A
            // maps to 0 and C to 1, so with startColumn 5 C reads column 6.
            foreach (XmlaMeasure measure in dataSpec.Measures)
            {
                if (!measure.IsCalculated)
                {
                    columnMapping[measure.Caption] = j;
                    j++;
                }
            }
        }

        public XmlaColumnDataProvider(XmlaColumnDataProvider other)
        {
            colCount = other.colCount;
            columnMapping = other.columnMapping; // no need to copy since it doesn't change
            rowColumnMapping = other.rowColumnMapping;
            hasTotalRow = other.hasTotalRow;
            row = other.row;
            startColumn = other.startColumn;
            table = other.table;
        }

        /// <summary>
        /// Replaces any offset entry for the caption with the given column, which GetColumnType
        /// then reports as Number and GetColumnValue reads by row.
        /// </summary>
        public void AddCalculatedColumn(string measureCaption, DataColumn column)
        {
            if (this.columnMapping.ContainsKey(measureCaption))
            {
                this.columnMapping.Remove(measureCaption);
            }
            columnMapping[measureCaption] = column;
        }
        /// <summary>
        /// With resetScope false the scope start is kept, so GetCurrentRow keeps counting from the
        /// earlier start.
        /// </summary>
        public void SetCurrentPosition(int row, int startColumn, bool resetScope, int lastScopeRow)
        {
            this.row = row;
            this.startColumn = startColumn;
            if (resetScope)
            {
                this.scopeStartRow = row;
            }
            this.scopeLastRow = lastScopeRow;
        }

        /// <summary>
        /// Row captions are not consulted here and so report String, as do unknown names and
        /// measures whose column is an XmlaEmptyColumn.
        /// </summary>
        public DashboardDataType GetColumnType(string columnName)
        {
            if (columnMapping.ContainsKey((columnName)))
            {

                if ((columnMapping[columnName] is int))
                {
                    int col = startColumn + (int) columnMapping[columnName];

                    if (!(table.GetColumn(col) is XmlaEmptyColumn))
                    {
                        return table.GetColumn(col).Type;
                    }
                }

                else
                {
                    return DashboardDataType.Number;
                }
            }
            return DashboardDataType.String;
        }

        public object GetColumnValue(string columnName)
        {
            if (columnMapping.ContainsKey((columnName)))
            {

                if ((columnMapping[columnName] is int))
                {
                    int col = startColumn + (int) columnMapping[columnName];

                    if (table.GetColumn(col) is XmlaEmptyColumn)
                    {
                        return null;
                    }

                    DataColumn column = table.GetDataColumn(col);
                    // Numeric columns are read from the raw values array and wrapped; other types
                    // go through GetObjectValue.
                    if (table.GetColumn(col).Type == DashboardDataType.Number)
                    {
                        return NativeDataLayerUtility.WrapDouble(column.values[row]);

                    }
                    else
                    {
                        return column.GetObjectValue(this.row);
                    }
                    
                }
                else
                {
                    return NativeDataLayerUtility.WrapDouble(((DataColumn) columnMapping[columnName]).values[row]);
                }
            }
            else if (rowColumnMapping.ContainsKey(columnName))
            {
                int col = (int) rowColumnMapping[columnName];
                DataColumn column = table.GetDataColumn(col);
                return column.GetObjectValue(row);
            }
            return null;
        }

        /// <summary>
        /// Relative to the scope start: row 7 with the scope starting at 5 gives 2.
        /// </summary>
        public int GetCurrentRow()
        {
            return row - scopeStartRow;
        }

        public IExprDataIterator GetIterator()
        {
            return new XmlaDataIterator(new XmlaColumnDataProvider(this), scopeStartRow, startColumn, hasTotalRow, scopeLastRow);
        }

        private Dictionary<string, object> columnMapping;
        private Dictionary<string, object> rowColumnMapping;
        private int colCount;
        private int row;
        private int startColumn;
        private IDataTable table;
        private int scopeStartRow;
        private int scopeLastRow;
        private bool hasTotalRow;
    }
}
