/*
 * Builds an Excel 2007 workbook from a dashboard export object and saves it to a path.
 * ExportDashboard can add a filters summary sheet, then adds one sheet per data object: a title
 * block, the table headers (including hierarchy and multi-line headers) and the data. Charts or
 * sparklines can go beside that table or on a separate sheet. The steps pass state through the
 * workbook itself: WriteTableHeaders sets each data sheet's frozen-row count, and ExportChart,
 * SetupSeries and ExportSparklineChart later read it back to find where the header and data rows
 * start. So a data table must be written before its chart.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Sparklines;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Infragistics
{
    /// <summary>
    /// Every member is static and the class keeps no instance state, so all layout information
    /// between steps is carried by method arguments or stored on the worksheets.
    /// </summary>
    public class ExcelExporter
    {
        /// <summary>
        /// GetValidSheetName treats this name as already taken, ignoring case, so a data object
        /// titled "history" gets a numbered suffix such as "history (1)".
        /// </summary>
        private const string RESERVED_NAME = "History";
        /// <summary>
        /// Cap on sheet name length. It is used both when trimming a cleaned title and when
        /// deciding how much of a name to cut so that a " (n)" suffix still fits.
        /// </summary>
        private static int SHEET_MAX_NAME_LENGTH = 31;
        /// <summary>
        /// Used only to turn the 30-point sparkline row height into the row Height units the
        /// library takes: 30 * 20 = 600.
        /// </summary>
        private static int TWIPS_PER_POINT = 20;

        /// <summary>
        /// Entry point. It creates the workbook, adds the optional filters sheet, then adds the
        /// data sheets and any visualizations, and saves the workbook to outputPath. Formulas and
        /// references are built while the workbook is in A1 mode and are switched to R1C1 only just
        /// before saving.
        /// </summary>
        public static void ExportDashboard(RPExportDashboardObject dashboardData, string outputPath)
        {
            Workbook book = new Workbook();
            book.SetCurrentFormat(WorkbookFormat.Excel2007);

            // When exporting, if the referencing mode is R1C1 the IGExcel library will export it incorrectly.
            book.CellReferenceMode = Infragistics.Documents.Excel.CellReferenceMode.A1;

            // The filters sheet is added before any data sheet, so it comes first in the workbook.
            // Its name is then already in Worksheets when data sheet names are made unique.
            if (dashboardData.IncludeFiltersSummaryPage)
            {
                AddFilters(book, dashboardData.Title, dashboardData.Description, dashboardData.EvaluatedFilters, dashboardData.UserLanguage);
            }

            AddDataTables(book, dashboardData.Title, dashboardData.Description, dashboardData.Data, dashboardData.IncludeVisualizationExcel, dashboardData.UserLanguage);

            // Be sure to switch to R1C1 referencing if that is the chosen mode before the exporting process
            book.CellReferenceMode = Infragistics.Documents.Excel.CellReferenceMode.R1C1;

            // Save writes the workbook in the format set by SetCurrentFormat, which is Excel 2007
            // here.
            book.Save(outputPath);
        }

        /// <summary>
        /// Adds one sheet per item in data, in list order. Each item is cast to RPExportDataObject,
        /// so any other item type throws InvalidCastException. includeVisualization picks whether a
        /// chart goes on the table's own sheet, on a new sheet after it, or nowhere.
        /// </summary>
        private static void AddDataTables(Workbook workbook, string dashboardName, string description, CPList data, int includeVisualization, string language)
        {
            for (int i = 0; i < data.Count; i++)
            {
                RPExportDataObject obj = (RPExportDataObject)data[i];
                string name = obj.Title;
                // The loop index is passed so that a blank or fully stripped title falls back to
                // the sheet name "1", "2" and so on, by position.
                string sheetName = GetValidSheetName(name, workbook.Worksheets, i);

                Worksheet sheet = workbook.Worksheets.Add(sheetName);
                // firstRow is the header row, either 2 or 3 depending on whether a description is
                // present. The table and any chart are laid out from it.
                int firstRow = AddDashboardTitleAndDescription(sheet, dashboardName, description);
                ExportDataTable(sheet, obj, firstRow, language);

                // When the chart shares the table's sheet, ExportChart's false result is ignored,
                // because there is no extra sheet to remove.
                if (includeVisualization == RPExportDashboardObject.INCLUDEVISUALIZATION_INCLUDE)
                {
                    ExportChart(dashboardName, description, sheet, sheet, obj);
                }
                else if (includeVisualization == RPExportDashboardObject.INCLUDEVISUALIZATION_DIFFSHEET)
                {
                    // The chart sheet name is the title plus a localized suffix, run through the
                    // same cleaning, so a long title is cut to 31 characters and the suffix may be
                    // lost or partly lost.
                    string sheetNameForChart = GetValidSheetName(name + " " + NativeDataLayerLocalizeUtil.LocalizeToLanguage("Visualization", language), workbook.Worksheets, i);
                    Worksheet sheetForChart = workbook.Worksheets.Add(sheetNameForChart);
                    // ExportChart returns false when the visualization can't be mapped to an Excel
                    // chart type. The empty chart sheet is then deleted, so only sheets with
                    // content remain.
                    if (!ExportChart(dashboardName, description, sheetForChart, sheet, obj))
                    {
                        workbook.Worksheets.Remove(sheetForChart);
                    }
                }
            }
        }

        private static void AddFilters(Workbook workbook, string title, string description, CPList filters, string language)
        {
            // With no filters, no sheet is added at all, rather than an empty one.
            if (filters.Count == 0)
            {
                return;
            }

            // This sheet name is used as localized and does not go through GetValidSheetName.
            Worksheet sheet = workbook.Worksheets.Add(NativeDataLayerLocalizeUtil.LocalizeToLanguage("DashboardFilters", language));
            int firstRow = AddDashboardTitleAndDescription(sheet, title, description);
            ListDashboardFilters(sheet, filters, firstRow, language);
        }

        /// <summary>
        /// Writes the bold title in A1 and, if it is non-empty, the description in A2. It returns
        /// the next row after one blank spacer row: 2 without a description, 3 with one. Callers
        /// use the result as the 0-based header row. ExportChart relies on it giving the same value
        /// for the same title and description on both sheets.
        /// </summary>
        private static int AddDashboardTitleAndDescription(Worksheet sheet, string title, string description)
        {
            int rowNum = 2;
            sheet.Rows[0].SetCellValue(0, title);
            sheet.Rows[0].Cells[0].CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
            if (!string.IsNullOrEmpty(description))
            {
                sheet.Rows[1].SetCellValue(0, description);
                rowNum++;
            }
            return rowNum;
        }

        /// <summary>
        /// Lays out the filter summary as a single column A. It writes a heading at rowNum and
        /// leaves a blank row, then for each filter group writes the group key, one row for each
        /// description, and a blank row after the group.
        /// </summary>
        private static void ListDashboardFilters(Worksheet sheet, CPList filters, int rowNum, string language)
        {
            if (filters == null || filters?.Count == 0) { return; }
            
            // The descriptions come back grouped as key/list pairs. Example: a group "Region" with
            // two values, starting at rowNum 2, fills row 2 with the heading, row 4 with "Region",
            // rows 5 and 6 with the values, and leaves row 7 blank.
            CPList filterDescriptions = Infragistics.ReportPlus.DataLayer.Api.DataLayerUtility.GetFilterDescriptions(filters, language);

            int colIdx = 0;
            int sheetRowIdx = rowNum;

            sheet.Rows[sheetRowIdx].SetCellValue(colIdx, NativeDataLayerLocalizeUtil.LocalizeToLanguage("DashboardFilters", language));
            sheetRowIdx += 2;

            foreach (KeyValuePair<string, CPList> kv in filterDescriptions)
            {
                sheet.Rows[sheetRowIdx++].SetCellValue(colIdx, kv.Key);
                foreach (var filterDesc in kv.Value)
                {
                    sheet.Rows[sheetRowIdx++].SetCellValue(colIdx, filterDesc);
                }
                sheetRowIdx++;
            }
        }

        /// <summary>
        /// Makes a title into a sheet name that is not yet used in worksheets and is not the
        /// reserved name, keeping it within 31 characters.
        /// </summary>
        private static string GetValidSheetName(string name, WorksheetCollection worksheets, int index)
        {
            string validSheetName = string.Empty;
            if (!NativeStringUtility.IsNullOrWhiteSpace(name))
            {
                // Removes the characters : \ / ? * [ and ], so "Sales: Q1/Q2" becomes "Sales
                // Q1Q2".
                validSheetName = NativeStringUtility.RegexReplace(name, @"[:\\/?\*\[\]]", string.Empty);
                // Leading and trailing apostrophes are trimmed. They are trimmed again after
                // truncation, because the cut can expose a new trailing apostrophe.
                validSheetName = validSheetName.Trim('\'');

                if (validSheetName.Length > SHEET_MAX_NAME_LENGTH)
                {
                    validSheetName = validSheetName.Substring(0, SHEET_MAX_NAME_LENGTH);
                    validSheetName = validSheetName.TrimEnd('\'');
                }
            }
            // If nothing usable is left, the 1-based position is used instead. Example: index 0
            // gives "1".
            name = NativeStringUtility.IsNullOrWhiteSpace(validSheetName) ? (index + 1).ToString() : validSheetName;

            int count = 1;
            // Suffixes add up rather than replace each other. If "Sales" and "Sales (1)" both
            // exist, the loop first produces "Sales (1)", then "Sales (1) (2)".
            while (worksheets.Exists(name) || name.Equals(RESERVED_NAME, StringComparison.OrdinalIgnoreCase))
            {
                string appendix = " (" + count + ")";
                // When the suffix would push the name past 31 characters, the name is cut to make
                // room. Example: a 30-character name with " (1)" is cut to 27 characters, then the
                // 4-character suffix is added.
                if (name.Length + appendix.Length > SHEET_MAX_NAME_LENGTH)
                {
                    name = name.Substring(0, SHEET_MAX_NAME_LENGTH - appendix.Length) + appendix;
                }
                else
                {
                    name += appendix;
                }
                count++;
            }

            return name;
        }

        /// <summary>
        /// The headers go first, because WriteTableHeaders returns where the data should start. X
        /// is the first data column (after the hierarchy columns) and Y is the first row after all
        /// header rows.
        /// </summary>
        private static void ExportDataTable(Worksheet sheet, RPExportDataObject exportObject, int firstRow, string language)
        {
            IDataTable dataTable = exportObject.Data;

            Point firstWrittenRC = WriteTableHeaders(sheet, firstRow, dataTable, language);

            WriteTableData(sheet, dataTable, firstWrittenRC.Y, firstWrittenRC.X);
        }

        /// <summary>
        /// Returns the deepest Indentation found in the first column when that column holds
        /// HierarchyCell values, otherwise 0. The result is the number of extra sheet columns the
        /// hierarchy needs. Example: indentations 0, 1, 2, 1 give 2, so levels 0 to 2 take sheet
        /// columns 0 to 2.
        /// </summary>
        private static int HierarchiesCount(IDataTable dataTable)
        {
            int maxValue = 0;

            if (dataTable.DataColumnCount > 0 &&
                !NativeNullableUtility.IsNull(dataTable.GetDataColumn(0).cells) &&
                dataTable.GetDataColumn(0).cells.Length > 0 &&
                dataTable.GetDataColumn(0).cells[0] is HierarchyCell)
            {
                // The scan starts at row index 1, and every cell it reads is cast to
                // HierarchyCell. This relies on the first column being all hierarchy cells once
                // its first cell is one.
                for (var i = 1; i < dataTable.RowCount; ++i)
                {
                    int value = ((HierarchyCell)dataTable.GetDataColumn(0).cells[i]).Indentation;
                    if (value > maxValue)
                    {
                        maxValue = value;
                    }
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Writes all header cells: the column labels, the per-row hierarchy labels and the "Total"
        /// markers. It sets the column formats, outline levels, merged header regions and frozen
        /// panes, and returns the sheet cell where plain data starts. The frozen-row count set here
        /// is read later by the chart code.
        /// </summary>
        private static Point WriteTableHeaders(Worksheet sheet, int firstRow, IDataTable dataTable, string language)
        {
            // Extra header rows come from the most line breaks of any column's label.
            // For example, "2024\nQ1\nSales" adds 2 rows beneath the first header row.
            int additionalRowToHeaderCount = dataTable.Columns.Max(column => (column.Label ?? "").Count(c => c == '\n'));

            // currentColumnIdx is the sheet column and can run ahead of colIdx. A label split by
            // the ad hoc hierarchy delimiter takes several sheet columns, and the first column
            // takes one column per hierarchy level.
            int currentColumnIdx = 0;

            int hierarchiesCount = HierarchiesCount(dataTable);

            for (int colIdx = 0; colIdx < dataTable.Columns.Count; colIdx++)
            {
                int dataTableColSpan = 1;
                TableColumn column = dataTable.Columns[colIdx];
                // The column-wide format string is set before any value is written. Cells written
                // later inherit it unless they set their own format.
                string formatting = GetFormatString(column.Formatting, column.Type);
                sheet.Columns[currentColumnIdx].CellFormat.FormatString = formatting;

                string[] headers = (column.Label ?? "").Split("\n");
                // A multi-line label is stacked down one column, one line per header row. Example:
                // "2024\nQ1" puts "2024" on firstRow and "Q1" on firstRow + 1.
                if (headers.Count() > 1)
                {
                    for (int i = 0; i < headers.Count(); i++)
                    {
                        SetHeaderText(sheet, firstRow + i, currentColumnIdx, headers[i], null);
                    }
                }
                else
                {
                    // A single-line label may instead hold ad hoc hierarchy parts joined by the
                    // delimiter. Each part goes in its own adjacent column on the last header row.
                    headers = (column.Label ?? "").Split(EngineConstants.AdHocHierarchyLabelDelimiter, StringSplitOptions.None /*is ordinal*/);
                    dataTableColSpan = headers.Count();
                    if (dataTableColSpan > 1)
                    {
                        for (int i = 0; i < headers.Count(); i++)
                        {
                            SetHeaderText(sheet, firstRow + additionalRowToHeaderCount, currentColumnIdx + i, headers[i], null);
                            sheet.Columns[currentColumnIdx + 1].CellFormat.FormatString = formatting;
                        }
                    }
                    else
                    {
                        // A plain label goes on the first header row. Any lower header rows in
                        // that column stay empty, and FixTopLeftHeader or the merges below handle
                        // the layout.
                        SetHeaderText(sheet, firstRow, currentColumnIdx, column.Label ?? "", null);
                    }
                }
                // The first table column expands into hierarchiesCount + 1 sheet columns. The
                // extra ones get blank bordered header cells so the whole header band looks the
                // same.
                if (colIdx == 0 && hierarchiesCount > 0)
                {
                    for (int i = dataTableColSpan; i <= hierarchiesCount; ++i)
                    {
                        SetHeaderText(sheet, firstRow + additionalRowToHeaderCount, i, "", null); //write the header anyway, so it'll not confuse the reader that only later the hierarchy mambers have names.
                    }
                    // Forces the hierarchy column span to hierarchiesCount + 1 no matter how many
                    // delimiter parts were written, so later columns start right after the last
                    // hierarchy level.
                    dataTableColSpan = hierarchiesCount + 1;
                }
                currentColumnIdx += dataTableColSpan;
            }

            // These hold the most recent value and date format seen at each indentation level (0
            // to hierarchiesCount). A child row uses them to repeat its ancestors' labels in the
            // columns to its left.
            object[] prevHierarchyValues = new object[hierarchiesCount + 1];
            string[] prevHierarchyValueFormats = new string[hierarchiesCount + 1];

            if (hierarchiesCount > 0)
            {
                for (int rowIntr = 0; rowIntr < dataTable.RowCount; rowIntr++)
                {
                    // The sheet row for table row rowIntr sits below all header rows. Example:
                    // firstRow 2 with one extra header line puts table row 0 on sheet row 4.
                    int sheetRowIdx = firstRow + rowIntr + additionalRowToHeaderCount + 1;

                    TableCell c = dataTable.GetCell(rowIntr, 0) == null ? null : dataTable.GetCell(rowIntr, 0);
                    object data = c?.Value;

                    int hierarchyLevelIndex = 0;
                    bool hasChildren = false;
                    // The indentation picks which sheet column gets this row's label: level 0 in
                    // column 0, level 1 in column 1, and so on.
                    hierarchyLevelIndex = ((HierarchyCell)dataTable.GetDataColumn(0).cells[rowIntr]).Indentation;
                    // Only top-level values get a date format. When there is no format and the
                    // value is a DateTime, the cell's formatted text is written instead, so the
                    // date shows as the dashboard rendered it.
                    string cellDateFormat = hierarchyLevelIndex > 0 ? null : GetCellDateFormat(0, c, dataTable);
                    if (cellDateFormat == null && data is DateTime)
                    {
                        data = c.FormattedValue;
                    }
                    // This row's value is stored at its own level, so deeper rows that follow can
                    // copy it into their left-hand columns.
                    prevHierarchyValues[hierarchyLevelIndex] = data;
                    prevHierarchyValueFormats[hierarchyLevelIndex] = cellDateFormat;

                    // A row has children when the next row is indented deeper. The last row is
                    // never treated as having children.
                    if (rowIntr < dataTable.RowCount - 1)
                    {
                        int nextHierarchyLevelIndex = ((HierarchyCell)dataTable.GetDataColumn(0).cells[rowIntr + 1]).Indentation;
                        hasChildren = nextHierarchyLevelIndex > hierarchyLevelIndex;
                    }

                    // Repeats each ancestor label on this row. MergeCellsVertical later merges
                    // these runs of equal values.
                    for (int i = 0; i < hierarchyLevelIndex; ++i)
                    {
                        SetHeaderText(sheet, sheetRowIdx, i, prevHierarchyValues[i], prevHierarchyValueFormats[i]);
                    }

                    SetHeaderText(sheet, sheetRowIdx, hierarchyLevelIndex, data, cellDateFormat);

                    // A parent row gets a localized "Total" in the column to the right of its own
                    // label. Example: row "USA" at level 0 followed by "NY" at level 1 gets "USA"
                    // in column 0 and "Total" in column 1.
                    if (hasChildren)
                    {
                        SetHeaderText(sheet, sheetRowIdx, hierarchyLevelIndex + 1, NativeDataLayerLocalizeUtil.LocalizeToLanguage("Total", language), null);
                    }

                    // Fills the remaining hierarchy columns with blank bordered cells so every
                    // hierarchy row is fully styled up to column hierarchiesCount.
                    for (int i = hierarchyLevelIndex + (hasChildren ? 1 : 0); i < hierarchiesCount; ++i)
                    {
                        SetHeaderText(sheet, sheetRowIdx, i + 1, "", null); //write the header anyway, so it'll not confuse the reader that only later the hierarchy mambers have names.
                    }

                    // The outline level matches the indentation, so Excel can group and collapse
                    // child rows under their parent.
                    sheet.Rows[sheetRowIdx].OutlineLevel = hierarchyLevelIndex;
                }

                // The label column and every hierarchy column stay frozen while scrolling
                // sideways.
                sheet.DisplayOptions.FrozenPaneSettings.FrozenColumns = 1 + hierarchiesCount;
            }

            if (additionalRowToHeaderCount > 0)
            {
                // Merges equal adjacent labels along each header row, right of the hierarchy
                // columns. Example: "2024", "2024", "2025" on one row become a centred "2024"
                // merge followed by "2025".
                MergeCellsHorizontal(sheet, 1 + hierarchiesCount, dataTable.ColumnCount - 1, firstRow, 1 + additionalRowToHeaderCount);
            }

            // Merges runs of repeated ancestor labels down each hierarchy column. When
            // hierarchiesCount is 0, the column loop does nothing.
            MergeCellsVertical(sheet, firstRow + 1, hierarchiesCount, dataTable.RowCount);

            // Done after the other merges, so the top-left block over the hierarchy columns
            // becomes one bordered, vertically centred region covering all header rows.
            if (additionalRowToHeaderCount > 0)
            {
                FixTopLeftHeader(sheet, firstRow, additionalRowToHeaderCount, hierarchiesCount);
            }

            // FrozenRows ends up as the number of rows down to and including the last header row.
            // ExportChart, SetupSeries and ExportSparklineChart read it back to find the header
            // and data rows.
            sheet.DisplayOptions.FrozenPaneSettings.FrozenRows = firstRow + 1 + additionalRowToHeaderCount;
            sheet.DisplayOptions.PanesAreFrozen = true;

            // Point.X is the first data column (0, or hierarchiesCount + 1) and Y is the first
            // data row. ExportDataTable passes them on in row, column order.
            return new Point(hierarchiesCount > 0 ? (1 + hierarchiesCount) : 0, firstRow + 1 + additionalRowToHeaderCount);
        }

        /// <summary>
        /// Merges rows firstRow to firstRow + nestedColumnFieldsCount across columns 0 to
        /// hierarchiesCount into one header block with thin borders on all four sides.
        /// </summary>
        private static void FixTopLeftHeader(Worksheet sheet, int firstRow, int nestedColumnFieldsCount, int hierarchiesCount)
        {
            WorksheetMergedCellsRegion topLeftCell = sheet.MergedCellsRegions.Add(firstRow, 0, firstRow + nestedColumnFieldsCount, hierarchiesCount);
            topLeftCell.CellFormat.VerticalAlignment = VerticalCellAlignment.Center;
            topLeftCell.CellFormat.TopBorderStyle = topLeftCell.CellFormat.BottomBorderStyle = topLeftCell.CellFormat.LeftBorderStyle = topLeftCell.CellFormat.RightBorderStyle = CellBorderLineStyle.Thin;
        }

        /// <summary>
        /// Writes one styled header cell. It applies a solid fill, thin borders and an optional
        /// number format, writes the raw value so numbers and dates keep their type, and widens the
        /// column to fit the value's text.
        /// </summary>
        private static void SetHeaderText(Worksheet sheet, int sheetRowIdx, int colIdx, object valueObject, string formatString)
        {
            WorksheetCell cell = sheet.Rows[sheetRowIdx].Cells[colIdx];
            // The text is used only to measure width. A null value is measured as empty, and
            // non-strings are measured by their ToString.
            string text = valueObject == null ? "" : (valueObject as string ?? valueObject.ToString());
            IWorksheetCellFormat cellFormat = cell.CellFormat;

            cell.CellFormat.Fill = CellFill.CreateSolidFill(Color.FromArgb(0, 245, 245, 245));
            cell.CellFormat.LeftBorderStyle = cell.CellFormat.RightBorderStyle = cell.CellFormat.BottomBorderStyle = cellFormat.TopBorderStyle = CellBorderLineStyle.Thin;

            if (formatString != null)
            {
                cell.CellFormat.FormatString = formatString;
            }

            sheet.Rows[sheetRowIdx].SetCellValue(colIdx, valueObject);
            // Column Width is read in 1/256-character units, so dividing by 256 gives whole
            // characters. The text length is the lower limit of this comparison value.
            int currentColumnWidth = Math.Max(text.Length, sheet.Columns[colIdx].Width / 256);

            // The width wanted is 1.2 times the character count, at least 8. Example: a
            // 20-character label wants 24 characters and widens the column only if it is now
            // narrower than that.
            double measuredTextLength = text.Length * 1.2; // this needs to be tweaked manually
            measuredTextLength = Math.Max(measuredTextLength, 8);
            if (measuredTextLength > currentColumnWidth)
            {
                sheet.Columns[colIdx].SetWidth(measuredTextLength, WorksheetColumnWidthUnit.Character);
            }
        }

        /// <summary>
        /// Writes the table values into the grid that starts at firstSheetRow, firstSheetCol. It
        /// skips table column 0 when the hierarchy headers already show it, and sets each sheet
        /// column's width from its longest value.
        /// </summary>
        private static void WriteTableData(Worksheet sheet, IDataTable dataTable, int firstSheetRow, int firstSheetCol)
        {
            // With a hierarchy, table column 0 has already been written by WriteTableHeaders, so
            // data reading starts at table column 1 while sheet columns still start at
            // firstSheetCol.
            int hierarchyOffsetCount = HierarchiesCount(dataTable) > 0 ? 1 : 0; //Hierarchy offset

            // The loop count is reduced by the offset, so with a hierarchy every table column from
            // 1 to the last one is visited once.
            for (int col = 0; col < dataTable.Columns.Count - hierarchyOffsetCount; col++)
            {
                // The starting width is the column's current width in characters, so it keeps any
                // widening already done by SetHeaderText.
                int width = sheet.Columns[firstSheetCol + col].Width / 256;
                for (int row = 0; row < dataTable.RowCount; row++)
                {
                    object data = dataTable.GetCell(row, col + hierarchyOffsetCount).Value;
                    // NaN values become empty cells instead of being written as numbers.
                    if (data is double && double.IsNaN((double)data))
                    {
                        data = null;
                    }
                    WorksheetCell cell = sheet.Rows[firstSheetRow + row].Cells[firstSheetCol + col];
                    // Date-formatted columns set a format per cell, because GetCellDateFormat may
                    // translate the pattern using that cell's own date. Nulls are written as empty
                    // strings there.
                    if (dataTable.Columns[col + hierarchyOffsetCount].Formatting is DateFormattingSpec)
                    {
                        cell.CellFormat.FormatString = GetCellDateFormat(col + hierarchyOffsetCount, data, dataTable);
                        cell.Value = (data == null) ? "" : data;
                    }
                    else
                    {
                        cell.Value = data;
                    }

                    // The width grows to the longest ToString length in the column. For dates that
                    // is the default string form, not the displayed format.
                    if (data != null)
                    {
                        width = Math.Max(data.ToString().Length, width);
                    }
                }
                // The width is set once per column, after all its rows are written.
                sheet.Columns[firstSheetCol + col].SetWidth(width, WorksheetColumnWidthUnit.Character);
            }
        }

        /// <summary>
        /// Picks the column-wide Excel format. An explicit number or date spec wins. Otherwise the
        /// data type decides: whole numbers, ISO-style dates, date-times or times. It returns null
        /// for other types, and for a date spec with no pattern.
        /// </summary>
        private static string GetFormatString(FormattingSpec format, DashboardDataType colType)
        {
            string retVal = null;
            if (format is NumberFormattingSpec)
            {
                retVal = GetNumberFormatString((NumberFormattingSpec)format);
            }
            else if (format is DateFormattingSpec)
            {
                string dateFormat = ((DateFormattingSpec)format).DateFormat;
                if (dateFormat != null)
                {
                    retVal = dateFormat;
                }
            }
            else
            {
                if (colType == DashboardDataType.Number)
                {
                    retVal = "0";
                }
                else if (colType == DashboardDataType.Date)
                {
                    retVal = "yyyy-mm-dd";
                }
                else if (colType == DashboardDataType.DateTime)
                {
                    retVal = "yyyy-mm-dd hh:mm";
                }
                else if (colType == DashboardDataType.Time)
                {
                    retVal = "hh:mm";
                }
            }
            return retVal;
        }

        /// <summary>
        /// For each of the first columnCount sheet columns, merges vertical runs of equal,
        /// non-empty text in the data rows and centres them vertically. This collapses repeated
        /// hierarchy ancestor labels.
        /// </summary>
        private static void MergeCellsVertical(Worksheet sheet, int firstDataRow, int columnCount, int rowCount)
        {
            string cellText;
            int currentStartRow = firstDataRow;
            int endRow;
            for (int col = 0; col < columnCount; col++)
            {
                // The loop runs through firstDataRow + rowCount and compares each row with the
                // next, so a run that reaches the last row is still closed and merged.
                for (int sheetRow = firstDataRow; sheetRow < firstDataRow + rowCount + 1; sheetRow++)
                {
                    cellText = sheet.Rows[sheetRow].GetCellText(col);
                    string nextRowText = sheet.Rows[sheetRow + 1].GetCellText(col);

                    // A run ends where the text changes or at the final row checked. Example:
                    // column text "A", "A", "A", "B" merges the first three rows.
                    if (cellText != nextRowText || (sheetRow == (firstDataRow + rowCount)))
                    {
                        endRow = sheetRow;

                        // Single-cell runs are never merged, and neither are runs of empty text,
                        // so blank hierarchy padding cells stay separate.
                        if (endRow > currentStartRow)
                        {
                            if (!string.IsNullOrEmpty(cellText))
                            {
                                WorksheetMergedCellsRegion region = sheet.MergedCellsRegions.Add(currentStartRow, col, endRow, col);
                                region.CellFormat.VerticalAlignment = VerticalCellAlignment.Center;
                            }
                        }

                        // The next run starts right after the row that ended this one.
                        currentStartRow = sheetRow + 1;
                    }
                }
            }
        }

        /// <summary>
        /// For each header row, merges horizontal runs of equal, non-empty text across colCount
        /// columns from firstCol, centring the label over the merged span.
        /// </summary>
        private static void MergeCellsHorizontal(Worksheet sheet, int firstCol, int colCount, int firstRow, int rowCount)
        {
            string cellText;
            for (int sheetRow = firstRow; sheetRow < firstRow + rowCount; sheetRow++)
            {
                int currentStartCol = firstCol;

                // Each row starts its own run tracking, so merges never cross header rows.
                for (int sheetCol = firstCol; sheetCol < firstCol + colCount; sheetCol++)
                {
                    cellText = sheet.Rows[sheetRow].GetCellText(sheetCol);
                    string nextColText = sheet.Rows[sheetRow].GetCellText(sheetCol + 1);

                    // A run ends on a text change or at the last column in range. Example: "2024",
                    // "2024", "2025" merges the first two cells.
                    if (cellText != nextColText || (sheetCol == (firstCol + colCount - 1)))
                    {
                        int endCol = sheetCol;
                        if (endCol > currentStartCol)
                        {
                            if (!string.IsNullOrEmpty(cellText))
                            {
                                WorksheetMergedCellsRegion region = sheet.MergedCellsRegions.Add(sheetRow, currentStartCol, sheetRow, endCol);
                                region.CellFormat.Alignment = HorizontalCellAlignment.Center;
                            }
                        }
                        currentStartCol = sheetCol + 1;
                    }
                }

            }
        }

        /// <summary>
        /// Builds an Excel number format from the dashboard spec. Example: grouping on, 2 decimals,
        /// currency "$" and parenthesis negatives give "#,##0", then "#,##0.00", then "$#,##0.00",
        /// then "$#,##0.00_);($#,##0.00)".
        /// </summary>
        private static string GetNumberFormatString(NumberFormattingSpec numFormat)
        {
            string fillString = "0";
            if (numFormat.ShowGroupingSeparator)
            {
                fillString = "#,##" + fillString;
            }
            if (numFormat.DecimalDigits > 0)
            {
                // ".".PadRight(1 + n, '0') makes the decimal point followed by n zeros. Example: n
                // = 3 gives ".000".
                fillString += ".".PadRight(1 + numFormat.DecimalDigits, '0');
            }
            if (numFormat.FormatType == DashboardNumberFormattingType.Currency)
            {
                string currencySymbol = numFormat.CurrencySymbol;
                if (currencySymbol != null)
                {
                    fillString = currencySymbol + fillString;
                }
            }
            else if (numFormat.FormatType == DashboardNumberFormattingType.Percent)
            {
                // Percent puts "%" after the digits. Example: one decimal gives "0.0%".
                fillString += "%";
            }
            if (numFormat.NegativeFormat == DashboardNegativeFormatType.Parenthesis)
            {
                // The positive part gets "_)" to leave space the width of a closing parenthesis,
                // so positive and parenthesised negative numbers line up.
                fillString = string.Format("{0}_);({0})", fillString);
            }
            return fillString;
        }

        /// <summary>
        /// Places a native Excel chart for the export object on chartSheet, reading series from
        /// dataSheet, and returns false when the visualization can't be mapped. It sets up series,
        /// colors, labels, axes and legend. Sparkline settings are sent to ExportSparklineChart
        /// instead.
        /// </summary>
        private static bool ExportChart(string dashboardName, string description, Worksheet chartSheet, Worksheet dataSheet, RPExportDataObject exportObject)
        {
            int firstChartRow = AddDashboardTitleAndDescription(chartSheet, dashboardName, description);

            // The data sheet's frozen-row count is used as the chart's top row, so the chart
            // starts level with the first data row.
            int firstDataRow = dataSheet.DisplayOptions.FrozenPaneSettings.FrozenRows;

            int chartRowOffset = 0;
            // On a shared sheet the chart starts at 0-based column ColumnCount + 1, leaving one
            // blank column after the table's ColumnCount columns.
            if (chartSheet == dataSheet)
            {
                chartRowOffset = exportObject.Data.ColumnCount + 1; // horizontal offset if placed next to data table, not with title
            }
            // The chart covers a fixed block of 13 columns by 30 rows.
            int chartColCount = 13;
            int chartRowCount = 30;

            ChartVisualizationSettings vizSettings = null;
            ChartType chartType = default(ChartType);
            // vizSettings is set only on this branch. Any other settings type leaves chartType at
            // default, which the check below turns into a false return, so vizSettings is non-null
            // after that check.
            if (exportObject.Chart.VisualizationSettings is ChartVisualizationSettings)
            {
                vizSettings = (ChartVisualizationSettings)exportObject.Chart.VisualizationSettings;
                chartType = MapChartType(vizSettings.ChartType, vizSettings.IsPercentageDistributed);
            }
            else if (exportObject.Chart.VisualizationSettings is SparklineVisualizationSettings)
            {
                return ExportSparklineChart(chartSheet, dataSheet, exportObject);
            }

            // MapChartType returns default(ChartType) for chart types it doesn't handle. Such
            // charts are skipped and AddDataTables removes their separate sheet.
            if (chartType == default(ChartType))
            {
                return false;
            }

            WorksheetCell chartStart = chartSheet.Rows[firstDataRow].Cells[chartRowOffset];
            WorksheetCell endCell = chartSheet.Rows[firstDataRow + chartRowCount - 1].Cells[chartRowOffset + chartColCount - 1];
            // The chart spans from the top-left corner of chartStart to the bottom-right corner of
            // endCell. The PointF arguments are positions within those two cells.
            var chart = chartSheet.Shapes.AddChart(chartType, chartStart, new PointF(0, 0), endCell, new PointF(100, 100));

            // Full overlap makes the series in a stacked bar chart stack on each other.
            if (chartType == ChartType.BarStacked || chartType == ChartType.BarStacked100)
            {
                chart.SeriesOverlap = 100;
            }

            if (exportObject.Chart.Title != null)
            {
                chart.ChartTitle = new ChartTitle();
                chart.ChartTitle.Text = new FormattedString(exportObject.Chart.Title);
                chart.ChartTitle.Position = Infragistics.Documents.Excel.Charts.ElementPosition.Top;
            }
            // Series must exist before the pie, combo and color steps below, because those go
            // through chart.SeriesCollection.
            SetupSeries(chart, dataSheet, exportObject, firstChartRow);

            // Pie-like charts are colored by data point rather than by series, using the first
            // series only. Pie and doughnut points also get data labels.
            if (chartType == ChartType.Pie || chartType == ChartType.Doughnut || chartType == ChartType.Funnel)
            {
                Series series = chart.SeriesCollection[0];
                for (int i = 0; i < series.DataPointCollection.Count; i++)
                {
                    DataPoint point = series.DataPointCollection[i];
                    WorkbookColorInfo color = GetChartColor(exportObject, i);
                    point.Fill = new ChartSolidFill(color);

                    if (chartType != ChartType.Funnel)
                    {
                        point.DataLabel = new DataLabel();
                        if (chartType == ChartType.Pie)
                        {
                            point.DataLabel.LabelPosition = DataLabelPosition.OutsideEnd;
                        }

                        // The percentage label format reuses GetNumberFormatString. Example: 1
                        // fraction digit gives "0.0%".
                        if (vizSettings.LabelDisplayMode == DashboardLabelDisplayMode.Percentage || vizSettings.LabelDisplayMode == DashboardLabelDisplayMode.ValueAndPercentage)
                        {
                            point.DataLabel.ShowPercentage = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
                            var percentFormat = new NumberFormattingSpec() { FormatType = DashboardNumberFormattingType.Percent, DecimalDigits = vizSettings.PercentageFormatFractionDigits };
                            point.DataLabel.NumberFormat = GetNumberFormatString(percentFormat);
                        }
                        else
                        {
                            point.DataLabel.ShowPercentage = ExcelDefaultableBoolean.False;
                        }

                        if (vizSettings.LabelDisplayMode == DashboardLabelDisplayMode.Value || vizSettings.LabelDisplayMode == DashboardLabelDisplayMode.ValueAndPercentage)
                        {
                            point.DataLabel.ShowValue = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
                        }
                        else
                        {
                            point.DataLabel.ShowValue = ExcelDefaultableBoolean.False;
                        }
                    }
                }

                // The dashboard's start angle is converted to Excel's first-slice angle only when
                // one is set.
                if (vizSettings.PieStartPosition.HasValue)
                {
                    chart.FirstSliceAngle = GetFirstSliceStartingDegreeFromChartingDegree(vizSettings.PieStartPosition.Value);
                }
            }
            if (chartType == ChartType.Combo)
            {
                // The combo parts are mapped with no percentage flag. So, through MapChartType's
                // null defaults, a stacked area part maps to AreaStacked100 while stacked column
                // and bar parts map to the non-100 types.
                ChartType typeToSet1 = MapChartType(vizSettings.CompositeChartType1, null);
                ChartType typeToSet2 = MapChartType(vizSettings.CompositeChartType2, null);

                //Those chart who can't share an axis with each other should be replaced by another chart type.
                if ((typeToSet1 == ChartType.ColumnClustered || typeToSet1 == ChartType.ColumnStacked) &&
                    (typeToSet2 == ChartType.ColumnClustered || typeToSet2 == ChartType.ColumnStacked))
                {
                    typeToSet2 = ChartType.Line;
                }
                else if ((typeToSet1 == ChartType.Line || typeToSet1 == ChartType.Area) &&
                    (typeToSet2 == ChartType.Line || typeToSet2 == ChartType.Area))
                {
                    typeToSet2 = ChartType.ColumnClustered;
                }

                // The first CompositeChart1FieldsCount series form the first chart type and the
                // rest form the second. The count is read with .Value, so it is expected to be set
                // for composite charts.
                int firstSetSeriesCount = exportObject.Chart.CompositeChart1FieldsCount.Value;
                int secondSetSeriesCount = chart.SeriesCollection.Count - firstSetSeriesCount;
                for (int i = 0; i < chart.SeriesCollection.Count; i++)
                {
                    Series series = chart.SeriesCollection[i];

                    // first set
                    if (i < firstSetSeriesCount)
                    {
                        series.AxisGroup = AxisGroup.Primary;
                        series.ChartType = typeToSet1;
                        // Data labels depend on the series type and on how many series share that
                        // set, not on the whole chart's series count.
                        series.ShowDataLabels = ShouldShowDataLabel(series.ChartType, firstSetSeriesCount);
                    }
                    // second set
                    if (i >= firstSetSeriesCount)
                    {
                        // SingleAxisMode keeps both sets on the primary value axis. Otherwise the
                        // second set is plotted against the secondary axis.
                        if (vizSettings.SingleAxisMode)
                        {
                            series.AxisGroup = AxisGroup.Primary;
                        }
                        else
                        {
                            series.AxisGroup = AxisGroup.Secondary;
                        }
                        series.ChartType = typeToSet2;
                        series.ShowDataLabels = ShouldShowDataLabel(series.ChartType, secondSetSeriesCount);
                    }

                    // Each series registers a combo group for its type and axis. Stacked column
                    // groups get full overlap so their bars stack.
                    var group = chart.ComboChartGroups.Add(series.ChartType, series.AxisGroup);
                    if (series.ChartType == ChartType.ColumnStacked ||
                        series.ChartType == ChartType.ColumnStacked100)
                    {
                        group.SeriesOverlap = 100;
                    }
                }
            }

            // Colors are applied after the combo step, so each series is colored using its final
            // type.
            SetupSeriesColor(chart, exportObject);
            Axis categoryAxis = chart.AxisCollection[AxisType.Category, AxisGroup.Primary];
            if (categoryAxis != null)
            {
                categoryAxis.AxisBetweenCategories = true;
                var column = exportObject.Data.Columns[0];
                if (column.Type == DashboardDataType.Date ||
                    column.Type == DashboardDataType.DateTime ||
                    column.Type == DashboardDataType.Time)
                {
                    // Date tick label formats are set only when the category column is a pivot
                    // date dimension. That date field's own pattern is used, or, if it is blank,
                    // the default pattern for its aggregation type.
                    if (column is PivotAdhocColumn)
                    {
                        var pivotDimensionColumn = (PivotAdhocColumn)column;
                        if (pivotDimensionColumn.DimensionField is SummarizationDateField)
                        {
                            var dateField = (SummarizationDateField)pivotDimensionColumn.DimensionField;
                            string format = dateField.DateFormatting?.DateFormat;
                            string dateFormat = NativeStringUtility.IsNullOrWhiteSpace(format) ? BaseFormattingService.GetDefaultDateAggregationFormat(pivotDimensionColumn.Type, dateField.DateAggregationType) : format;
                            if (dateFormat != null)
                            {
                                categoryAxis.TickLabels.NumberFormatLinked = false;
                                categoryAxis.TickLabels.NumberFormat = dateFormat;
                            }
                        }
                    }
                }
            }

            Axis primaryValueAxis = chart.AxisCollection[AxisType.Value, AxisGroup.Primary];
            Axis secondaryValueAxis = chart.AxisCollection[AxisType.Value, AxisGroup.Secondary];
            // Scatter and bubble charts have two value axes. The primary one takes the right-axis
            // settings and the X title, and the secondary one takes the left-axis settings and the
            // Y title. Other charts map left to primary and right to secondary, with no titles.
            if (chartType == ChartType.XYScatter || chartType == ChartType.Bubble)
            {
                SetupValueAxis(primaryValueAxis, vizSettings.RightAxisLogarithmic, vizSettings.RightAxisMinValue, vizSettings.RightAxisMaxValue, exportObject.Chart.XAxisTitle);
                SetupValueAxis(secondaryValueAxis, vizSettings.LeftAxisLogarithmic, vizSettings.LeftAxisMinValue, vizSettings.LeftAxisMaxValue, exportObject.Chart.YAxisTitle);
            }
            else
            {
                SetupValueAxis(primaryValueAxis, vizSettings.LeftAxisLogarithmic, vizSettings.LeftAxisMinValue, vizSettings.LeftAxisMaxValue, null);
                SetupValueAxis(secondaryValueAxis, vizSettings.RightAxisLogarithmic, vizSettings.RightAxisMinValue, vizSettings.RightAxisMaxValue, null);
            }

            // The legend goes at the bottom. For the rules, see ShouldShowLegends.
            if (ShouldShowLegends(vizSettings, chartType, chart.SeriesCollection.Count))
            {
                chart.Legend = new Legend();
                chart.Legend.Position = LegendPosition.Bottom;
            }

            return true;
        }

        /// <summary>
        /// Builds sparklines: one small line chart per data row, with optional copied values, a
        /// percent-change column colored by sign, and a notice cell. On a separate sheet the values
        /// are shown by formulas that refer to the data sheet. On the same sheet the extra columns
        /// go to the right of the table.
        /// </summary>
        private static bool ExportSparklineChart(Worksheet chartSheet, Worksheet dataSheet, RPExportDataObject exportObject)
        {
            SparklineVisualizationSettings vizSettings = (SparklineVisualizationSettings)exportObject.Chart.VisualizationSettings;

            // The row count leaves out a totals row and the column count leaves out trailing total
            // columns, so neither totals row nor totals column enters the sparklines.
            int rowCount = GetDataRowCount(exportObject.Data);
            int colCount = GetDataColCount(exportObject.Data);

            // With 1-based columns, colCount is the last non-total column. The difference column
            // compares it with the column before it.
            int lastNumericRef = colCount;

            // Sparkline data can be stored either on the same sheet, in which case it is stored as literal values 
            // Or in a different sheet, in which case it is stored as references
            string dataSheetName;
            int curResultCol;

            // Rows on the data sheet are shifted past any title and description rows above the header.
            int dataRowOffset = dataSheet.DisplayOptions.FrozenPaneSettings.FrozenRows - 1;
            // Result rows line up with the table's rows only on a shared sheet. On a separate
            // sheet the results start at row 1. Example: header row 2 with no extra header lines
            // gives FrozenRows 3 and dataRowOffset 2, so R1 relative maps to sheet row 3, the
            // header.
            int resultRowOffset = chartSheet == dataSheet ? dataRowOffset : 0;

            // A null sheet name makes every reference built below local to this sheet, because the
            // data already sits on it.
            if (chartSheet == dataSheet)
            {
                dataSheetName = null;
                curResultCol = exportObject.Data.ColumnCount + 1; // The result column to go next to all the data columns
            }
            else
            {
                dataSheetName = dataSheet.Name;
                curResultCol = 1; // Sparkline data on a different sheet is formed by references, so it should start at the first column

                // Column 1 of the chart sheet gets the label column by reference: the header row
                // first, then rowCount data rows.
                for (var curRow = 1; curRow <= rowCount + 1; curRow++)
                {
                    var cellOnDataSheetRC = CreateR1C1CellRef(dataSheetName, curRow + dataRowOffset, 1);
                    chartSheet.GetCell(CreateR1C1CellRef(curRow, curResultCol), CellReferenceMode.A1).ApplyFormula("=" + cellOnDataSheetRC);
                }

                curResultCol++;

                // Also copies the last two non-total value columns by reference, so the values
                // behind the difference are visible beside the sparkline.
                if (vizSettings.ShowLastTwoValues)
                {
                    for (var curCol = colCount - 1; curCol <= colCount; curCol++)
                    {
                        for (var curRow = 1; curRow <= rowCount + 1; curRow++)
                        {
                            string dataCellOnDataSheetRC = CreateR1C1CellRef(dataSheetName, curRow + dataRowOffset, curCol);
                            chartSheet.GetCell(CreateR1C1CellRef(curRow, curResultCol), CellReferenceMode.A1).ApplyFormula("=" + dataCellOnDataSheetRC);
                        }
                        curResultCol++;
                    }
                }
            }

            // Adds a header cell, then one relative-change formula per data row, formatted as a
            // percentage.
            if (vizSettings.ShowDifference)
            {
                chartSheet.GetCell(CreateR1C1CellRef(1 + resultRowOffset, curResultCol), CellReferenceMode.A1).Value = exportObject.Chart.SparklineDifferenceLabel;
                for (int curRow = 2; curRow <= rowCount + 1; curRow++)
                {
                    var cell = chartSheet.GetCell(CreateR1C1CellRef(curRow + resultRowOffset, curResultCol), CellReferenceMode.A1);
                    var column1Ref = CreateR1C1CellRef(dataSheetName, curRow + dataRowOffset, lastNumericRef - 1);
                    var column2Ref = CreateR1C1CellRef(dataSheetName, curRow + dataRowOffset, lastNumericRef);
                    // The formula is (newer - older) / older, or blank if either cell is empty.
                    // Example: 80 then 100 gives 0.25, shown as 25.00%.
                    var formula = string.Format("=IF(OR(ISBLANK({0}),ISBLANK({1})), \"\", ({1} - {0}) / {0})", column1Ref, column2Ref);
                    cell.ApplyFormula(formula);
                    cell.CellFormat.FormatString = "0.00%";


                    // Colors the cell only when its Value reads back as a double. Non-negative
                    // results get green and negative results red, and PositiveIsRed swaps the two.
                    if (cell.Value is double)
                    {
                        double cellValue = (double)cell.Value;
                        WorkbookColorInfo greenColor = new WorkbookColorInfo(Color.FromArgb(exportObject.Chart.SparklineGreenColor));
                        WorkbookColorInfo redColor = new WorkbookColorInfo(Color.FromArgb(exportObject.Chart.SparklineRedColor));
                        if (cellValue >= 0)
                        {
                            if (vizSettings.PositiveIsRed)
                            {
                                cell.CellFormat.Font.ColorInfo = redColor;
                            }
                            else
                            {
                                cell.CellFormat.Font.ColorInfo = greenColor;
                            }
                        }
                        else
                        {
                            if (vizSettings.PositiveIsRed)
                            {
                                cell.CellFormat.Font.ColorInfo = greenColor;
                            }
                            else
                            {
                                cell.CellFormat.Font.ColorInfo = redColor;
                            }
                        }
                    }
                }
                curResultCol++;
            }

            // The notice text goes in row 1 of the sparkline column, without the shared-sheet row
            // offset.
            chartSheet.GetCell(CreateR1C1CellRef(1, curResultCol), CellReferenceMode.A1).Value = exportObject.Chart.SparklineNoticeText;

            // Setup Group (as we do support only one sparkline visualization in one sparkline DataView, there will be only one group)
            string sparklineLocationRange = CreateR1C1Range(null, 2 + resultRowOffset, curResultCol, rowCount, 1);
            // The location range is rowCount cells down the sparkline column. The data range is
            // the same rows across value columns 2 to colCount, so each location cell gets the row
            // of values beside it.
            string sparklineDataRange = CreateR1C1Range(dataSheetName, 2 + dataRowOffset, 2, rowCount, colCount - 1);

            // Blank data shows as gaps in the line, and markers are drawn in the same color as the
            // line.
            Action<SparklineGroup> configureGroup = group =>
                {
                    group.DisplayBlanksAs = SparklineDisplayBlanksAs.Gap;
                    group.Markers = true;

                    var sparklineColorInfo = new WorkbookColorInfo(Color.FromArgb(exportObject.Chart.SparklineColor));
                    group.ColorSeries = sparklineColorInfo;
                    group.ColorMarkers = sparklineColorInfo;
                };

            // Both ranges are built in R1C1 form and passed with the A1 mode argument, just as the
            // formulas above are.
            chartSheet.SparklineGroups.Add(Infragistics.Documents.Excel.SparklineType.Line, sparklineLocationRange, sparklineDataRange, configureGroup, CellReferenceMode.A1);

            // Setup row heights and column width
            for (var i = 1; i < rowCount + 1; i++)
            {
                // Each sparkline row is 30 points high (600 in the units the library takes), so
                // the lines are tall enough to read.
                chartSheet.Rows[i + resultRowOffset].Height = 30 * TWIPS_PER_POINT;
            }

            // curResultCol is 1-based, so index curResultCol - 1 is the sparkline column. It is
            // set to 200 points wide.
            chartSheet.Columns[curResultCol - 1].SetWidth(200, WorksheetColumnWidthUnit.Point);

            return true;
        }

        /// <summary>
        /// Maps dashboard chart types to Excel chart types. Step, spline and time-series variants
        /// become plain Line or Area. Unknown types return default(ChartType), which ExportChart
        /// treats as not exportable.
        /// </summary>
        private static ChartType MapChartType(DashboardChartType dashboardChartType, bool? isPercentageDistributed)
        {
            switch (dashboardChartType)
            {
                case DashboardChartType.Column:
                    return ChartType.ColumnClustered;
                case DashboardChartType.Line:
                case DashboardChartType.TimeSeries:
                    return ChartType.Line;
                case DashboardChartType.Bar:
                    return ChartType.BarClustered;
                case DashboardChartType.Area:
                    return ChartType.Area;
                case DashboardChartType.StepLine:
                    return ChartType.Line;
                case DashboardChartType.StepArea:
                    return ChartType.Area;
                case DashboardChartType.SplineArea:
                    return ChartType.Area;
                case DashboardChartType.Spline:
                    return ChartType.Line;
                case DashboardChartType.StackedColumn:
                    // A null percentage flag counts as false for stacked column and stacked bar,
                    // but as true for stacked area below.
                    return (isPercentageDistributed ?? false) ? ChartType.ColumnStacked100 : ChartType.ColumnStacked;
                case DashboardChartType.StackedArea:
                    return (isPercentageDistributed ?? true) ? ChartType.AreaStacked100 : ChartType.AreaStacked;
                case DashboardChartType.StackedBar:
                    return (isPercentageDistributed ?? false) ? ChartType.BarStacked100 : ChartType.BarStacked;
                case DashboardChartType.Pie:
                    return ChartType.Pie;
                case DashboardChartType.Doughnut:
                    return ChartType.Doughnut;
                case DashboardChartType.Funnel:
                    return ChartType.Funnel;
                case DashboardChartType.Composite:
                    return ChartType.Combo;
                case DashboardChartType.Scatter:
                    return ChartType.XYScatter;
                case DashboardChartType.Bubble:
                    return ChartType.Bubble;
                default:
                    return default(ChartType);
            }
        }

        /// <summary>
        /// Connects the chart's series to ranges on dataSheet. Scatter and bubble build one series
        /// per group of 2 or 3 value columns. Other charts load a single block and then set names,
        /// category labels and data labels.
        /// </summary>
        private static void SetupSeries(WorksheetChart chart, Worksheet dataSheet, RPExportDataObject exportObject, int firstRow)
        {
            if (chart.ChartType == ChartType.XYScatter || chart.ChartType == ChartType.Bubble)
            {
                string sheetName = SheetReference(dataSheet.Name);
                // FrozenRows counts the rows down to and including the last header, so adding 1
                // gives the 1-based row of the first data row.
                int firstValueRow = dataSheet.DisplayOptions.FrozenPaneSettings.FrozenRows + 1; //start from after the header
                int lastRow = firstValueRow + GetDataRowCount(exportObject.Data) - 1;

                // Each scatter series uses an X and a Y column, and each bubble series also uses a
                // size column, so the loop steps by that many columns.
                int cols = (chart.ChartType == ChartType.XYScatter) ? 2 : 3;

                // Skip the first column, which holds the labels
                for (int dataCol = 1; dataCol < exportObject.Data.ColumnCount; dataCol += cols)
                {
                    // Stops at the first total column, so totals never become series.
                    if (IsTotalColumn(exportObject.Data.GetColumn(dataCol)))
                    {
                        break;
                    }
                    int xValCol = dataCol + 1;
                    int yValCol = xValCol + 1;

                    Series series = chart.SeriesCollection.Add();
                    // dataCol is 0-based while R1C1 columns are 1-based, so dataCol + 1 is the
                    // sheet column of table column dataCol. X comes from that column and Y from
                    // the next.
                    series.XValues = new XValues(dataSheet, sheetName + "R" + firstValueRow.ToString() + "C" + xValCol.ToString() + ":R" + lastRow.ToString() + "C" + xValCol.ToString(), CellReferenceMode.A1);
                    series.Values = new SeriesValues(dataSheet, sheetName + "R" + firstValueRow.ToString() + "C" + yValCol.ToString() + ":R" + lastRow.ToString() + "C" + yValCol.ToString(), CellReferenceMode.A1, SeriesValuesColorBy.NumericalValue);
                    if (chart.ChartType == ChartType.Bubble)
                    {
                        int zValCol = yValCol + 1;
                        series.BubbleSizes = new SeriesValues(dataSheet, sheetName + "R" + firstValueRow.ToString() + "C" + zValCol.ToString() + ":R" + lastRow.ToString() + "C" + zValCol.ToString(), CellReferenceMode.A1, SeriesValuesColorBy.NumericalValue);
                    }

                    // The series is named only when the label of table column xValCol has several
                    // lines, using the first line. Otherwise the name is left as the library's
                    // default.
                    var seriesNames = NativeStringUtility.Split(exportObject.Data.GetColumn(xValCol).Label, "\n");
                    if (seriesNames.Length > 1)
                    {
                        series.Name = new SeriesName(seriesNames[0]);
                    }
                }
            }
            else
            {
                // The block starts at the header row, and false is passed for SetSourceData's
                // second argument. The series names are then taken from the header cells, and the
                // loop below rewrites any line breaks in them.
                string dataRange = GetSeriesDataRange(exportObject.Data, firstRow, 0, dataSheet.Name);
                chart.SetSourceData(dataRange, false, CellReferenceMode.A1);
                string labelRange = GetLabelsDataRange(exportObject.Data, firstRow, 0, dataSheet.Name);

                for (int i = 0; i < chart.SeriesCollection.Count; i++)
                {
                    Series series = chart.SeriesCollection[i];
                    string seriesName = series.Name.ToString();
                    series.Name = new SeriesName(seriesName.Replace('\n', '/')); //Name can't contain \n, so replace it with other seperator
                    // Every series shares the label column as its categories.
                    series.XValues = new XValues(dataSheet, labelRange, CellReferenceMode.A1);
                    series.ShowDataLabels = ShouldShowDataLabel(chart.ChartType, chart.SeriesCollection.Count);
                }
            }
        }

        /// <summary>
        /// Colors each series by its position, so series i uses palette entry i plus the brush
        /// offset.
        /// </summary>
        private static void SetupSeriesColor(WorksheetChart chart, RPExportDataObject exportObject)
        {
            for (int i = 0; i < chart.SeriesCollection.Count; i++)
            {
                SetupSeriesColor(chart.SeriesCollection[i], exportObject, i);
            }
        }

        private static void SetupSeriesColor(Series series, RPExportDataObject exportObject, int seriesIndex)
        {
            WorkbookColorInfo color = GetChartColor(exportObject, seriesIndex);
            // Line series get the full color. Area, bar and other filled series, and the scatter
            // or bubble marker fill, get the color with a transform built from 0.4 so they look
            // lighter.
            WorkbookColorInfo colorWithTransparency = GetChartColor(exportObject, seriesIndex, 0.4);

            if (series.Type == Infragistics.Documents.Excel.Charts.SeriesType.Line)
            {
                series.Fill = new ChartSolidFill(color);
            }
            else
            {
                series.Fill = new ChartSolidFill(colorWithTransparency);
            }

            // Bars and pie slices get a 1-point solid border in the full color, so the lighter
            // fill keeps a clear edge.
            if (series.Type == Infragistics.Documents.Excel.Charts.SeriesType.Bar || series.Type == Infragistics.Documents.Excel.Charts.SeriesType.Pie)
            {
                series.Border = new ChartBorder();
                series.Border.Fill = new ChartSolidFill(color);
                series.Border.LineStyle = BorderLineStyle.Solid;
                series.Border.WidthInPoints = 1.0;
            }

            // Scatter and bubble points are drawn as diamonds with a lighter fill and a 1-point
            // border in the full color.
            if (series.Type == Infragistics.Documents.Excel.Charts.SeriesType.Scatter || series.Type == Infragistics.Documents.Excel.Charts.SeriesType.Bubble)
            {
                series.MarkerStyle = MarkerStyle.Diamond;
                series.MarkerFill = new ChartSolidFill(colorWithTransparency);
                series.MarkerBorder = new ChartBorder();
                series.MarkerBorder.Fill = new ChartSolidFill(color);
                series.MarkerBorder.LineStyle = BorderLineStyle.Solid;
                series.MarkerBorder.WidthInPoints = 1.0;
            }

            if (series.Type == Infragistics.Documents.Excel.Charts.SeriesType.Scatter)
            {
                series.Line = new ChartLine();
                series.Line.Fill = new ChartSolidFill(color);
            }

            if (series.Type == Infragistics.Documents.Excel.Charts.SeriesType.Bubble)
            {
                series.MarkerSize = 8;
            }
        }

        /// <summary>
        /// Applies the optional scale settings to a value axis. A null axis is skipped. Min or max
        /// is set only when given, and a title is added only when it is non-null.
        /// </summary>
        private static void SetupValueAxis(Axis axis, bool isLogarithmic, double? minValue, double? maxValue, string title)
        {
            if (axis != null)
            {
                if (isLogarithmic)
                {
                    axis.ScaleType = ScaleType.Logarithmic;
                }
                if (minValue.HasValue)
                {
                    axis.MinimumScale = minValue.Value;
                }
                if (maxValue.HasValue)
                {
                    axis.MaximumScale = maxValue.Value;
                }
                if (title != null)
                {
                    axis.AxisTitle = new ChartTitle();
                    axis.AxisTitle.Text = new FormattedString(title);
                }
            }
        }

        // If no color found (profile has no chart colors), it will return null which will cause 
        // the Excel WorksheetChart to use the chart's default color theme. 
        private static WorkbookColorInfo GetChartColor(RPExportDataObject exportObject, int index)
        {
            return GetChartColor(exportObject, index, null);
        }

        // If no color found (profile has no chart colors), it will return null which will cause 
        // the Excel WorksheetChart to use the chart's default color theme. 
        private static WorkbookColorInfo GetChartColor(RPExportDataObject exportObject, int index, double? alpha)
        {
            // Returning null here leaves the fill or point to the chart's theme colors.
            RPExportChartObject chartObject = exportObject.Chart;
            if (chartObject.SeriesColors == null || chartObject.SeriesColors.Count == 0)
            {
                return null;
            }
            else
            {
                ChartVisualizationSettings settings = (ChartVisualizationSettings)chartObject.VisualizationSettings;
                // A missing or negative brush offset counts as 0.
                int offset = settings.BrushOffsetIndex.HasValue ? settings.BrushOffsetIndex.Value : 0;
                if (offset < 0)
                {
                    offset = 0;
                }
                // Indices wrap around the palette. Example: index 5, offset 2 and 4 colors give (5
                // + 2) % 4 = 3. The stored color is converted to an int and read as ARGB.
                Color color = Color.FromArgb(TypeHelperObject.ConvertToInt32(chartObject.SeriesColors[(index + offset) % chartObject.SeriesColors.Count]));
                if (alpha.HasValue)
                {
                    WorkbookColorTransform transform = new WorkbookColorTransform(alpha);
                    return new WorkbookColorInfo(color, transform);
                }
                else
                {
                    return new WorkbookColorInfo(color);
                }
            }
        }

        /// <summary>
        /// Shows data labels only for clustered column and bar, pie, doughnut and funnel charts
        /// with at most 3 series, so crowded charts stay readable.
        /// </summary>
        private static bool ShouldShowDataLabel(ChartType chartType, int seriesCount)
        {
            return (seriesCount <= 3) &&
                (chartType == ChartType.ColumnClustered ||
                chartType == ChartType.BarClustered ||
                chartType == ChartType.Pie ||
                chartType == ChartType.Doughnut ||
                chartType == ChartType.Funnel);
        }

        /// <summary>
        /// A legend needs ShowLegends. Funnel charts never get one, and scatter and bubble charts
        /// get one only when they have more than one series.
        /// </summary>
        private static bool ShouldShowLegends(ChartVisualizationSettings chartSettings, ChartType chartType, int seriesCount)
        {
            return chartSettings.ShowLegends && chartType != ChartType.Funnel && ((chartType != ChartType.XYScatter && chartType != ChartType.Bubble) || seriesCount > 1);
        }

        // In Chart, chartingDegree denotes the rotation from an imaginary 90 degree angle (where degree value is positive for clockwise rotation and negative otherwise).
        // In Excel, firstSliceStartingDegree denotes the rotation from an imaginary 0 degree angle (which is clockwise)
        private static int GetFirstSliceStartingDegreeFromChartingDegree(int chartingDegree)
        {
            // Example: a charting degree of 300 gives 30, 0 gives 90, and 180 gives 270.
            if (chartingDegree >= 270)
            {
                return chartingDegree - 270;
            }
            else
            {
                return chartingDegree + 90;
            }
        }

        /// <summary>
        /// Rows to plot: the table's rows minus one when it has a totals row.
        /// </summary>
        private static int GetDataRowCount(IDataTable dataTable)
        {
            int rowCount = dataTable.RowCount;
            if (dataTable.HasTotalsRow())
            {
                rowCount -= 1;
            }
            return rowCount;
        }

        private static int GetDataColCount(IDataTable dataTable)
        {
            int colCount = dataTable.ColumnCount;

            // the tabular data may contains totals columns if asked in the settings
            for (int i = dataTable.ColumnCount - 1; i >= 0; i--)
            {
                // Counts trailing total columns from the right and stops at the first non-total
                // one. Example: label, A, B, Total gives 3, while a total column in the middle is
                // still counted.
                if (!IsTotalColumn(dataTable.GetColumn(i)))
                {
                    break;
                }
                colCount -= 1;
            }
            return colCount;
        }

        /// <summary>
        /// Only pivot and XMLA measure columns can be total columns. Any other column type gives
        /// false.
        /// </summary>
        private static bool IsTotalColumn(TableColumn column)
        {
            return (((column is PivotMeasureColumn) && ((PivotMeasureColumn)column).IsTotalColumn) ||
                ((column is XmlaMeasureColumn) && ((XmlaMeasureColumn)column).IsTotalColumn));
        }

        /// <summary>
        /// Returns the sheet-qualified R1C1 block for the chart, from the header row down rowCount
        /// rows and from column 2 across up to the series limit. Example: origin row 2, 10 rows and
        /// 4 columns give R3C2:R13C4 when the limit is at least 3.
        /// </summary>
        private static string GetSeriesDataRange(IDataTable dataTable, int originSheetRow, int originSheetCol, string dataSheetName)
        {
            int rowCount = GetDataRowCount(dataTable);
            int colCount = GetDataColCount(dataTable);

            // colCount - 1 leaves out the label column, and the limit caps how many value columns
            // become series.
            int columnsToInclude = Math.Min(SettingsConstants.MAX_SERIES_FOR_STANDARD_CHARTS, colCount - 1);

            // Example: 0-based header row 2 becomes R3. The block includes the header row so
            // series names come from it.
            int firstSheetRow = originSheetRow + 1; // 0 based to 1 based
            int firstSheetCol = originSheetCol + 1;
            string topLeftCellAddress = "R" + firstSheetRow + "C" + (firstSheetCol + 1);
            string bottomRightCellAddress = "R" + (firstSheetRow + rowCount) + "C" + (firstSheetCol + columnsToInclude);

            return SheetReference(dataSheetName) + topLeftCellAddress + ":" + bottomRightCellAddress;
        }

        private static string GetLabelsDataRange(IDataTable dataTable, int originSheetRow, int originSheetCol, string dataSheetName)
        {
            int rowCount = GetDataRowCount(dataTable);

            int firstSheetRow = originSheetRow + 1; // 0 based to 1 based
            int firstSheetCol = originSheetCol + 1;
            // Labels start one row below the header and cover the same rows as the values.
            // Example: origin row 2 and 10 rows give R4C1:R13C1.
            string topLeftCellAddress = "R" + (firstSheetRow + 1) + "C" + (firstSheetCol);
            string bottomRightCellAddress = "R" + (firstSheetRow + rowCount) + "C" + (firstSheetCol);

            return SheetReference(dataSheetName) + topLeftCellAddress + ":" + bottomRightCellAddress;
        }

        private static string CreateR1C1Range(string sheetName, int firstRow, int firstCol, int rowCount, int colCount)
        {
            var sheetRefComponent = "";
            if (sheetName != null)
            {
                sheetRefComponent = SheetReference(sheetName);
            }

            // Example: no sheet, first row 3, column 5, 10 rows and 1 column give "R3C5:R12C5".
            return sheetRefComponent + CreateR1C1CellRef(firstRow, firstCol) + ":" + CreateR1C1CellRef(firstRow + rowCount - 1, firstCol + colCount - 1);
        }

        /// <summary>
        /// A null sheet name gives a reference local to the sheet. A non-null name adds the quoted
        /// prefix, so the same helper builds both same-sheet and cross-sheet formulas.
        /// </summary>
        private static string CreateR1C1CellRef(string sheetName, int row, int col)
        {
            var sheetRefComponent = "";
            if (sheetName != null)
            {
                sheetRefComponent = SheetReference(sheetName);
            }

            return sheetRefComponent + "R" + row + "C" + col;
        }

        private static string CreateR1C1CellRef(int row, int col)
        {
            return CreateR1C1CellRef(null, row, col);
        }

        // The quoted sheet name and "!" that start a reference to another sheet; a quote inside
        // the name is doubled.
        private static string SheetReference(string sheetName)
        {
            // Example: "Q1's data" becomes "'Q1''s data'!".
            return "'" + sheetName.Replace("'", "''") + "'!";
        }

        /// <summary>
        /// Returns the column's date pattern, translated to Excel form when the value is a
        /// DateTime. It returns null for a column index past the last column or a column without a
        /// date spec, and the pattern unchanged for values that aren't dates.
        /// </summary>
        private static string GetCellDateFormat(int colIdx, object data, IDataTable dataTable)
        {
            if (colIdx >= dataTable.Columns.Count)
            {
                return null;
            }

            var format = dataTable.Columns[colIdx].Formatting as DateFormattingSpec;
            string dateFormat = format?.DateFormat;
            // A HierarchyCell passed as the value is unwrapped to its Value. Other objects,
            // including plain table cells, are checked as they are.
            object o = (data is HierarchyCell) ? ((TableCell)(data as HierarchyCell)).Value : data;
            if (o is DateTime)
            {
                DateTime dt = (DateTime)o;
                if (dateFormat != null)
                {
                    int quarter = NativeExprUtility.GetQuarter(dt);
                    int fiscalSemester = NativeExprUtility.GetFiscalSemester(dt, 0);

                    // The translation takes the value's own quarter and fiscal semester (computed
                    // with 0 passed), so patterns that depend on them get that date's numbers.
                    dateFormat = XlsxUtility.TranslateDateFormatToExcel(dateFormat, quarter, fiscalSemester);
                }
            }
            return dateFormat;
        }
    }
}
