/*
 * Reads one worksheet into rows of plain values, clipped to an optional requested range, and
 * passes each row to an XlsxSheetStreamReaderDelegate. It acts as the delegate of an
 * XlsxStreamReader: Start triggers the read and DidStartSheet fixes the effective range.
 * DidStartRow, DidFindCell and DidEndRow then fill and hand off one row at a time. Cell text is
 * turned into doubles, DateTime values or formatted date strings using the book's style
 * information. In every range, X and LengthX count rows, while Y and LengthY count columns.
 */
using System;
using System.Linq;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxSheetStreamReader
	/// </summary>
public class XlsxSheetStreamReader : XlsxStreamReaderDelegate
{
	#region Members & Methods

					public CPError ReaderError { get; private set; }

		private XlsxBook _book;
		private int _sheetIndex;
		/// <summary>
		/// Null means the whole used area of the sheet.
		/// </summary>
		private XlsxBiDimRange _requestedBiRange;
		private bool _firstRowContainsLabels;
		private bool _formatDates;
		private XlsxSheetStreamReaderDelegate _delegate;

		private bool _aborted;
		private XlsxStreamReader _streamReader;

		/// <summary>
		/// Effective range: the requested range cut down to the sheet dimension, or null when they
		/// do not overlap.
		/// </summary>
		private XlsxBiDimRange _instBiRange;

		/// <summary>
		/// One buffer is reused for every row and handed to the delegate each time, so any values
		/// kept after DidFindRow must be copied out.
		/// </summary>
		private object[] _currentRow;
		private bool _skipCurrentRow;
		private bool _isCurrentHeaderRow;

		private XlsxDateParser _dateParser;

		public XlsxSheetStreamReader(XlsxBook book, int sheetIndex, XlsxBiDimRange biRange, bool firstRowContainsLabels, bool formatDates, XlsxSheetStreamReaderDelegate theDelegate)
		{
			_book = book;
			_sheetIndex = sheetIndex;
			_requestedBiRange = biRange;
			_firstRowContainsLabels = firstRowContainsLabels;
			_dateParser = new XlsxDateParser(book.IsDate1904Based);
			_aborted = false;
			_formatDates = formatDates;
			_delegate = theDelegate;
		}

		public bool Start()
		{
			_streamReader = _book.GetStreamReader(_sheetIndex);
			if (_streamReader != null)
			{
				_streamReader.Delegate = this;
				// Start returns false on a read error and on any abort, including the abort raised
				// once rows pass the range. IsAborted tells these cases apart, and ReaderError is
				// copied from the stream reader, which may hold no error.
				if (_streamReader.Read() && !_aborted)
					return true;
				else
					this.ReaderError = _streamReader.ReadError;
			}

			return false;
		}

		public void Abort()
		{
			// The flag is set first so that Start sees it, then the stream reader's running parse
			// is stopped.
			_aborted = true;
			if (_streamReader != null)
				_streamReader.AbortReading();
		}

		public bool IsAborted { get { return _aborted; } }

		public void DidStartSheet(string sheetName, XlsxBiDimRange dimension)
		{
			if (dimension == null)
			{
				// The sheet part could not be read. The read stops as failed rather than aborted,
				// so Start returns false with the read error.
				_streamReader.AbortReading();
			}
			else if (_requestedBiRange != null)
			{
				// No overlap aborts before the cell pass begins, so the delegate receives no
				// callbacks.
				_instBiRange = _requestedBiRange.IntersectWithBiRange(dimension);
				if (_instBiRange == null)
					this.Abort();
			}
			else
			{
				// Without a request the range starts at row 0 and column 0, so blank leading rows
				// and columns are kept.
				_instBiRange = new XlsxBiDimRange(0, 0, dimension.X + dimension.LengthX, dimension.Y + dimension.LengthY);
			}
			
			if (_instBiRange == null)
				return;

			_currentRow = new object[_instBiRange.LengthY];

			if (_delegate != null)
				_delegate.DidStartSheet(_instBiRange);
		}

		private void InitCurrentRow()
		{
			_skipCurrentRow = false;
			for (int i = 0; i < _currentRow.Length; i++)
				_currentRow[i] = null;
		}

		public void DidStartRow(int sheetRow)
		{
			// Example: with X = 10 and LengthX = 5, sheet row 12 becomes row 2, row 8 is skipped,
			// and row 15 aborts the read.
			int currentRow = sheetRow - _instBiRange.X;

			int maxRow = _instBiRange.LengthX;

			if (currentRow >= 0 && currentRow < maxRow)
			{
				this.InitCurrentRow();
				// Only the first row of the range is treated as labels.
				_isCurrentHeaderRow = _firstRowContainsLabels && currentRow == 0;
			}
			else if (currentRow >= maxRow)
			{
				this.Abort();
			}
			else
			{
				_skipCurrentRow = true;
			}
		}

		public void DidFindCell(int sheetCol, object value, XlsxCellType cellType, int styleIndex)
		{
			if (_skipCurrentRow)
				return;
			
			int currentCol = sheetCol - _instBiRange.Y;

			int maxCol = _instBiRange.LengthY;

			if (currentCol >= 0 && currentCol < maxCol)
			{
				if (value != null)
				{
					// Cell values arrive as text and are converted here.
					string strValue = ((string)value);
					if (cellType != XlsxCellType.XlsxCellTypeString)
					{
						if (_book.IsDateFormatCellStyle(styleIndex))
						{
							// Text that cannot be parsed becomes serial 0.
							value = _dateParser.GetDateFromDouble(strValue.ConvertToDouble(0));
							if(_formatDates)
							{
								string customDateTimeFormat = null;
								// A standard date-time format gives a full timestamp when the
								// format also carries a date, and a time only otherwise.
								if (_book.IsStandardDateTimeFormatCellStyle(styleIndex))
								{
									if(XlsxUtility.IsTimeFormatWithDate(_book.GetFormatId(styleIndex)))
									{
										customDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
									}
									else
									{
										customDateTimeFormat = "HH:mm";
									}
								}
								else if (_book.IsCustomDateFormatCellStyle(styleIndex))
								{
									string f = _book.GetCustomDateFormatWithCellStyle(styleIndex);
									// A custom code with no "d" or "y" but with an "h" or "s",
									// such as "h:mm", is shown as a time only. Anything else, such
									// as "dd/mm/yyyy", is shown as a full timestamp. These checks
									// are case-sensitive.
									if (f != null && !f.Contains("d") && !f.Contains("y") && (f.Contains("h") || f.Contains("s")))
									{
										customDateTimeFormat = "HH:mm";
									}
									else
									{
										customDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
									}
								}
								
								// When neither branch applies, the cell keeps its DateTime value.
								if (customDateTimeFormat != null)
								{
									value = DateUtility.GetStringForUTCDate((DateTime)value, customDateTimeFormat);
									if (_isCurrentHeaderRow)
										value = value + " +0000";
								}
							}
						}
						else if (cellType == XlsxCellType.XlsxCellTypeNumber)
						{
							value = strValue.ConvertToDouble(0);
						}
					}
					else
					{
						// An empty string in a date-styled cell is dropped, so it reads as an
						// empty cell.
						if (strValue.Length == 0 && _book.IsDateFormatCellStyle(styleIndex))
							value = null;
					}
				}
				
				// A null result leaves the slot null, as cleared by InitCurrentRow.
				if(value != null)
					_currentRow[currentCol] = value;
			}
		}

		public void DidEndRow(int sheetRow)
		{
			int currentRow = sheetRow - _instBiRange.X;
			// Rows before the range are not delivered. The row index is relative to the range and
			// skips numbers for rows absent from the sheet data.
			if (!_skipCurrentRow && _delegate != null)
				_delegate.DidFindRow(currentRow, _currentRow);
		}

		public void DidEndSheet(string sheetName)
		{
		}
		#endregion // Members & Methods
}
}
