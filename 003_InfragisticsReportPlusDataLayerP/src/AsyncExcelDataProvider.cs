/*
 * Loads spreadsheet data for a data source item and presents a worksheet as a table of rows and
 * named columns. AsyncExcelDataProvider checks that the item has a resource item and a data
 * source. It then fetches the file through its ResourceManager and hands the stream to its
 * ExcelParser, attaching both tasks to one TaskHandle. ExcelSourceData maps zero-based data rows
 * and columns onto sheet cells, offset by an optional range and a header row, and it works out
 * unique column names once, at construction. Cell reads lock the worksheet, and date or time
 * formatted cells come back as strings that DateTimeFormatter builds from formats converted by
 * ExcelDateTimeHelper.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{    
    /// <summary>
    /// Data provider for spreadsheet files (.xlsx, .xlsm, .xls). The file is the data source
    /// item's resource item; the sheet, named range, range and title row come from the item (see
    /// ExcelDataSourceItemProperties and ExcelDataSourceItemParameters). Rows are read on the
    /// context's task executor by ExcelParser.
    /// </summary>
    public class AsyncExcelDataProvider : BaseFileDataProvider
    {
        /// <summary>
        /// Per-instance helpers: LoadData uses resourceManager to fetch the file and parser to read
        /// it, and GetMetadataProvider returns the same metadataProvider on every call.
        /// </summary>
        private readonly ResourceManager resourceManager = new ResourceManager();
        private readonly ExcelParser parser = new ExcelParser();
        private readonly ExcelMetadataProvider metadataProvider = new ExcelMetadataProvider();

        public override string ProviderKey => ProviderKeys.ExcelProviderKey;

        public override IMetadataProvider GetMetadataProvider()
        {
            return metadataProvider;
        }

        /// <summary>
        /// Builds a new list on each call, so a caller that changes it affects no other caller; the
        /// literal entry is the macro-enabled workbook (.xlsm) type.
        /// </summary>
        public override List<string> GetSupportedContentTypes()
        {
            return new List<string> { ExcelMetadataConstants.SheetMimeType, ExcelMetadataConstants.XlsGoogleDriveMimeType, ExcelMetadataConstants.Xls2007, "application/vnd.ms-excel.sheet.macroEnabled.12" };
        }

        /// <summary>
        /// Calls the static ExcelParser.ClearCache, so the effect is not limited to this instance's
        /// parser.
        /// </summary>
        public override void ClearCache()
        {
            ExcelParser.ClearCache();
        }

        /// <summary>
        /// A missing resource item or data source is reported synchronously through errorHandler,
        /// and an empty TaskHandle is returned. Otherwise the returned handle first carries the
        /// resource load and, once the file arrives, the parse task as well. handler and
        /// errorHandler are passed on to the parser, which delivers the result.
        /// </summary>
        public override TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            BaseDataSourceItem resourceItem = request.DataSourceItem.ResourceItem;
            if (resourceItem == null)
            {
                errorHandler(new ReportPlusError("No file specified for the Excel data source item"));
                return new TaskHandle();
            }
            BaseDataSource ds = DashboardModelUtils.GetDataSource(resourceItem, request.RequestContext);
            if (ds == null)
            {
                errorHandler(new ReportPlusError("DataSource not found: " + resourceItem.DataSourceId));
                return new TaskHandle();
            }
            var resourceRequest = new ProviderResourceRequest(request.RequestContext, null, ds, resourceItem, request.CacheSettings);
            TaskHandle task = new TaskHandle();
            // The parse task is attached inside the success callback because it only exists once
            // the resource has loaded; resource load failures go straight to errorHandler.
            task.AddInternalTask(resourceManager.LoadResource(context, resourceRequest, delegate (ResourceInfo resourceInfo, NativeStreamableResource streamableResource)
            {
                task.AddInternalTask(parser.LoadData(context, request, resourceInfo.CacheKey, resourceInfo, streamableResource, loader, handler, errorHandler));
            }, errorHandler));
            return task;
        }
    }

    /// <summary>
    /// Logical row 0 is the first data row: it sits at the range's top row, or one row below it
    /// when the first row holds labels. Without a range the table starts at the sheet's first row
    /// and column.
    /// </summary>
    internal class ExcelSourceData : IRawData
    {
        #region Fields

        private readonly Worksheet _sheet;
        /// <summary>
        /// _rowsCount includes the label row; GetRowCount subtracts it.
        /// </summary>
        private int _rowsCount;
        private int _columnsCount;
        private int _startRowIndex;
        private int _startColumnIndex;
        private readonly bool _firstRowContainsLabels;
        /// <summary>
        /// Filled by ResolveHeaders, mapping name to zero-based column and back with names kept
        /// unique; lookups use the default case-sensitive string comparer.
        /// </summary>
        private Dictionary<string, int> _columnIndices;
        private Dictionary<int, string> _columnNames;

        #endregion

        #region Constructors

        /// <summary>
        /// With no range and no labels, the table spans from the first row and column to the
        /// highest row and cell indices the sheet enumerates, and every column gets a COL n name.
        /// </summary>
        public ExcelSourceData(Worksheet sheet)
        {
            _sheet = sheet;
            Initialize();
            ResolveHeaders();
        }

        /// <summary>
        /// Range is assigned before Initialize because Initialize reads it for offsets and counts;
        /// ResolveHeaders must follow Initialize since it loops over _columnsCount.
        /// </summary>
        public ExcelSourceData(Worksheet sheet, bool firstRowContainsLabels, ExcelRange range)
        {
            _sheet = sheet;
            _firstRowContainsLabels = firstRowContainsLabels;
            Range = range;
            Initialize();
            ResolveHeaders();
        }

        public ExcelRange Range { get; }

        #endregion

        #region Public methods

        public int GetColumnCount()
        {
            return _columnsCount;
        }

        public int GetRowCount()
        {
            // Example: a range 10 rows tall with a label row gives 9 data rows.
            return _firstRowContainsLabels ? _rowsCount - 1 : _rowsCount;
        }

        public string GetColumnName(int col)
        {
            // Columns outside 0.._columnsCount-1 get the same COL n fallback that ResolveHeaders
            // uses for blank headers.
            return _columnNames.ContainsKey(col) ? _columnNames[col] : $"COL {col}";            
        }

        public bool IsEmptyCell(int row, int col)
        {
            // Callers of these readers serialize on the worksheet; a missing row yields a null
            // cell, which counts as empty.
            lock (_sheet)
            {
                WorksheetRow excelRow = _sheet.Rows[GetRealRow(row)];
                return IsEmptyCell(excelRow?.Cells[GetRealColumn(col)]);
            }
        }

        public object GetDataAt(int row, int col)
        {
            lock (_sheet)
            {
                // Returns the display value: date or time formatted cells come back as formatted
                // strings, error cells as null, and other values unchanged.
                return GetCellValue(_sheet.Rows[GetRealRow(row)], GetRealColumn(col));
            }
        }

        internal bool TryGetColumnIndex(string columnName, out int index)
        {
            return _columnIndices.TryGetValue(columnName, out index);
        }

        #endregion

        #region Private methods

        private int GetRealColumn(int col)
        {
            return col + _startColumnIndex;
        }

        private int GetRealRow(int row)
        {
            // Example: with start row 4 and labels, data row 0 maps to sheet row 5; without labels
            // it maps to row 4.
            return _firstRowContainsLabels ? row + _startRowIndex + 1 : row + _startRowIndex;
        }

        /// <summary>
        /// A cell counts as empty when it is missing, has a null or empty-text value, holds an
        /// Excel error, or has an associated merged region, whatever its value in that last case.
        /// </summary>
        public static bool IsEmptyCell(WorksheetCell cell)
        {
            if (cell?.Value == null || cell.AssociatedMergedCellsRegion != null || string.IsNullOrEmpty(cell.Value.ToString()) || cell.Value is ErrorValue)
                return true;

            return false;
        }

        /// <summary>
        /// Expects a format already converted by ExcelDateTimeHelper.ConvertToPlatformFormat, where
        /// M is month and m is minutes. One matching letter is enough, so 'M/d/yyyy H:mm' counts as
        /// both a date and a time format.
        /// </summary>
        public static bool IsDateFormat(string format)
        {
            return format.Contains("y") || format.Contains("d") || format.Contains("M");
        }

        public static bool IsTimeFormat(string format)
        {
            // Only lowercase h is checked, so a converted 24-hour format is caught through its m
            // or s; 'HH:mm' matches on m.
            return format.Contains("h") || format.Contains("m") || format.Contains("s");
        }

        private void Initialize()
        {
            _startColumnIndex = Range?.LocationX ?? 0;
            _startRowIndex = Range?.LocationY ?? 0;

            // Without a range, the width is the highest cell ColumnIndex + 1 over all rows and the
            // height is the highest row Index + 1; an empty sheet gives 0 for both.
            _columnsCount = Range?.LengthX ?? (_sheet.Rows.Any() ? _sheet.Rows.Max(r => r.Cells.Any() ? r.Cells.Max(c => c.ColumnIndex + 1) : 0) : 0);
            _rowsCount = Range?.LengthY ?? (_sheet.Rows.Any() ? _sheet.Rows.Max(r => r.Index + 1) : 0);
        }

        private void ResolveHeaders()
        {
            lock (_sheet)
            {
                _columnIndices = new Dictionary<string, int>();
                _columnNames = new Dictionary<int, string>();

                // Labels come from the range's top row; without labels firstRow stays null and
                // every column falls back to COL n.
                WorksheetRow firstRow = _firstRowContainsLabels ? _sheet.Rows[_startRowIndex] : null;
                for (var c = 0; c < _columnsCount; c++)
                {
                    object rawColumnName = GetHeaderValue(firstRow, GetRealColumn(c));
                    string columnName = rawColumnName?.ToString();

                    if (string.IsNullOrWhiteSpace(columnName))
                        columnName = $"COL {c}";

                    // A duplicate gets a numeric suffix, starting at 2, added to the raw header:
                    // three 'Sales' headers become Sales, Sales_2 and Sales_3.
                    int increment = 2;
                    while (_columnNames.Any(c => c.Value == columnName))
                        columnName = $"{rawColumnName}_{increment++}";

                    _columnIndices[columnName] = c;
                    _columnNames[c] = columnName;
                }
            }
        }

        /// <summary>
        /// Header values go through the typed reader, and a DateTime header becomes an invariant
        /// 'yyyy-MM-dd HH:mm:ss +0000' string, so the column name does not depend on the current
        /// culture.
        /// </summary>
        private static object GetHeaderValue(WorksheetRow row, int c)
        {
            if (row == null)
                return null;

            lock (row)
            {
                object value = GetCellObjectValue(row, c);
                if (value is DateTime)
                    value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + " +0000";
                return value;
            }
        }

        /// <summary>
        /// Uses the same format detection as GetCellValue but returns typed values: DateTime for
        /// date formats and TimeSpan for time-only formats, with the raw value kept when conversion
        /// fails. Blank and 'General' formats skip conversion.
        /// </summary>
        private static object GetCellObjectValue(WorksheetRow row, int c)
        {
            if (row == null)
                return null;

            lock (row)
            {
                object value = row.GetCellValue(c);
                if (value is ErrorValue)
                    return null;

                WorksheetCell cell = row.Cells[c];
                string format = cell != null && cell.HasCellFormat ? cell.CellFormat.FormatString : null;

                if (!string.IsNullOrWhiteSpace(format) && !(format == "General"))
                {
                    string platformFormat = ExcelDateTimeHelper.ConvertToPlatformFormat(format);
                    var isDateFormat = IsDateFormat(platformFormat);
                    var isTimeFormat = IsTimeFormat(platformFormat);

                    if (isDateFormat)
                    {
                        DateTime? dateTime = GetAsDateTime(cell, value);
                        return dateTime.HasValue ? dateTime.GetValueOrDefault() : value;
                    }
                    else if (isTimeFormat)
                    {
                        TimeSpan? time = GetAsTime(cell, value);
                        return time.HasValue ? time.GetValueOrDefault() : value;
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Unlike GetCellObjectValue, a date format that fails to convert falls through to the time
        /// check before the raw value is returned.
        /// </summary>
        private static object GetCellValue(WorksheetRow row, int c)
        {
            if (row == null)
                return null;

            lock (row)
            {
                object value = row.GetCellValue(c);
                if (value is ErrorValue)
                    return null;

                WorksheetCell cell = row.Cells[c];
                string format = cell != null && cell.HasCellFormat ? cell.CellFormat.FormatString : null;

                if (!string.IsNullOrWhiteSpace(format) && !(format == "General"))
                {
                    string platformFormat = ExcelDateTimeHelper.ConvertToPlatformFormat(format);
                    var isDateFormat = IsDateFormat(platformFormat);
                    var isTimeFormat = IsTimeFormat(platformFormat);

                    if (isDateFormat)
                    {
                        DateTime? dateTime = GetAsDateTime(cell, value);
                        if (dateTime.HasValue)
                        {
                            DateTime dt = dateTime.Value;
                            // A format with both date and time letters yields a date-time string;
                            // formats missing from DateTimeFormatter's lists fall back to its
                            // defaults.
                            return isTimeFormat ? DateTimeFormatter.ToDateTimeString(dt, platformFormat) : DateTimeFormatter.ToDateString(dt, platformFormat);
                        }
                    }
                    if (isTimeFormat)
                    {
                        TimeSpan? time = GetAsTime(cell, value);
                        if (time.HasValue)
                        {
                            return DateTimeFormatter.ToTimeString(time.Value, platformFormat);
                        }
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// A number is treated as an Excel serial date and converted using the cell's workbook. Any
        /// other non-null value is parsed as text with the cell's own Excel format string, and a
        /// failed parse returns null.
        /// </summary>
        private static DateTime? GetAsDateTime(WorksheetCell cell, object value)
        {
            if (value == null)
                return null;

            if (value is DateTime || value is DateTimeOffset)
                return (DateTime)value;

            if (value is double && cell.Worksheet?.Workbook != null)
                return ExcelCalcValue.ExcelDateToDateTime(cell.Worksheet.Workbook, (double)value);

            var format = cell.HasCellFormat ? cell.CellFormat.FormatString : null;
            if (string.IsNullOrWhiteSpace(format))
                return null;

            DateTime dt;
            if (ExcelDateTimeHelper.TryParseDate(value.ToString(), format, out dt))
                return dt;

            return null;
        }

        /// <summary>
        /// A number is read as the time-of-day part of an Excel serial value. A string is parsed
        /// with the cell's format converted to a TimeSpan pattern.
        /// </summary>
        private static TimeSpan? GetAsTime(WorksheetCell cell, object value)
        {
            if (value == null)
                return null;

            if (value is TimeSpan)
                return (TimeSpan)value;

            if (value is double)
                return ExcelCalcValue.ExcelDateToTimeOfDay((double)value, false);

            var format = cell.HasCellFormat ? cell.CellFormat.FormatString : null;
            if (string.IsNullOrWhiteSpace(format))
                return null;

            TimeSpan ts;
            if (ExcelDateTimeHelper.TryParseTime(value.ToString(), format, out ts))
                return ts;

            return null;
        }

        #endregion
    }

    /// <summary>
    /// Uses the preferred format only when it exactly matches an entry in DateTimeFormats or
    /// TimeFormats; any other format gets the default. ToString is called without a culture, so
    /// month names and AM/PM markers follow the current culture.
    /// </summary>
    public static class DateTimeFormatter
    {
        public const string DefaultDateTimeFormat = "dd-MMM-yyyy HH:mm:ss";
        public const string DefaultDateFormat = "dd-MMM-yyyy";
        public const string DefaultTimeFormat = "HH:mm";

        public static string[] DateTimeFormats = {
            "MM/dd/yyyy",
            "M/d/yyyy",
            "MM/dd/yy",
            "M/d/yy",
            "dd/MM/yyyy",
            "d/M/yyyy",
            "yyyyMMdd",
            "yyyy-MM-dd",
            "yyyy-M-d",
            "dd-MMM-yyyy hh:mm:ss tt",
            "d-MMM-yyyy h:m:s tt",
            "MM/dd/yy HH:mm",
            "M/d/yy H:m",
            "MM/dd/yyyy HH:mm",
            "M/d/yyyy H:m",
            "dd/MM/yyyy HH:mm",
            "d/M/yyyy H:m",
            "yyyy-MM-dd HH:mm:ss z",
            "yyyy-M-d H:m:s z",
            "yyyy-MM-dd HH:mm:ss",
            "yyyy-M-d H:m:s",
            "MM/dd/yyyy hh:mm:ss tt",
            "M/d/yyyy h:m:s tt",
            "yyyy-MM-dd HH:mm:ss.fff",
            "yyyy-M-d H:m:s.fff",
            "yyyy-MM-dd HH:mm:ss.fff zzz",
            "yyyy-M-d H:m:s.fff zzz"
        };
        public static string[] TimeFormats = new string[]
        {
            "HH:mm",
            "H:m",
            "hh:mm tt",
            "h:mm tt",
            "h:m tt",
            "hh:mm:ss.fff",
            "h:m:s.fff"
        };



        /// <summary>
        /// Example: 'M/d/yyyy' is listed and used as given. Excel 'd-mmm-yy' converts to
        /// 'd-MMM-yy', which is not listed, so 'dd-MMM-yyyy' is used.
        /// </summary>
        public static string ToDateString(DateTime dateTime, string preferredFormat = null)
        {
            if (preferredFormat != null)
            {
                var exists = DateTimeFormats.Any(f => f.Equals(preferredFormat));
                return dateTime.ToString(exists ? preferredFormat : DefaultDateFormat);
            }

            return dateTime.ToString(DefaultDateFormat);
        }

        public static string ToDateTimeString(DateTime dateTime, string preferredFormat = null)
        {
            if (preferredFormat != null)
            {
                var exists = DateTimeFormats.Any(f => f.Equals(preferredFormat));
                return dateTime.ToString(exists ? preferredFormat : DefaultDateTimeFormat);
            }

            return dateTime.ToString(DefaultDateTimeFormat);
        }

        public static string ToTimeString(TimeSpan time, string preferredFormat = null)
        {
            if (preferredFormat != null)
            {
                var exists = TimeFormats.Any(f => f.Equals(preferredFormat));
                // The TimeSpan becomes a DateTime on the first day of year 1 so that DateTime
                // format strings, including tt, can apply; TimeSpan formats have no AM/PM
                // specifier.
                DateTime dateTime = new DateTime(time.Ticks);

                return dateTime.ToString(exists ? preferredFormat : DefaultTimeFormat);
            }
            else
            {
                DateTime dateTime = new DateTime(time.Ticks);
                return dateTime.ToString(DefaultTimeFormat);
            }
        }
    }
    /// <summary>
    /// .NET format specifiers; ConvertToPlatformFormat uses AMPM to replace Excel's AM/PM token.
    /// </summary>
    public static class PlatformDateTime
    {
        public static string AMPM
        {
            get
            {
                return "tt";
            }
        }
        public static string AP
        {
            get
            {
                return "t";
            }
        }
        public static string PartOfSecond
        {
            get
            {
                return "f";
            }
        }
        public static string DateTimeOffset
        {
            get
            {
                return "z";
            }
        }
    }
}
