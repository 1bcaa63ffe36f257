/*
 * Streams one worksheet's XML and reports its contents to an XlsxStreamReaderDelegate as row
 * starts, cells, row ends and a final sheet end. A c element's r, t and s attributes are kept when
 * it opens, and text arriving inside v or an inline is/t element becomes its value. When c closes,
 * the column is resolved, the t code is mapped to an XlsxCellType, shared-string indexes are
 * looked up in the XlsxBook, and DidFindCell is called.
 */
using Infragistics;
using System;
using System.Linq;
using System.IO;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
    /// <summary>
    /// The parser below emits only the Number, String and Boolean members.
    /// </summary>
    public enum XlsxCellType
    {
        XlsxCellTypeEmpty,
        XlsxCellTypeNumber,
        XlsxCellTypeString,
        XlsxCellTypeBoolean,
        XlsxCellTypeBlank,
        XlsxCellTypeError,
    }

    public class XlsxSheetPushParser : XmlPushEventHandler
    {
        private XlsxBook _book;
        private XlsxStreamReaderDelegate _streamReaderDelegate;
        private String _currentCellA1Ref;
        private String _currentCellCT;
        private String _currentCellCS;
        /// <summary>
        /// Set while inside v, inline is, and a t inside is; ReadTextValue keeps text only under v
        /// or that t.
        /// </summary>
        private Boolean _onIsVElem;
        private Boolean _onIsElem;
        private Boolean _onIsTElem;
        private String _currentValue;
        /// <summary>
        /// Set when a row without r opened, so DidStartRow waits until the first cell of that row
        /// has fixed the row index.
        /// </summary>
        private Boolean _pendingStartRow;
        private int _rowIndex;
        private int _colIndex;
        private XlsxCellCoordinate _cellCoord;

        public XlsxSheetPushParser(XlsxBook book, XlsxStreamReaderDelegate streamReaderDelegate)
        {
            _book = book;
            _streamReaderDelegate = streamReaderDelegate;
            _cellCoord = new XlsxCellCoordinate();
            _rowIndex = -1;
        }

        public override void StartElement(String name, CPDictionary attributes)
        {
            if (name == "c")
            {
                _currentCellA1Ref = (String)attributes.Get("r");
                _currentCellCT = (String)attributes.Get("t");
                _currentCellCS = (String)attributes.Get("s");
                // Reset per cell so a cell without v reports null and no flag from the previous
                // cell leaks in.
                _currentValue = null;
                _onIsVElem = false;
                _onIsTElem = false;
                _onIsElem = false;
            }
            else if (name == "v")
            {
                _onIsVElem = true;
            }
            else if (name == "is")
            {
                _onIsElem = true;
            }
            else if (_onIsElem && name == "t")
            {
                _onIsTElem = true;
            }
            else if (name == "row")
            {
                var rowName = (String)attributes.Get("r");
                if (rowName != null)
                {
                    _rowIndex = rowName.ConvertToInt(0) - 1;
                }
                else
                {
                    _rowIndex++;
                }
                _colIndex = -1;
                // notify the delegate if we found the row number
                if (_streamReaderDelegate != null)
                {
                    // A row with r is announced at once; otherwise the call waits, because the
                    // first cell's reference may still change _rowIndex.
                    if (rowName != null)
                    {
                        _streamReaderDelegate.DidStartRow(_rowIndex);
                    }
                    else
                    {
                        _pendingStartRow = true;
                    }
                }
            }
        }

        public override void EndElement(String name)
        {
            if (name == "c")
            {
                var currentValue = _currentValue;
                XlsxCellType currentCellType;
                int styleIndex;

                // get the row from the coordenate attr
                if (_currentCellA1Ref != null)
                {
                    XlsxUtility.GetRowColForA1Reference(_currentCellA1Ref, _cellCoord);
                    int rowIndex = _cellCoord.Row;
                    int colIndex = _cellCoord.Column;
                    // Only the first cell in a row (_colIndex -1) may reset the row index from its
                    // reference; later cells only set the column.
                    if (_rowIndex != rowIndex)
                    {
                        // ignore if we are dealing with the first row
                        if (_colIndex == -1)
                        {
                            _rowIndex = rowIndex;
                        }
                    }
                    _colIndex = colIndex;
                }
                else
                {
                    // Without r the cell takes the next column, so the first such cell in a row
                    // gets 0.
                    _colIndex++;
                }

                if (_pendingStartRow)
                {
                    _streamReaderDelegate.DidStartRow(_rowIndex);
                    _pendingStartRow = false;
                }

                // Numbers, and booleans below, pass on the raw text of v unchanged.
                if (_currentCellCT == null || _currentCellCT == "n")
                {
                    currentCellType = XlsxCellType.XlsxCellTypeNumber;
                }
                else if (_currentCellCT == "s")
                {
                    currentCellType = XlsxCellType.XlsxCellTypeString;
                    // v holds an index into the book's shared strings, so "3" is replaced by
                    // GetSharedString(3); a value that does not convert, or an index not found, is
                    // logged and reported as null.
                    var stringIndex = currentValue.ConvertToInt(-1);
                    if (stringIndex != -1)
                    {
                        currentValue = _book.GetSharedString(stringIndex);
                        if (currentValue == null)
                        {
                            XlsxBook.Logger.Error("StreamReader: shared string with index '" + stringIndex + "' not found");
                        }
                    }
                    else
                    {
                        XlsxBook.Logger.Error("StreamReader: could not convert the string '" + currentValue + "' to int.");
                        currentValue = null;
                    }
                }
                else if (_currentCellCT == "b")
                {
                    currentCellType = XlsxCellType.XlsxCellTypeBoolean;
                }
                else if (_currentCellCT == "str" || _currentCellCT == "inlineStr")
                {
                    currentCellType = XlsxCellType.XlsxCellTypeString;
                }
                else if (_currentCellCT == "e")
                {
                    // Error cells are reported as String with a null value.
                    currentValue = null;
                    currentCellType = XlsxCellType.XlsxCellTypeString;
                }
                else
                {
                    // Unknown t codes are logged and treated as strings that keep their raw text.
                    XlsxBook.Logger.Error("StreamReader: unknown cell 't' attr: {}", _currentCellCT);
                    currentCellType = XlsxCellType.XlsxCellTypeString;
                }

                // Style index from s, or -1 when the cell has no s attribute.
                styleIndex = _currentCellCS != null ? _currentCellCS.ConvertToInt(-1) : -1;

                if (_streamReaderDelegate != null)
                {
                    // Only the column is passed; the row was given earlier through DidStartRow.
                    _streamReaderDelegate.DidFindCell(_colIndex, currentValue, currentCellType, styleIndex);
                }
            }
            else if (name == "v")
            {
                _onIsVElem = false;
            }
            else if (name == "is")
            {
                _onIsElem = false;
            }
            else if (name == "t")
            {
                _onIsTElem = false;
            }
            else if (name == "row")
            {
                if (_streamReaderDelegate != null)
                {
                    _streamReaderDelegate.DidEndRow(_rowIndex);
                }
            }
        }

        public override void ReadTextValue(String text)
        {
            if (_onIsVElem || _onIsTElem)
            {
                _currentValue = text;
            }
        }

        public override void ParserFinished()
        {
            if (_streamReaderDelegate != null)
            {
                // DidEndSheet receives null as the sheet name.
                _streamReaderDelegate.DidEndSheet(null);
            }
        }
    }
}
