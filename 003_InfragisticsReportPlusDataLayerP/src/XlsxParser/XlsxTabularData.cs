/*
 * Holds a rectangle of one worksheet in memory as object rows and serves it through IRawData.
 * LoadData runs an XlsxSheetStreamReader with this object as its delegate. DidStartSheet sizes the
 * row array and, when there is no label row, names the columns. DidFindRow either turns row 0 into
 * unique column names or stores a copy of a data row, and it stops the reader once the row limit
 * is reached. Cancel aborts a running load, and the getters read only what the callbacks stored.
 */
using Infragistics;
using Infragistics.ReportPlus.DataLayer;
using System;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
    internal class XlsxTabularData : IRawData, XlsxSheetStreamReaderDelegate
    {
        // worksheet limits defined by the spreadsheet file format
        private const int MaxSheetRows = 1048576;
        private const int MaxSheetColumns = 16384;

        private XlsxBook _book;
        private int _sheetIndex;
        private Boolean _firstRowContainsLabels;
        private XlsxBiDimRange _range;
        /// <summary>
        /// Row limit; 0 or less leaves the count to the sheet dimension in DidStartSheet.
        /// </summary>
        private int _maxRows;
        // collection of objects[] rows
        private Object[] _rows; 
        private CPList _columnNames;
        private int _rowsCount;
        private int _columnsCount;
        private XlsxSheetStreamReader _sheetStreamReader;

        public XlsxBiDimRange FullDataDimension { get; private set; }

        public XlsxTabularData(XlsxBook book, int sheetIndex, Boolean firstRowContainsLabels, XlsxBiDimRange range, int maxRows)
        {
            _book = book;
            _sheetIndex = sheetIndex;
            _firstRowContainsLabels = firstRowContainsLabels;
            _range = range;
            _maxRows = maxRows;
            _columnNames = new CPList();
        }

        public bool LoadData(DataLayerErrorBlock errorHandler)
        {
            _sheetStreamReader = new XlsxSheetStreamReader(_book, _sheetIndex, _range, _firstRowContainsLabels, true, this);
            var result = _sheetStreamReader.Start();
            // With labels but no first row delivered, fall back to generated names.
            if (_firstRowContainsLabels && _columnNames.Count == 0)
            {
                this.ResolveHeaders(null);
            }
            // An aborted read counts as success, since both the row limit and Cancel stop the
            // reader by aborting it.
            if (result || _sheetStreamReader.IsAborted)
            {
                return true;
            }
            if (errorHandler != null)
            {
                // The callback is invoked only when the reader has an error to report; otherwise
                // false is returned silently.
                if (_sheetStreamReader.ReaderError != null)
                {
                    errorHandler.Invoke(ReportPlusError.CreateError(_sheetStreamReader.ReaderError));
                }
            }
            return false;
        }

        public void Cancel()
        {
            if (_sheetStreamReader != null)
            {
                _sheetStreamReader.Abort();
            }
        }

        private String GetHeaderValue(Object[] row, int c)
        {
            // A missing row or cell gives null, which ResolveHeaders replaces with a generated
            // name.
            if (row == null)
            {
                return null;
            }

            Object obj = row[c];
            if (obj == null)
            {
                return null;
            }

            return NativeDataLayerUtility.CellValueToString(obj);
        }
        private String BuildColumnName(int col)
        {
            // Columns are numbered from zero, so column 0 is named "COL 0".
            return "COL " + col.ToString();
        }

        public void DidStartSheet(XlsxBiDimRange dimension)
        {
            this.FullDataDimension = dimension;

            // LengthX is used as the row count, clamped to 0..MaxSheetRows. Example: 100 sheet
            // rows, _maxRows 50 and a label row give 49 data rows.
            int sheetRows = System.Math.Min(System.Math.Max(dimension.LengthX, 0), MaxSheetRows);
            if (_maxRows > 0)
            {
                _rowsCount = System.Math.Min(sheetRows, _maxRows);
            }
            else
            {
                _rowsCount = sheetRows;
            }
            if (_firstRowContainsLabels && _rowsCount > 0)
            {
                _rowsCount--;
            }
            _rows = new Object[_rowsCount];

            _columnsCount = System.Math.Min(System.Math.Max(dimension.LengthY, 0), MaxSheetColumns);
            if (!_firstRowContainsLabels)
            {
                // With a label row, the names are filled in later by ResolveHeaders instead.
                for (int c = 0; c < _columnsCount; c++)
                {
                    _columnNames.Add(this.BuildColumnName(c));
                }
            }
        }

        public void DidFindRow(int rowIndex, Object[] rowData)
        {
            // if it is the first row of the union range, try to resolve the headers
            if (rowIndex == 0 && _firstRowContainsLabels)
            {
                this.ResolveHeaders(rowData);
            }
            else
            {
                if (_firstRowContainsLabels)
                {
                    // Data rows shift up one so the label row takes no slot: rowIndex 1 goes to
                    // slot 0.
                    rowIndex--;
                }
                // Rows past the allocated count are dropped.
                if (rowIndex < _rows.Length)
                {
                    _rows[rowIndex] = NativeDataLayerUtility.CopyObjectArray(rowData);
                }
            }
            // Checked with the shifted index. For example, with no label row and _maxRows 50,
            // rowIndex 50 is dropped above and then aborts the reader.
            if (_maxRows != 0 && rowIndex >= _maxRows)
            {
                _sheetStreamReader.Abort();
            }
        }

        private void ResolveHeaders(Object[] headersRow)
        {
            for (int c = 0; c < _columnsCount; c++)
            {
                String headerValue = this.GetHeaderValue(headersRow, c);
                if (NativeStringUtility.IsNullOrWhiteSpace(headerValue))
                {
                    headerValue = this.BuildColumnName(c);
                }
                // paranoid safety algorithm to allow unique header values
                String baseHeaderValue = headerValue;
                // Duplicates get a numeric suffix starting at 2, so headers "Name", "Name" and a
                // blank become "Name", "Name_2" and "COL 2".
                int testIndex = 2;
                while (_columnNames.Contains(headerValue))
                {
                    headerValue = baseHeaderValue + "_" + testIndex.ToString();
                    testIndex++;
                }
                _columnNames.Add(headerValue);
            }

        }

        public int GetColumnCount()
        {
            return _columnsCount;
        }
        public String GetColumnName(int col)
        {
            return (String)_columnNames[col];
        }

        public Object GetDataAt(int row, int col)
        {
            // Rows the reader never delivered stay null and read as empty.
            var cells = (Object[])_rows[row];
            if (cells != null)
            {
                return cells[col];
            }
            return null;
        }

        public int GetRowCount()
        {
            // This is the allocated row count, not the number of rows actually delivered.
            return _rowsCount;
        }

        public bool IsEmptyCell(int row, int col)
        {
            Object[] cells = (Object[])_rows[row];
            return cells == null || cells[col] == null;
        }
    }
}
