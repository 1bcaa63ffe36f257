/*
 * Writes a dashboard's exported widget tables as CSV. When there is at most one widget it writes
 * one plain CSV file; otherwise it writes a ZIP archive with one CSV entry per widget. Each table
 * goes through WriteTableHeaders and then WriteTableRows, in that order so the header line comes
 * first. Both methods escape every cell with EscapeCsv, using the delimiter from a CsvSettings
 * instance. Cell text comes either from the table's formatted values or from raw values passed
 * through FormatRawValue for culture-independent output. ZIP entry names are built by
 * MakeSafeFileName and then EnsureUniqueFileName, against one name set shared across the whole
 * archive.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.PowerPoint;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Win32;

namespace Infragistics {
    public class CsvExporter {
        /// <summary>
        /// - If 0 or 1 widget(s), single CSV (no ZIP)
        /// - If > 1 widgets, ZIP with one CSV per widget
        /// </summary>
        public static void ExportDashboard(RPExportDashboardObject dashboardData, string fileName) {
            var widgets = dashboardData?.Data;
            // A null dashboard or a null Data list counts as zero widgets, which still takes the
            // single-file branch and leaves an empty file at fileName.
            int count = widgets?.Count ?? 0;

            // Inverse of ExportExcelRaw: raw export must use formatted values for CSV
            var useRawValues = dashboardData != null && !dashboardData.UseFormattedValuesForCsv;

            if(count <= 1) {
                // FileMode.Create overwrites any existing file, and the UTF8Encoding is built
                // without a byte order mark, so the file starts directly with the header text.
                using(var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                using(var writer = new StreamWriter(fs, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false)))
                    WriteSingleFile(widgets, writer, useRawValues);
                return;
            }

            var settings = new CsvSettings();
            // The comparison ignores case, so titles that differ only in case, such as "Sales" and
            // "sales", still get distinct entry names.
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            using(var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            using(var zip = new ZipArchive(fs, ZipArchiveMode.Create, leaveOpen: false)) {
                for(int i = 0; i < count; i++) {
                    var exportObj = (RPExportDataObject)widgets[i];

                    // Entry name: Title.csv, fallback Visualization_{i+1}.csv, ensure unique
                    string baseName = MakeSafeFileName(exportObj?.Title);
                    if(string.IsNullOrWhiteSpace(baseName))
                        baseName = NativeDataLayerLocalizeUtil.Localize("Visualization") + $"_{i + 1}";
                    // For two widgets both titled "Sales", the first entry is named "Sales.csv"
                    // and the second "Sales (2).csv".
                    string entryName = EnsureUniqueFileName(used, baseName, ".csv");

                    var entry = zip.CreateEntry(entryName, CompressionLevel.Optimal);
                    // Each entry's writer is disposed before the next CreateEntry, because a
                    // ZipArchive in Create mode allows only one entry stream to be open for
                    // writing at a time.
                    using(var writer = new StreamWriter(entry.Open(), new UTF8Encoding(encoderShouldEmitUTF8Identifier: false))) {
                        WriteTableHeaders(exportObj, writer, settings);
                        WriteTableRows(exportObj, writer, settings, useRawValues);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first widget is written; with no widgets the method returns and the caller's
        /// stream stays empty.
        /// </summary>
        private static void WriteSingleFile(CPList widgetsData, StreamWriter writer, bool useRawValues) {
            if(widgetsData == null || widgetsData.Count == 0)
                return;

            var settings = new CsvSettings();
            var exportObject = (RPExportDataObject)widgetsData[0];

            WriteTableHeaders(exportObject, writer, settings);
            WriteTableRows(exportObject, writer, settings, useRawValues);
        }

        /// <summary>
        /// Writes one line per table row with exactly ColumnCount cells joined by the delimiter,
        /// with no trailing delimiter; a null table writes nothing.
        /// </summary>
        private static void WriteTableRows(RPExportDataObject exportObject, StreamWriter writer, CsvSettings settings, bool useRawValues) {
            var table = exportObject.Data;
            if(table == null) {
                // no rows / no data
                return;
            }

            var rowCount = table.RowCount;
            var colCount = table.ColumnCount;

            for(var r = 0; r < rowCount; r++) {
                var dataRow = new List<string>(colCount);
                for(var c = 0; c < colCount; c++) {
                    string formattedVal;
                    if(useRawValues) {
                        // "Properly handle empty or null values"
                        object val = table.GetValue(r, c);
                        var columnType = table.Columns[c].Type;
                        // A null value becomes an empty cell; other values are formatted according
                        // to the column type, so Time columns get a time-only string.
                        formattedVal = val != null ? FormatRawValue(val, settings, columnType) : string.Empty;
                    } else {
                        string rawDisplayedText = table.GetFormattedValue(r, c);
                        // Falls back from the formatted text to the raw value's ToString and then
                        // to an empty cell, so a missing formatted value still shows the raw
                        // value.
                        formattedVal = rawDisplayedText ?? table.GetValue(r, c)?.ToString() ?? string.Empty;
                    }
                    dataRow.Add(EscapeCsv(formattedVal, settings.Delimiter));
                }
                writer.WriteLine(string.Join(settings.Delimiter, dataRow));
            }
        }

        /// <summary>
        /// Converts raw object values into standard CSV types (e.g. strict ISO InvariantCulture formats without cultural locale variation)
        /// </summary>
        private static string FormatRawValue(object val, CsvSettings settings, Infragistics.ReportPlus.DashboardModel.DashboardDataType columnType) {
            // In a Time column only the time part is kept, so 14:05:09 becomes "14:05:09Z"; other
            // DateTime values use the DateFormat pattern.
            if (val is DateTime dt) {
                if (columnType == Infragistics.ReportPlus.DashboardModel.DashboardDataType.Time) {
                    return dt.ToString("HH':'mm':'ss'Z'", CultureInfo.InvariantCulture);
                }
                return dt.ToString(settings.DateFormat, CultureInfo.InvariantCulture);
            }
            
            if (NativeDataLayerUtility.IsNumber(val)) {
                // With the invariant culture, 1234.5 is written as "1234.5", with no grouping and
                // a dot as decimal separator, whatever the machine's locale.
                return Convert.ToString(val, settings.NumberCulture);
            }
            
            // Any other type is written with its own ToString.
            return val.ToString(); 
        }

        private static void WriteTableHeaders(RPExportDataObject exportObject, StreamWriter writer, CsvSettings settings) {
            IDataTable dataTable = exportObject.Data;
            if(dataTable == null) return;
            var cols = dataTable.Columns;              // List<TableColumn>
            var colCount = dataTable.ColumnCount;

            var escapedHeaders = new List<string>(colCount);

            // Names are taken from Columns only when its count matches ColumnCount; otherwise
            // every header falls back to the positional names Col0, Col1 and so on.
            if(cols != null && cols.Count == colCount) {
                for(var i = 0; i < colCount; i++) {
                    var col = cols[i];
                    // TableColumn: Name / Label
                    string rawHeaderText = col != null
                        ? (!string.IsNullOrEmpty(col.Label) ? col.Label : col.Name)
                        : $"Col{i}";

                    // Covers a column whose Label is empty and whose Name is null.
                    var headerText = rawHeaderText ?? $"Col{i}";
                    escapedHeaders.Add(EscapeCsv(headerText, settings.Delimiter));
                }
            } else {
                // Fallback si Columns no está disponible o mismatch
                for(var i = 0; i < colCount; i++) {
                    escapedHeaders.Add(EscapeCsv($"Col{i}", settings.Delimiter));
                }
            }

            writer.WriteLine(string.Join(settings.Delimiter, escapedHeaders));
        }

        private static string EscapeCsv(string input, string delimiter) {
            // Null and empty input both give an empty, unquoted cell.
            if(string.IsNullOrEmpty(input))
                return string.Empty;

            // A cell is quoted when it contains a quote, the delimiter or a line break, and inner
            // quotes are doubled, so He said "hi", ok becomes "He said ""hi"", ok".
            var needsQuotes =
                input.IndexOf('"') >= 0 ||
                input.IndexOf(delimiter) >= 0 ||
                input.IndexOf('\n') >= 0 ||
                input.IndexOf('\r') >= 0;

            return needsQuotes ? "\"" + input.Replace("\"", "\"\"") + "\"" : input;
        }

        /// <summary>
        /// Returns a unique file name within the ZIP:
        /// "Sales.csv", "Sales (2).csv", "Sales (3).csv", ...
        /// </summary>
        private static string EnsureUniqueFileName(HashSet<string> used, string baseName, string extension) {
            string candidate = baseName + extension;
            if(used.Add(candidate))
                return candidate;

            int i = 2;
            // The loop ends because each failed Add leaves the set unchanged and i keeps growing
            // until an unused suffix is found.
            while(true) {
                candidate = $"{baseName} ({i}){extension}";
                if(used.Add(candidate))
                    return candidate;
                i++;
            }
        }

        /// <summary>
        /// Filesystem-friendly file name: removes invalid chars and trims.
        /// </summary>
        private static string MakeSafeFileName(string name) {
            if(string.IsNullOrWhiteSpace(name))
                return string.Empty;

            // Each invalid character is replaced by an underscore rather than dropped, so "Q1/Q2"
            // becomes "Q1_Q2".
            var invalid = Path.GetInvalidFileNameChars();
            var sb = new StringBuilder(name.Length);

            foreach(var ch in name)
                sb.Append(Array.IndexOf(invalid, ch) >= 0 ? '_' : ch);

            var result = sb.ToString().Trim();

            // avoid overly long names
            if(result.Length > 120)
                result = result.Substring(0, 120);

            return string.IsNullOrWhiteSpace(result) ? string.Empty : result;
        }

        /// <summary>
        /// Holds the fixed formatting for one export: a comma delimiter, the DateFormat pattern for
        /// raw DateTime values and invariant-culture numbers. Each export call creates one instance
        /// and passes it to every writer method.
        /// </summary>
        private class CsvSettings {
            public string Delimiter { get; set; } = ",";
            public string DateFormat { get; set; } = "yyyy-MM-ddTHH:mm:ssZ";
            public CultureInfo NumberCulture { get; set; }

            public CsvSettings() {
                this.NumberCulture = CultureInfo.InvariantCulture;
            }
        }
    }
}
