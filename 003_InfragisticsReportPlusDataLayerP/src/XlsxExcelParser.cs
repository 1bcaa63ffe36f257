/*
 * Reads .xlsx workbooks from a stream on the context's task executor and reports sheet names,
 * named ranges, detected data ranges or the rows of a chosen region through success and error
 * callbacks. LoadData resolves the import settings to a concrete sheet and an optional cell range.
 * It loads the cells to infer column types with RawDataAnalyzer and has the IDataLoader prepare a
 * schema row. It then reads the region row by row through XlsxExcelParserDataLoader. That loader
 * acts as the XlsxSheetStreamReader delegate: it writes typed values into one shared row, appends
 * it, and aborts the reader on failure, cancellation or the row limit.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
	internal class XlsxExcelParser
	{
		internal static readonly string FeatureSettingsKey = "XlsxExcelParser";
		internal static readonly string EnabledPropertyKey = "Enabled";

		/// <summary>
		/// Schedules the whole load on context.TaskExecutor and returns at once. Success reaches
		/// handler only after all rows are appended and the loader has finished. Any failure goes
		/// to errorHandler and ends the work without calling handler.
		/// </summary>
		internal TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, string resourceCacheKey, 
			ResourceInfo resourceInfo, NativeStreamableResource streamableResource, IDataLoader loader, 
			DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			XlsxExcelParserDataLoader parserDataLoader = null;

			// To do it cancellable, we return a task object that can cancel by delegating to parserDataLoader.Cancel.
			// But since the loader doesn't exist until the LoadData runs as async block, so we provide a stub for the meanwhile and use a reference
			// to the parserDataLoader so that its Cancel method is called when it exists.

			var task = new TaskHandle(new DataLayerAsyncBlock(() =>
			{
				if (parserDataLoader != null)
				{
					parserDataLoader.Cancel();
				}
			}));

			context.TaskExecutor.ExecuteAsync(() =>
			{
				var book = XlsxBook.CreateFromStream(
					resourceCacheKey, 
					request.CacheSettings.NotOlderThan,
					streamableResource.Stream,
					(CPError e) =>
					{
						errorHandler.Invoke(ReportPlusError.CreateError(e));
					});

				// A null book ends the work here, and no further error is raised at this point.
				if (book == null)
				{ return; }

				if (book.SheetCount == 0)
				{
					errorHandler.Invoke(new ReportPlusError("Empty Workbook."));
					return;
				}

				// CreateInstance is given errorHandler, and a null result ends the load with no
				// further error raised here.
				ExcelImportSettings importSettings = ExcelImportSettings.CreateInstance(request.DataSourceItem, errorHandler);

				if (importSettings == null)
				{
					return;
				}

				// The original settings keep the flags that the branches below test, while the
				// adjusted instance receives the resolved sheet name and forced range.
				ExcelImportSettings adjustedImportSettings = new ExcelImportSettings(importSettings);

				bool autoDimension = false;

				if (importSettings.IsPivotTable)
				{
					errorHandler.Invoke(new ReportPlusError("Reading Pivot Tables definition is not implemented yet"));
					return;
				}
				else if (importSettings.IsNamedRange)
				{
					// A named range is resolved to its sheet and, for an auto range, to the named
					// range's own cells, so later steps treat it as a plain sheet with a forced
					// range.
					XlsxAdjacentCellRange cellRange = book.GetNamedRange(importSettings.SheetOrRangeName).CellRange();
					adjustedImportSettings.IsNamedRange = false;
					adjustedImportSettings.SheetOrRangeName = cellRange.SheetName;
					if (importSettings.IsAutoRange)
					{
						adjustedImportSettings.ForcedBiRange = cellRange.Range;
					}
				}
				else
				{
					if (importSettings.IsAutoSheet)
					{
						// An auto sheet takes the first sheet of the workbook, at index 0.
						adjustedImportSettings.SheetOrRangeName = book.GetNameOfSheetAtIndex(0);
					}
					// Only an auto range on a plain sheet asks for a suggested dimension below; a
					// named auto range already has its cells.
					autoDimension = importSettings.IsAutoRange;
				}

				// The lookup uses the resolved name, so a named range on a missing sheet is
				// reported under that sheet's name.
				int sheetIndex = book.GetIndexOfSheetWithName(adjustedImportSettings.SheetOrRangeName);

				if (sheetIndex < 0)
				{
					errorHandler.Invoke(new ReportPlusError("Sheet/Range with name '" + adjustedImportSettings.SheetOrRangeName + "' not found."));
					return;
				}
				else if (autoDimension)
				{
					// The sheet is scanned for a suggested region with a scan limit of 100, and
					// the result becomes a forced range in X, Y, length X, length Y order.
					ExcelRange bestDimension = GetSuggestedRange(book, adjustedImportSettings.SheetOrRangeName, 100);
					adjustedImportSettings.ForcedBiRange = new XlsxBiDimRange(
						bestDimension.LocationX, bestDimension.LocationY, bestDimension.LengthX, bestDimension.LengthY);
				}

				bool firstRowContainsLabels = adjustedImportSettings.TitlesInFirstRow;
				XlsxBiDimRange biRange = adjustedImportSettings.ForcedBiRange;
				// The same confidence value goes to the tabular data and to type inference.
				int confidence = 100;

				XlsxTabularData data = new XlsxTabularData(book, sheetIndex, 
					firstRowContainsLabels, biRange, confidence);

				if (!data.LoadData(errorHandler))
				{ return; }

				RawDataAnalyzer analyzer = new RawDataAnalyzer();
				
				// Types are inferred from the loaded cells. Prepare then receives the columns and
				// returns the row object that is reused for every appended row, or null after an
				// error.
				List<TableSchemaColumn> columns = analyzer.InferTypes(data, confidence, null);
				
				IDataRow schemaDataRow = loader.Prepare(columns, context, errorHandler);

				if (schemaDataRow == null)
				{ return; }

				// Column types and date formats are copied into arrays indexed by column, so
				// DidFindRow can look them up for each cell.
				int columnsCount = columns.Count;
				DashboardDataType[] columnTypes = new DashboardDataType[columnsCount];
				string[] dateFormats = new string[columnsCount];

				for (int n = 0; n < columnsCount; n++)
				{
					columnTypes[n] = columns[n].Type;
					dateFormats[n] = columns[n].DateFormat;
				}

				int maxRows = 0; // all
				// A null MaxRows leaves maxRows at 0, which the loader treats as no limit.
				if(!NativeDataLayerUtility.IsNullInt(request.MaxRows))
				{
					maxRows = NativeDataLayerUtility.UnwrapInt(request.MaxRows);
				}

				// since all applications that exhibited the problem used a single row with labels
				// we're ignoring a single row when the specified range is just that

				if (biRange != null && firstRowContainsLabels)
				{
					biRange = biRange.RangeByMovingInitialRowBy(1);
				}
				
				// A cancel that arrives before this point finds parserDataLoader still null, so
				// this check is what stops the read; after the assignment, the cancel block aborts
				// the reader directly.
				if (!task.IsCancelled)
				{
					parserDataLoader = new XlsxExcelParserDataLoader(book, sheetIndex, biRange,
						false, false, columnTypes, dateFormats, maxRows,
						loader, schemaDataRow);

					// Start runs the read inside this background block and reports through handler
					// or errorHandler when it returns.
					parserDataLoader.Start(handler, errorHandler);
				}

			}, errorHandler);

			return task;
		}

		/// <summary>
		/// Finds the table-like regions in one sheet. The sheet is loaded with no labels, no forced
		/// range and zero confidence, and each region found by RawDataAnalyzer is passed to handler
		/// as an ExcelRange.
		/// </summary>
		internal TaskHandle GetRangesInSheet(IDataLayerContext context, ResourceInfo resourceInfo, string resourceCacheKey, 
			DateTime? createdAfter, Stream stream, string sheetName, 
			DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			// A missing stream is reported at once, and an empty TaskHandle is returned without
			// scheduling any work.
			if (stream == null)
			{
				errorHandler.Invoke(new ReportPlusError("Input stream for Excel file expected."));
				return new TaskHandle();
			}

			XlsxTabularData tabularData = null;

			var task = new TaskHandle(new DataLayerAsyncBlock(() =>
			{
				if (tabularData != null)
				{
					tabularData.Cancel();
				}
			}));

			context.TaskExecutor.ExecuteAsync(() =>
			{
				var book = XlsxBook.CreateFromStream(
					resourceCacheKey,
					createdAfter,
					stream,
					(CPError e) =>
					{
						errorHandler.Invoke(ReportPlusError.CreateError(e));
					});

				if (book == null)
				{ return; }

				int indexOfSheet = book.GetIndexOfSheetWithName(sheetName);

				if (indexOfSheet == -1)
				{
					errorHandler.Invoke(new ReportPlusError("Sheet " + sheetName + " not found."));
					return;
				}

				tabularData = new XlsxTabularData(book, indexOfSheet, false, null, 0);

				// A cancel requested while the cells were loading is caught here, before any
				// ranges are computed.
				if (!tabularData.LoadData(errorHandler) || task.IsCancelled)
				{ return; }

				var analyzer = new RawDataAnalyzer();

				CPList results = new CPList();

				var ranges = analyzer.GetDataRanges(tabularData);

				for (int n = 0; n < ranges.Count; n++)
				{
					var rangeItem = (CellsRange)ranges[n];
					
					var result = CreateExcelRange(rangeItem).Swap(); // origins are reversed in this case
					
					results.Add(result);
				}

				handler.Invoke(results);

			}, errorHandler);

			return task;
		}

		/// <summary>
		/// Lists every sheet name in workbook order and passes the list to handler; the returned
		/// handle has no cancel block.
		/// </summary>
		internal TaskHandle GetSheetNames(IDataLayerContext context, ResourceInfo resourceInfo, string resourceCacheKey, DateTime? createdAfter, Stream stream, 
			DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			if (stream == null)
			{
				errorHandler.Invoke(new ReportPlusError("Input stream for Excel file expected."));
				return new TaskHandle();
			}

			context.TaskExecutor.ExecuteAsync(() =>
			{
				var book = XlsxBook.CreateFromStream(
					resourceCacheKey,
					createdAfter,
					stream,
					(CPError e) =>
					{
						errorHandler.Invoke(ReportPlusError.CreateError(e));
					});

				if (book == null)
				{ return; }

				CPList sheetNames = new CPList();
				int c = book.SheetCount;

				for (int n = 0; n < c; n++)
				{
					String name = book.GetNameOfSheetAtIndex(n);
					sheetNames.Add(name);
				}

				handler.Invoke(sheetNames);

			}, errorHandler);

			return new TaskHandle();
		}

		/// <summary>
		/// Returns the workbook's defined names whose cell range lies on sheetName, each as an
		/// ExcelRangeWithName; names whose cell range is null are skipped.
		/// </summary>
		internal TaskHandle GetNamedRanges(IDataLayerContext context, ResourceInfo resourceInfo, string resourceCacheKey, 
			DateTime? createdAfter, Stream stream, string sheetName, 
			DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			if (stream == null)
			{
				errorHandler.Invoke(new ReportPlusError("Input stream for Excel file expected."));
				return new TaskHandle();
			}

			context.TaskExecutor.ExecuteAsync(() =>
			{
				var book = XlsxBook.CreateFromStream(
					resourceCacheKey,
					createdAfter,
					stream,
					(CPError e) =>
					{
						errorHandler.Invoke(ReportPlusError.CreateError(e));
					});

				if (book == null)
				{ return; }

				CPList cellRanges = book.GetNamedRanges();
				CPList filteredResults = new CPList();

				for (int n = 0; n < cellRanges.Count; n++)
				{
					XlsxDefinedName name = (XlsxDefinedName)cellRanges[n];
					XlsxAdjacentCellRange cellRange = name.CellRange();
					if (cellRange != null && cellRange.SheetName == sheetName)
					{
						// IMPORTANT: ALWAYS SAY THIS: X (HORIZ) then Y (VERT) in both cases

						var namedRange = new ExcelRangeWithName();
						namedRange.Name = name.Name;
						namedRange.ExcelRange = new ExcelRange();

						namedRange.ExcelRange.LocationX = cellRange.Range.X;
						namedRange.ExcelRange.LocationY = cellRange.Range.Y;
						namedRange.ExcelRange.LengthX = cellRange.Range.LengthX;
						namedRange.ExcelRange.LengthY = cellRange.Range.LengthY;

						filteredResults.Add(namedRange);
					}
				}

				handler.Invoke(filteredResults);

			}, errorHandler);

			return new TaskHandle();
		}

		internal static void ClearCache()
		{
		}

		/// <summary>
		/// Loads the whole sheet and builds a search region from its full data dimension, giving
		/// rows before columns. It asks RawDataAnalyzer for the best range within scanLimit, then
		/// converts and swaps the result the same way GetRangesInSheet does.
		/// </summary>
		private ExcelRange GetSuggestedRange(XlsxBook book, string sheetName, int scanLimit)
		{
			int sheetIndex = book.GetIndexOfSheetWithName(sheetName);
			XlsxTabularData data = new XlsxTabularData(book, sheetIndex, false, null, 0);

			if (!data.LoadData(null))
			{
				return null;
			}

			XlsxBiDimRange tabularDataRange = data.FullDataDimension;
			FindTablesCellsRange searchRange = new FindTablesCellsRange(tabularDataRange.Y, tabularDataRange.X, tabularDataRange.LengthY, tabularDataRange.LengthX);
			RawDataAnalyzer rangeFinder = new RawDataAnalyzer();
			return CreateExcelRange(rangeFinder.GetSuggestedRange(data, scanLimit, searchRange)).Swap();
		}

		/// <summary>
		/// Copies the top-left corner and the height and width of a CellsRange into an ExcelRange.
		/// </summary>
		private ExcelRange CreateExcelRange(CellsRange cellsRange)
		{
			return new ExcelRange
			{
				LocationY = cellsRange.GetTopLeft().GetY(),
				LocationX = cellsRange.GetTopLeft().GetX(),

				LengthY = cellsRange.GetHeight(),
				LengthX = cellsRange.GetWidth()
			};
		}
	}

	/// <summary>
	/// Receives rows from XlsxSheetStreamReader as its delegate and feeds them into the IDataLoader
	/// through one reused IDataRow.
	/// </summary>
	internal class XlsxExcelParserDataLoader : XlsxSheetStreamReaderDelegate
	{
        private bool _cancelled;
        /// <summary>
        /// Set by the AppendRow error callback during reading and checked by Start after the reader
        /// returns, before success is considered.
        /// </summary>
        private ReportPlusError _appendRowError;

        private XlsxSheetStreamReader _sheetStreamReader;
        private DashboardDataType[] _columnTypes;
		private string[] _dateFormats;
        private int _maxRows;

        private IDataLoader _loader;
        private IDataRow _dataRow;

        public XlsxExcelParserDataLoader(XlsxBook book, int sheetIndex, XlsxBiDimRange biRange, bool firstRowContainsLabels, bool formatDates,
            DashboardDataType[] columnTypes, string[] dateFormats, int maxRows, IDataLoader loader, IDataRow dataRow)
        {
            _cancelled = false;
            // The reader is given this object as its delegate, so reading calls back into
            // DidFindRow.
            _sheetStreamReader = new XlsxSheetStreamReader(book, sheetIndex, biRange, firstRowContainsLabels, formatDates, this);
            _columnTypes = columnTypes;
			_dateFormats = dateFormats;
            _maxRows = maxRows;

            _loader = loader;
            _dataRow = dataRow;
        }

        /// <summary>
        /// Sets the flag that is checked after each row and aborts the reader.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;
            _sheetStreamReader.Abort();
        }

        public void Start(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            bool read = _sheetStreamReader.Start();

            if (_appendRowError != null)
            {
                errorHandler.Invoke(_appendRowError);
                return;
            }
			
            // An aborted read counts as success, whether it came from cancellation, the row limit
            // or AppendRow returning false without an error. The loader is still finished, so the
            // rows appended so far are kept.
            if (read || _sheetStreamReader.IsAborted)
            {
                if (!_loader.Finished(false, errorHandler))
                { return; }
				
                handler.Invoke();
            }
            else
            {
				if (errorHandler != null)
				{
					// When the read failed without a ReaderError, nothing is reported.
					if (_sheetStreamReader.ReaderError != null)
					{
						errorHandler(ReportPlusError.CreateError(_sheetStreamReader.ReaderError));
					}
				}
            }
        } 

        public void DidStartSheet(XlsxBiDimRange dimension)
        {
        }

        /// <summary>
        /// Each cell is written by column index. Null becomes a null value, a Number column takes
        /// doubles, a date or time column takes DateTime values, and anything else is stored as its
        /// string form; for example, the text "n/a" in a Number column goes through SetStringValue.
        /// </summary>
        public void DidFindRow(int rowIndex, object[] rowData)
        {
			int columnsCount = rowData.Length;
            for (int n = 0; n < columnsCount; n++)
            {
                var rowObject = rowData[n];

                if (rowObject == null)
                {
                    _dataRow.SetNullValue(n);
                    continue;
                }

                // _columnTypes must have at least as many entries as rowData, because it is
                // indexed by the cell's position.
                DashboardDataType columnType = _columnTypes[n];

                if (columnType == DashboardDataType.Number)
                {
                    if (rowObject is double)
                    {
                        _dataRow.SetNumericValue(n, (double)rowObject);
                    }
                    else
                    {
                        _dataRow.SetStringValue(n, NativeDataLayerUtility.CellValueToString(rowObject));
                    }
                }
				else if (
                    columnType == DashboardDataType.DateTime ||
                    columnType == DashboardDataType.Date ||
                    columnType == DashboardDataType.Time)
				{
					if (rowObject is DateTime)
					{
						_dataRow.SetDateValue(n, (DateTime)rowObject);
					}
					else
					{
						_dataRow.SetStringValue(n, NativeDataLayerUtility.CellValueToString(rowObject));
					}
				}
                else
				{
					_dataRow.SetStringValue(n, NativeDataLayerUtility.CellValueToString(rowObject));
				}
            }

            // The row is appended before the limit check, so with _maxRows 10 the row with index
            // 10 is still appended and then reading stops. The error callback only records the
            // error for Start to report.
            if (!_loader.AppendRow((ReportPlusError e) =>
            {
                _appendRowError = e;
            }) || _cancelled || (_maxRows != 0 && rowIndex >= _maxRows))
            {
                _sheetStreamReader.Abort();
            }
        }
    }
}
