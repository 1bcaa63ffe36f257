using System;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;


namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// A data object to be used as a render parameter of a runtime view for the driver widgets.
    /// </summary>
    public class RawData : IRawData
    {
        private int colCount;
        private int rowCount;
        private CPList headers;
        private CPList data;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        /// <param name="columnNames">The column names.</param>
        /// <param name="skipFirstRow">True if should skip the first row, such as when the first row is a header row.</param>
        public RawData(CPList rawData, CPList columnNames, bool skipFirstRow)
        {
            // columnNames must not be null; the column count is fixed from it and is not checked
            // against the row lengths.
            headers = columnNames;
            colCount = headers.Count;
            int startRow = skipFirstRow ? 1 : 0;
            // For example, 5 raw rows with skipFirstRow set give rowCount 4, and row 0 here is raw
            // row 1.
            rowCount = rawData.Count - startRow;
            data = new CPList();
            for (int i = startRow, count = rawData.Count; i < count; ++i)
            {
                data.Add(((CPList)rawData[i]));
            }
        }

        /// <summary>
        /// Returns the count of columns.
        /// </summary>
        /// <returns>The count of columns.</returns>
        public int GetColumnCount()
        {
            return colCount;
        }

        /// <summary>
        /// Returns the count of rows.
        /// </summary>
        /// <returns>The count of rows.</returns>
        public int GetRowCount()
        {
            return rowCount;
        }

        /// <summary>
        /// Returns the name of the column.
        /// </summary>
        /// <param name="col">The index of the column.</param>
        /// <returns>The name of the column.</returns>
        public string GetColumnName(int col)
        {
            return (string)headers[col];
        }

        /// <summary>
        /// Determines if a cell is empty.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="col">The column.</param>
        /// <returns>True if the cell is empty; otherwise false.</returns>
        public bool IsEmptyCell(int row, int col)
        {
            CPList rowData = (CPList)data[row];
            // A null row counts as empty; cells are cast to string, so a non-string cell value
            // throws here.
            return rowData == null || col >= rowData.Count || string.IsNullOrEmpty((string)rowData[col]);
        }

        /// <summary>
        /// Returns the data of a cell.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="col">The column.</param>
        /// <returns>The data of the cell.</returns>
        public object GetDataAt(int row, int col)
        {
            CPList rowData = (CPList)data[row];
            // A row shorter than col gives null instead of throwing, but row must still be in
            // range.
            if (rowData != null && col < rowData.Count)
            {
                return rowData[col];
            }
            return null;
        }
    }
}
