/*
 * Reads Excel workbooks for the data layer and turns them into rows, sheet names, detected data
 * ranges and named ranges. Each entry point first checks whether the xlsx parser is enabled and
 * the resource is not an .xls file, and hands the whole call to XlsxExcelParser when both hold.
 * Otherwise the workbook is loaded through InMemoryCache, keyed by resourceCacheKey and
 * createdAfter. LoadData then picks a worksheet and a cell range, infers column types and pushes
 * converted values into the loader on the task executor. The listing methods answer synchronously
 * through their handler, and worksheets are locked while their cells are read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
    /// <summary>
    /// Parses an Excel Resource into rows for a data loader, delegating to the xlsx parser when it is enabled.
    /// </summary>
    internal class ExcelParser
    {
        /// <summary>
        /// Static, so every ExcelParser instance shares this storage; ClearCache empties all of it
        /// at once rather than one entry.
        /// </summary>
        internal static readonly Engine.InMemoryCacheStorage cache = new Engine.InMemoryCacheStorage("Excel Parser");
        internal static readonly ILogger logger = LoggerFactory.Instance.GetLogger("ExcelParser");

        /// <summary>
        /// Created once per instance and used for every call that passes the
        /// ShouldUseXlsxExcelParser check.
        /// </summary>
        private XlsxExcelParser _xlsxExcelParser;

        public ExcelParser()
        {
            _xlsxExcelParser = new XlsxExcelParser();
        }

        private bool ShouldUseXlsxExcelParser(IDataLayerContext context, ResourceInfo resourceInfo)
        {
            // The feature property defaults to true when it is not set, so the xlsx parser is used
            // unless it is switched off explicitly; .xls resources always stay on this class's own
            // path.
            return context.Settings.GetFeatureSettings(XlsxExcelParser.FeatureSettingsKey).GetBoolProperty(XlsxExcelParser.EnabledPropertyKey, true)
                && !ExcelMetadataProvider.IsXls(resourceInfo);
        }

        #region DataSourceParser

        /// <summary>
        /// On the non-xlsx path the work runs asynchronously and this method returns at once; the
        /// returned handle only sets a cancel flag, which the row loop reads before each row.
        /// </summary>
        internal TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, string resourceCacheKey, ResourceInfo resourceInfo, NativeStreamableResource streamableResource, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (ShouldUseXlsxExcelParser(context, resourceInfo))
            {
                return _xlsxExcelParser.LoadData(context, request, resourceCacheKey, resourceInfo, streamableResource, loader, handler, errorHandler);
            }

            // Shared by the worker delegate and the returned TaskHandle; it is also set when the
            // loader refuses to prepare, so the success handler is skipped in both cases.
            bool cancelled = false;
            context.TaskExecutor.ExecuteAsync(delegate
            {
                try
                {
                    // GetWorkSheet reports a missing sheet or an empty workbook through
                    // errorHandler itself, so a null here just ends the task; the finally block
                    // still finishes the stream.
                    var sheet = this.GetWorkSheet(request, resourceCacheKey, request.CacheSettings.NotOlderThan, streamableResource.Stream, errorHandler);
                    if (sheet == null)
                        return;

                    var time = NativeDataLayerUtility.GetCurrentTime();

                    ExcelSourceData data = this.GetSourceData(request, sheet);

                    var analyzer = new RawDataAnalyzer();
                    // Column types and any date formats are inferred by RawDataAnalyzer from the
                    // chosen range, and the loader is prepared with that schema before any row is
                    // written.
                    List<TableSchemaColumn> schema = analyzer.InferTypes(data, 50, null);

                    IDataRow row = loader.Prepare(schema, context, errorHandler);
                    // A null row means the loader declined the schema; this is treated like a
                    // cancellation, and neither Finished nor the handler is reached.
                    if (row == null)
                    {
                        cancelled = true;
                        return;
                    }

                    // Types and formats are copied into arrays once, so the per-cell loop avoids
                    // going back to the schema list.
                    int count = schema.Count;
                    DashboardDataType[] types = new DashboardDataType[count];
                    string[] dateFormats = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        types[i] = schema[i].Type;
                        dateFormats[i] = schema[i].DateFormat;
                    }

                    // A null MaxRows loads every row; otherwise the smaller count wins, so MaxRows
                    // 10 over 40 data rows loads 10, and MaxRows 100 over 40 rows loads 40.
                    int rows = NativeDataLayerUtility.IsNullInt(request.MaxRows) ? data.GetRowCount() : Math.Min(NativeDataLayerUtility.UnwrapInt(request.MaxRows), data.GetRowCount());
                    for (int r = 0; r < rows && !cancelled; r++)
                    {
                        for (int c = 0; c < count; c++)
                        {
                            object input = data.GetDataAt(r, c);
                            // An empty cell becomes null whatever the column type, before any
                            // conversion is tried.
                            if (input == null)
                            {
                                row.SetNullValue(c);
                                continue;
                            }

                            var type = types[c];
                            switch(type)
                            {
                                case DashboardDataType.Number:
                                    // A value that cannot be converted to a number is written as
                                    // null instead of failing the whole load.
                                    object numericConverted = TypeHelperObject.ConvertTo(input, DashboardDataType.Number);
                                    if (numericConverted == null)
                                        row.SetNullValue(c);
                                    else
                                        row.SetNumericValue(c, (double)numericConverted);
                                    break;
                                case DashboardDataType.DateTime:
                                case DashboardDataType.Date:
                                case DashboardDataType.Time:
                                    string format = dateFormats[c];
                                    // When the schema recorded a date format and the cell holds
                                    // text, the text is parsed exactly with that format in the
                                    // invariant culture and treated as UTC; the parsed value is
                                    // then converted to the column's own type (Date, Time or
                                    // DateTime).
                                    if (format != null && input is string && DateTime.TryParseExact((string)input, format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime date))
                                        row.SetDateValue(c, (DateTime)TypeHelperObject.ConvertTo(date, types[c]));
                                    else
                                    {
                                        // Covers cells that are not text and columns without a
                                        // recorded format; a value that does not convert is stored
                                        // as null.
                                        object convertedValue = TypeHelperObject.ConvertTo(input, type);
                                        if (convertedValue == null)
                                        {
                                            row.SetNullValue(c);
                                        }
                                        else
                                            row.SetDateValue(c, (DateTime)convertedValue);
                                    }
                                    break;
                                default:
                                    // Every other column type is written as text, with null when
                                    // the conversion yields nothing.
                                    object stringConverted = TypeHelperObject.ConvertTo(input, DashboardDataType.String);
                                    if (stringConverted == null)
                                        row.SetNullValue(c);
                                    else
                                        row.SetStringValue(c, stringConverted.ToString());
                                    break;
                            }
                        }
                        // When the loader refuses a row, the task stops without calling Finished
                        // or the success handler; the stream is still finished in the finally
                        // block.
                        if (!loader.AppendRow(errorHandler))
                            return;
                    }

                    // Finished runs even after a mid-load cancellation, but the success handler
                    // fires only when the load was not cancelled and the loader reports
                    // completion.
                    bool complete = loader.Finished(false, errorHandler);
                    if (!cancelled && complete)
                    {
                        logger.Debug("Parsed Excel {} in {} ms.", resourceCacheKey, NativeDataLayerUtility.GetElapsedMilliseconds(time));
                        handler();
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are raised on the executor thread, so they reach the caller only
                    // through errorHandler, never as a throw from LoadData.
                    errorHandler(ReportPlusError.CreateError(ex));
                }
                finally
                {
                    streamableResource.Finish();
                }
            }, errorHandler);

            // Cancelling does not interrupt the row being written; the loop stops before the next
            // row.
            return new TaskHandle(delegate
            {
                cancelled = true;
            });
        }

        /// <summary>
        /// On this path the handler or errorHandler has already run when the empty TaskHandle is
        /// returned, so cancelling it has no effect.
        /// </summary>
        internal TaskHandle GetRangesInSheet(IDataLayerContext context,
                                             ResourceInfo resourceInfo,
                                             string resourceCacheKey,
                                             DateTime? createdAfter,
                                             Stream stream,
                                             string sheetName,
                                             DataLayerListSuccessBlock handler,
                                             DataLayerErrorBlock errorHandler)
        {
            if (ShouldUseXlsxExcelParser(context, resourceInfo))
            {
                return _xlsxExcelParser.GetRangesInSheet(context, resourceInfo, resourceCacheKey, createdAfter, stream, sheetName, handler, errorHandler);
            }
            try
            {
                IList<ExcelRange> ranges = GetRangesInSheet(resourceCacheKey, createdAfter, stream, sheetName);
                handler(new CPList(ranges));
            }
            catch (Exception ex)
            {
                // The exception message is passed as a separate detail next to a fixed summary.
                errorHandler(new ReportPlusError("Excel file parsing failed.", ex.Message));
            }
            return new TaskHandle();
        }

        internal TaskHandle GetSheetNames(IDataLayerContext context,
                                          ResourceInfo resourceInfo,
                                          string resourceCacheKey,
                                          DateTime? createdAfter,
                                          Stream stream,
                                          DataLayerListSuccessBlock handler,
                                          DataLayerErrorBlock errorHandler)
        {
            if (ShouldUseXlsxExcelParser(context, resourceInfo))
            {
                return _xlsxExcelParser.GetSheetNames(context, resourceInfo, resourceCacheKey, createdAfter, stream, handler, errorHandler);
            }
            try
            {
                IList<string> sheetNames = this.GetSheetNames(resourceCacheKey, createdAfter, stream);
                handler(new CPList(sheetNames));
            }
            catch (Exception ex)
            {
                // The wording depends on whether the exception carries a message, so the user
                // never sees a bare prefix with nothing after it.
                var message = String.IsNullOrEmpty(ex.Message)
                    ? "Unable to load Excel file, no more information available."
                    : "Unable to load Excel file, internal error message: " + ex.Message;
                errorHandler(new ReportPlusError(message));
            }
            return new TaskHandle();
        }

        internal TaskHandle GetNamedRanges(IDataLayerContext context, ResourceInfo resourceInfo, string resourceCacheKey, DateTime? createdAfter, Stream stream, string sheetName, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (ShouldUseXlsxExcelParser(context, resourceInfo))
            {
                return _xlsxExcelParser.GetNamedRanges(context, resourceInfo, resourceCacheKey, createdAfter, stream, sheetName, handler, errorHandler);
            }

            // Every named range in the workbook is loaded first and then filtered down to those
            // whose sheet matches sheetName.
            IList<ExcelRangeWithName> namedRanges = this.GetNamedRanges(resourceCacheKey, createdAfter, stream);
            List<ExcelRangeWithName> ranges = new List<ExcelRangeWithName>();
            foreach (var range in namedRanges)
            {
                // Each lookup calls LoadWorkbook again; because the workbook comes from
                // InMemoryCache, the stream is not parsed once per range.
                string sheetNameOfTheRange =
                    this.GetSheetNameForNamedRange(resourceCacheKey, createdAfter, stream, range.Name);

                if (sheetNameOfTheRange == sheetName)
                {
                    ranges.Add(range);
                }
            }
            handler(new CPList(ranges));
            return new TaskHandle();
        }

        #endregion // DataSourceParser

        internal static void ClearCache()
        {
            // Because we now rely on the InMemoryCache we can no longer just purge a specific entry, just clear the entire cache
            cache.ClearCache(() => { }, delegate { });
            // The xlsx parser's cache is cleared as well, so both parsing paths reload their
            // workbooks afterwards.
            XlsxExcelParser.ClearCache();
        }

        #region Private Members

        /// <summary>
        /// The factory reads the stream only when InMemoryCache.GetOrCreate invokes it, so a
        /// workbook already cached for this key is reused and the stream is left unread.
        /// </summary>
        private Workbook LoadWorkbook(Stream stream, string resourceCacheKey, DateTime? createdAfter)
        {
            Func<Workbook> workbookFactory = () => {
                var time = NativeDataLayerUtility.GetCurrentTime();
                Workbook workbook = Workbook.Load(stream, new WorkbookLoadOptions() { AutoResumeCalculations = false});
                logger.Debug("Loaded Excel Workbook in {} ms, key: {}", NativeDataLayerUtility.GetElapsedMilliseconds(time), resourceCacheKey);
                return workbook;
            };

            return InMemoryCache.GetOrCreate(resourceCacheKey, createdAfter, workbookFactory);
        }

        private string GetSheetNameForNamedRange(string resourceCacheKey, DateTime? createdAfter, Stream stream,
                                                 string namedRange)
        {
            Workbook workbook = this.LoadWorkbook(stream, resourceCacheKey, createdAfter);

            // A named reference can point to a single region or to a list of regions; the single
            // region is checked first, then the first region of the list.
            NamedReference result = workbook?.NamedReferences?.FirstOrDefault(r => r.Name == namedRange);
            if (result?.ReferencedRegion?.Worksheet != null)
                return result.ReferencedRegion.Worksheet.Name;

            var sheet = result?.ReferencedRegions?.FirstOrDefault()?.Worksheet;
            if (sheet != null)
                return result.ReferencedRegions.First().Worksheet.Name;

            // Null when the name is not found or neither form of the reference has a worksheet.
            return null;
        }

        private Worksheet GetWorkSheet(ProviderDataRequest request, string resourceCacheKey, DateTime? createdAfter, Stream stream, DataLayerErrorBlock errorHandler)
        {
            // Resolution order: the sheet of the NamedRange property, then the named sheet, then
            // the first sheet in the workbook.
            Workbook workbook = this.LoadWorkbook(stream, resourceCacheKey, createdAfter);

            // The SheetName parameter takes precedence, and the Sheet property is used only as its
            // default.
            string sheet = request.DataSourceItem.GetParameter<string>(ExcelDataSourceItemParameters.SheetName, request.DataSourceItem.GetProperty<string>(ExcelDataSourceItemProperties.Sheet, string.Empty));
            string namedRange = request.DataSourceItem.GetProperty<string>(ExcelDataSourceItemProperties.NamedRange,string.Empty);

            NamedReference result = workbook?.NamedReferences?.FirstOrDefault(r => r.Name == namedRange);
            if (result?.ReferencedRegion?.Worksheet != null)
                return result.ReferencedRegion.Worksheet;

            // Same two-step lookup as GetSheetNameForNamedRange: the single region first, then the
            // first of several regions.
            var regionSheet = result?.ReferencedRegions?.FirstOrDefault()?.Worksheet;
            if (regionSheet != null)
                return result.ReferencedRegions.First().Worksheet;
            
            // Fallback to looking up a sheet
            if (string.IsNullOrEmpty(sheet))
            {
                var defaultSheet = workbook?.Worksheets?.FirstOrDefault(); // No sheet defined, use the first one
                // The error is reported, but null is still returned, so LoadData stops without
                // calling its success handler.
                if (defaultSheet == null)
                    errorHandler(new ReportPlusError("Empty workbook"));

                return defaultSheet;
            }

            Worksheet worksheet = workbook?.Worksheets?.FirstOrDefault(ws => ws.Name == sheet);
            // A sheet name with no match reports "Worksheet not found" and returns null, just like
            // an empty workbook.
            if (worksheet == null)
                errorHandler(new ReportPlusError("Worksheet not found: " + sheet));

            return worksheet;
        }

        private ExcelSourceData GetSourceData(ProviderDataRequest request,
                                              Worksheet worksheet)
        {
            // Header rows are on by default, and the flag is passed straight to ExcelSourceData.
            bool titlesInFirstRow = request.DataSourceItem.GetParameter(ExcelDataSourceItemParameters.TitlesInFirstRow, true);
            string biRange = request.DataSourceItem.GetParameter(ExcelDataSourceItemParameters.BiRange, String.Empty);
            string namedRange = request.DataSourceItem.GetProperty(ExcelDataSourceItemProperties.NamedRange, String.Empty);
            ExcelRange range = request.DataSourceItem.GetProperty<ExcelRange>(ExcelDataSourceItemProperties.Range, null)?.Swap();

            // For some reason the "Range" property with a custom class isn't getting deserialized so we want to check that first before going through the JObject mechanism
            if (range == null && request.DataSourceItem.Properties.ContainsKey(ExcelDataSourceItemProperties.Range))
            {
                // Fallback for a Range property stored as a plain dictionary; it is used only when
                // the dictionary has a LocationX key.
                object obj = request.DataSourceItem.Properties.GetObjectValue(ExcelDataSourceItemProperties.Range);
                if (obj is Dictionary<string, object>)
                {
                    var rangeDict = (Dictionary<string, object>)obj;
                    if (rangeDict.ContainsKey("LocationX"))
                        range = new ExcelRange(rangeDict).Swap();
                }
            }

            // Worksheets come from a shared cached workbook, so concurrent requests for the same
            // resource can hold the same Worksheet object; the lock also covers the range helpers,
            // which are evaluated inside it.
            lock (worksheet)
            {
                return new ExcelSourceData(worksheet,
                                           titlesInFirstRow,
                                           GetBiRange(worksheet, biRange) ?? GetNamedRange(worksheet, namedRange) ?? range ?? GetSuggestedRange(worksheet));
            }
        }

        private ExcelRange GetNamedRange(Worksheet worksheet, string namedRange)
        {
            // Returning null here lets GetSourceData fall through to the Range property or the
            // suggested range.
            if (string.IsNullOrEmpty(namedRange))
                return null;

            WorksheetRegion namedReg = worksheet.GetRegion(namedRange);
            if (namedReg != null)
                return this.CreateExcelRange(namedReg);

            // not found
            return this.CreateExcelRange(0, 0, 0, 0);
        }

        /// <summary>
        ///  Creates a range using information included in the BoxiDataRange defined name.
        /// </summary>
        /// <param name="worksheet">The worksheet where look for the defined name.</param>
        private ExcelRange GetBiRange(Worksheet worksheet, string biRange)
        {
            // Returning null for an empty name is what lets the range chain in GetSourceData move
            // on.
            if (string.IsNullOrEmpty(biRange))
                return null;

            int locationY=0;
            int locationX=0;
            int lengthY=0;
            int lengthX = 0;

            WorksheetRegion namedReg = worksheet.GetRegion(biRange);

            if (namedReg != null)
            {
                // The range becomes the bounding box of the region's non-empty cells; for example,
                // data in rows 2 to 5 and columns 1 to 3 gives LocationY 2, LocationX 1, LengthY 4
                // and LengthX 3.
                var cells = namedReg.Where(c => !ExcelSourceData.IsEmptyCell(c));

                if (cells.Any())
                {
                    locationY = cells.Min(c => c.RowIndex);
                    locationX = cells.Min(c => c.ColumnIndex);
                    lengthY = (cells.Max(c => c.RowIndex) - locationY) + 1;
                    lengthX = (cells.Max(c => c.ColumnIndex) - locationX) + 1;
                }
            }

            // A missing region or one with only empty cells still returns a non-null zero-sized
            // range, which stops the fallback chain.
            return this.CreateExcelRange(locationY, locationX, lengthY, lengthX);
        }

        private ExcelRange GetSuggestedRange(Worksheet worksheet)
        {
            // Runs the analyzer over the whole worksheet; callers already hold the worksheet lock.
            return this.CreateExcelRange(new RawDataAnalyzer().GetSuggestedRange(new ExcelSourceData(worksheet), 100));
        }

        internal ExcelRange CreateExcelRange(int locationY, int locationX, int lengthY, int lengthX)
        {
            // Y is the row axis and X the column axis, matching the WorksheetRegion overload
            // below.
            ExcelRange excelRange = new ExcelRange()
            {
                LocationY = locationY,
                LocationX = locationX,
                LengthY = lengthY,
                LengthX = lengthX
            };
            return excelRange;
        }

        public ExcelRange CreateExcelRange(CellsRange cellsRange)
        {
            ExcelRange excelRange = new ExcelRange()
            {
                LocationY = cellsRange.GetTopLeft().GetY(),
                LocationX = cellsRange.GetTopLeft().GetX(),
                LengthY = cellsRange.GetHeight(),
                LengthX = cellsRange.GetWidth()
            };
            return excelRange;
        }

        internal ExcelRange CreateExcelRange(WorksheetRegion region)
        {
            // Region bounds are inclusive, so FirstRow 3 and LastRow 7 give LengthY 5.
            ExcelRange excelRange = new ExcelRange()
            {
                LocationY = region.FirstRow,
                LocationX = region.FirstColumn,
                LengthY = region.LastRow - region.FirstRow + 1,
                LengthX = region.LastColumn - region.FirstColumn + 1,
            };
            
            return excelRange;
        }

        private IList<ExcelRange> GetRangesInSheet( string resourceCacheKey, DateTime? createdAfter,
            Stream stream, string sheetName)
        {
            Workbook workbook = this.LoadWorkbook(stream, resourceCacheKey, createdAfter);
            Worksheet sheet = workbook?.Worksheets?.FirstOrDefault(s => s.Name == sheetName);
            // An unknown sheet name yields an empty list, not an error.
            if (sheet == null)
                return new List<ExcelRange>();

            lock (sheet)
            {
                ExcelSourceData sheetData = new ExcelSourceData(sheet);

                var dataRanges = new RawDataAnalyzer().GetDataRanges(sheetData);
                // Each detected range is converted and swapped the same way named ranges are, and
                // a null result from the analyzer becomes an empty list.
                return dataRanges?.Cast<CellsRange>().Select(r => this.CreateExcelRange(r).Swap()).ToList() ?? new List<ExcelRange>();
            }
        }

        private IList<string> GetSheetNames(string resourceCacheKey, DateTime? createdAfter, Stream stream)
        {
            Workbook workbook = this.LoadWorkbook(stream, resourceCacheKey, createdAfter);
            // A null workbook gives an empty list, so the handler still receives a value.
            if (workbook == null)
                return new List<string>();

            return workbook.Worksheets.Select(w => w.Name).ToList();
        }

        private IList<ExcelRangeWithName> GetNamedRanges(string resourceCacheKey, DateTime? createdAfter, Stream stream)
        {
            Workbook workbook = this.LoadWorkbook(stream, resourceCacheKey, createdAfter);
            if (workbook == null)
                return new List<ExcelRangeWithName>();

            // References with no region at all are left out; a reference with several regions is
            // reported using only its first one.
            return workbook.NamedReferences.Where(w => w.ReferencedRegion != null || (w.ReferencedRegions != null && w.ReferencedRegions.Any())).Select(w => new ExcelRangeWithName()
                {
                    Name = w.Name,
                    ExcelRange = w.ReferencedRegion != null ? this.CreateExcelRange(w.ReferencedRegion).Swap() : this.CreateExcelRange(w.ReferencedRegions.First()).Swap()
                }).ToList();
        }

        #endregion // Private
    }
}
