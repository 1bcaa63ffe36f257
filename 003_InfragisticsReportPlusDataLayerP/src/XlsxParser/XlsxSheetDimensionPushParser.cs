/*
 * Finds the used cell range of one worksheet while its XML is pushed through the handler. A
 * dimension element with a two-cell ref is taken as the answer at once, and reading is stopped.
 * Otherwise every c element widens running minimum and maximum row and column values, and
 * ParserFinished turns them into Dimension.
 */
using Infragistics;
using System;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
    public class XlsxSheetDimensionPushParser : XmlPushEventHandler
    {
        private int _minRow;
        private int _maxRow;
        private int _minCol;
        private int _maxCol;
        private XlsxCellCoordinate _cellCoord;
        private int _rowIndex;
        private int _colIndex;

        public XlsxBiDimRange Dimension { get; private set; }

        public XlsxSheetDimensionPushParser()
        {
            this.Dimension = XlsxBiDimRange.EmptyBiRange();
            // Sentinel extremes let the first counted cell set both bounds; ParserFinished treats
            // a minimum above the maximum as no cell seen.
            _minRow = int.MaxValue;
            _maxRow = int.MinValue;
            _minCol = int.MaxValue;
            _maxCol = int.MinValue;
            _cellCoord = new XlsxCellCoordinate();
            // -1 means no row has been read yet; a _colIndex of -1 marks that no cell has been
            // seen in the current row.
            _rowIndex = -1;
            _colIndex = -1;
        }

        public override void StartElement(String name, CPDictionary attributes)
        {
            if (name == "c")
            {
                var currentCellA1Ref = (String)attributes.Get("r");
                int rowIndex;
                int colIndex;
                if (currentCellA1Ref != null)
                {
                    // get the row from the coordenate attr
                    XlsxUtility.GetRowColForA1Reference(currentCellA1Ref, _cellCoord);
                    rowIndex = _cellCoord.Row;
                    colIndex = _cellCoord.Column;
                    // Only the first cell of a row may move the row index; a later cell whose
                    // reference names another row is still counted on the current row, keeping its
                    // own column.
                    if (_rowIndex != rowIndex)
                    {   
                        // ignore if we are dealing with the first row
                        if (_colIndex == -1)
                        {
                            _rowIndex = rowIndex;
                        }
                        else
                        {
                            rowIndex = _rowIndex;
                        }
                    }
                }
                else
                {
                    // A cell without r sits one column right of the previous one, so the first
                    // such cell in a row gets column 0.
                    rowIndex = _rowIndex;
                    colIndex = _colIndex + 1;
                }
                _colIndex = colIndex;
                if (rowIndex < _minRow)
                {
                    _minRow = rowIndex;
                }
                if (rowIndex > _maxRow)
                {
                    _maxRow = rowIndex;
                }
                if (colIndex < _minCol)
                {
                    _minCol = colIndex;
                }
                if (colIndex > _maxCol)
                {
                    _maxCol = colIndex;
                }
            }
            else if (name == "row")
            {
                var rowName = (String)attributes.Get("r");
                if (rowName != null)
                {
                    // Row r is 1-based, so r="5" gives index 4.
                    _rowIndex = rowName.ConvertToInt(0) - 1;
                }
                else
                {
                    _rowIndex++;
                }
                _colIndex = -1;
            }
            else if (name == "dimension")
            {
                var refValue = (String)attributes.Get("ref");
                if (refValue != null)
                {
                    // For "A1:C10" this gives top 0, left 0, bottom 9, right 2; a single-cell ref
                    // such as "A1" has one part and is skipped, so scanning falls back to the
                    // cells.
                    String[] parts = refValue.Split(":");
                    if (parts.Length >= 2)
                    {
                        XlsxUtility.GetRowColForA1Reference(parts[0], _cellCoord);
                        int top = _cellCoord.Row;
                        int left = _cellCoord.Column;

                        XlsxUtility.GetRowColForA1Reference(parts[1], _cellCoord);
                        int bottom = _cellCoord.Row;
                        int right = _cellCoord.Column;

                        this.Dimension = XlsxBiDimRange.CreateWithTwoCoordinates(top, left, bottom, right);
                        this.Stopped = true;
                    }
                }
            }
        }

        public override void EndElement(String name)
        {           
        }

        public override void ReadTextValue(String text)
        {            
        }

        public override void ParserFinished()
        {
            // With no counted cell, Dimension keeps its earlier value, either empty or taken from
            // the dimension element.
            if (_minRow <= _maxRow && _minCol <= _maxCol)
            {
                this.Dimension = XlsxBiDimRange.CreateWithTwoCoordinates(_minRow, _minCol, _maxRow, _maxCol);
            }
        }
    }
}
