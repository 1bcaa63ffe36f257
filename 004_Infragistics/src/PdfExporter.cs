/*
 * Builds a PDF of a dashboard with the Infragistics report API and writes it to a file path.
 * ExportDashboard copies display settings into a PdfReportInfo and then adds sections to one
 * Report in a fixed order: an optional front page, an optional filter summary, the image captures,
 * and then each widget as a table or an image. Every section gets the same header, footer and page
 * numbering from SetUpSection. Data tables too wide for the page are split into several grids by
 * column groups, and each row is spread across them. A static cache shares fonts, loaded from
 * embedded TTF resources, across all exports.
 */
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

namespace Infragistics {
    /// <summary>
    /// Stateless apart from the static font cache, so every method is static and gets its settings
    /// through the PdfReportInfo argument.
    /// </summary>
    public class PdfExporter {
        /// <summary>
        /// Margin in points on all four page sides; also used to pull the page number up into the
        /// bottom margin.
        /// </summary>
        private const int PageMargin = 20;
        private const int ColorLineWidth = 100;
        private const int ColorLineHeight = 5;
        private const int LogoSize = 50;
        private const int SmallGap = 10;
        private const int GridCellPadding = 2;
        /// <summary>
        /// Maps "language-style-size" keys to loaded fonts; it is shared by every export in the
        /// process, so each font combination is read from resources only once.
        /// </summary>
        private static readonly CPDictionary _fontCache = new CPDictionary();
        /// <summary>
        /// Cell text longer than this is cut so the total, "..." included, is exactly this many
        /// characters.
        /// </summary>
        private const int MaxStringLength = 200;
        /// <summary>
        /// Assumed height of one grid row, used only to guess how many rows fit on a page when a
        /// table is split by columns.
        /// </summary>
        private const int EstimatedRowHeight = 24;
        /// <summary>
        /// Width of the extra "Row #" column that is added when split grids carry row numbers.
        /// </summary>
        private const int ROW_NR_COLUMN_WIDTH = 80;

        /// <summary>
        /// Style names are also file name parts: GetFontFileName builds "Roboto-Light.ttf",
        /// "Roboto-Regular.ttf" or "Roboto-Bold.ttf" from them.
        /// </summary>
        private const string FONT_STYLE_LIGHT = "Light";
        private const string FONT_STYLE_REGULAR = "Regular";
        private const string FONT_STYLE_BOLD = "Bold";

        public static void ExportDashboard(
            RPExportDashboardObject dashboardData, string outputPath) {
            var info = new PdfReportInfo();
            // A missing logo falls back to the default export logo named by the dashboard, so the
            // footer logo is normally present.
            if (dashboardData.Logo == null) {
                info.Logo = ExportUtility.GetDefaultExportLogo(dashboardData.DefaultLogoName);
            } else {
                info.Logo = dashboardData.Logo;
            }
            // The date format is looked up in the full user language before it is shortened below,
            // so regional formats still apply.
            var dateFormat = NativeDataLayerLocalizeUtil.LocalizeToLanguage("DateFormatStringMD", dashboardData.UserLanguage);
            info.IsLandscape = dashboardData.IsLandscape;
            info.CreatedBy = dashboardData.CreatedBy;
            info.CreatedDate = DateUtility.GetStringForLocalDate(NativeDateUtility.Now(), dateFormat);
            info.PoweredBy = dashboardData.PoweredBy;
            info.Color = ConvertIntToColor(dashboardData.Color);
            info.DataLanguage = dashboardData.DataLanguage;
            if (dashboardData.UserLanguage != null) {
                // Only the part before the first hyphen is kept, e.g. "ja-JP" becomes "ja", which
                // is the form GetFontFileName tests for Japanese fonts.
                info.UserLanguage = NativeStringUtility.Split(dashboardData.UserLanguage, "-")[0];
            }

            // Each Add* helper below starts its own section, so the order of these calls is the
            // page order in the PDF.
            var report = new Report();
            if (dashboardData.IncludeFrontPage) {
                AddFrontPage(report, dashboardData.Title, dashboardData.Description, info);
            }

            if (dashboardData.IncludeFiltersSummaryPage) {
                AddDashboardFilters(report, dashboardData.EvaluatedFilters, info);
            }

            AddCaptures(report, dashboardData.Captures, info);
            AddWidgets(report, dashboardData.Data, info);
            
            // An existing file is removed first because FileMode.CreateNew throws if the path
            // already exists.
            if (File.Exists(outputPath)) {
                File.Delete(outputPath);
            }
            using (var outputStream = new FileStream(outputPath, FileMode.CreateNew, FileAccess.ReadWrite)) {
                // Publish writes the whole report into the stream; the using block closes the file
                // even if publishing throws.
                report.Publish(outputStream, FileFormat.PDF);
            }
        }

        /// <summary>
        /// Creates a new section with the shared page setup. renderLogo decides only whether the
        /// footer shows the logo: the front page and filter pages pass true, and chart and table
        /// sections pass false.
        /// </summary>
        private static ISection SetUpSection(Report report, PdfReportInfo info, bool renderLogo) {
            var section = report.AddSection();
            section.PageMargins = new Margins(PageMargin);
            if (info.IsLandscape) {
                section.PageOrientation = PageOrientation.Landscape;
            } else {
                section.PageOrientation = PageOrientation.Portrait;
            }

            // Header and footer are set up before page numbering; both measure their own tables to
            // size their areas.
            SetUpSectionHeader(section, info.CreatedBy, info.CreatedDate, info.UserLanguage);
            SetUpSectionFooter(section, renderLogo ? info.Logo : null, info.PoweredBy, info.UserLanguage);

            section.PageNumbering = new PageNumbering();
            section.PageNumbering.Style.Font = GetRegularFont(12, info.UserLanguage);
            // Numbering includes the first page, so the front page counts as page 1.
            section.PageNumbering.SkipFirst = false;
            // With a user language the template is localized to it; without one the default
            // localization is used.
            if (info.UserLanguage != null) {
                section.PageNumbering.Template = NativeDataLayerLocalizeUtil.LocalizeToLanguage("PageNumberOfTotal", info.UserLanguage);
            } else {
                section.PageNumbering.Template = NativeDataLayerLocalizeUtil.Localize("PageNumberOfTotal");
            }
            // A negative offset of one margin moves the number up into the bottom margin area.
            section.PageNumbering.OffsetY = -PageMargin;
            
            return section;
        }

        private static void SetUpSectionHeader(ISection section, string createdBy, string createdDate, string language) {
            var sectionHeader = section.AddHeader();
            // A zero-size table whose single row gets one cell per present value, so a missing
            // author or date simply leaves out that cell.
            var headerTable = sectionHeader.AddTable(0, 0);
            var row = headerTable.AddRow();
            if (createdBy != null) {
                IText headerText = row.AddCell().AddText();
                headerText.Alignment = TextAlignment.Left;
                headerText.Style.Font = GetLightFont(9, language);
                headerText.Style.Brush = GetSolidColorBrushFromRGB(135, 134, 135);
                headerText.AddContent(createdBy);
            }
            if (createdDate != null) {
                IText headerText = row.AddCell().AddText();
                headerText.Alignment = TextAlignment.Right;
                headerText.Style.Font = GetLightFont(9, language);
                headerText.Style.Brush = GetSolidColorBrushFromRGB(135, 134, 135);
                headerText.AddContent(createdDate);
            }
            // The header height is set to the measured table height, so the header area is exactly
            // as tall as its text.
            sectionHeader.Height = headerTable.Measure().Height;
        }

        private static void SetUpSectionFooter(ISection section, SKBitmap logo, string poweredBy, string language) {
            var sectionFooter = section.AddFooter();
            var footerTable = sectionFooter.AddTable(0, 0);
            // The logo goes into a fixed 50 by 50 cell and is stretched to fill it, whatever the
            // bitmap size.
            if (logo != null) {
                var logoCell = footerTable.AddRow().AddCell();
                logoCell.Height = new FixedHeight(LogoSize);
                logoCell.Width = new FixedWidth(LogoSize);
                logoCell.Alignment = new ContentAlignment(Infragistics.Documents.Reports.Report.Alignment.Bottom);
                var image = CreateReportImage(logo);
                logoCell.AddQuickImage(image).Stretch = true;
            }
            if (poweredBy != null) {
                // Each footer item takes its own row, so the powered-by text sits below the logo
                // rather than beside it.
                IText poweredByText = footerTable.AddRow().AddCell().AddText();
                poweredByText.Alignment = TextAlignment.Left;
                poweredByText.Style.Font = GetLightFont(9, language);
                poweredByText.Style.Brush = GetSolidColorBrushFromRGB(135, 134, 135);
                poweredByText.AddContent(poweredBy);
            }
            // Like the header, the footer area is sized from the measured table; with neither logo
            // nor text the table has no rows.
            sectionFooter.Height = footerTable.Measure().Height;
        }

        private static void AddFrontPage(Report report, string title, string description, PdfReportInfo info) {
            var section = SetUpSection(report, info, true);
            var frontPageTable = section.AddTable();
            // KeepSolid keeps the title, color line and description together instead of letting
            // them break across pages.
            frontPageTable.KeepSolid = true;
            var futureSpace = frontPageTable.AddRow().AddCell();
            // The title cell gets a relative height of 50, and its content is bottom-aligned, so
            // the title sits low in that space, just above the color line.
            futureSpace.Height = new RelativeHeight(50);
            futureSpace.Alignment = new ContentAlignment(Infragistics.Documents.Reports.Report.Alignment.Center, Infragistics.Documents.Reports.Report.Alignment.Bottom);
            var titleText = futureSpace.AddText();
            titleText.Alignment = TextAlignment.Center;
            titleText.Style.Font = GetBoldFont(50, info.UserLanguage);
            titleText.AddContent(title);

            var colorLineRow = frontPageTable.AddRow().AddCell();
            colorLineRow.Alignment = new ContentAlignment(Infragistics.Documents.Reports.Report.Alignment.Center, Infragistics.Documents.Reports.Report.Alignment.Top);
            // The color line row is a gap of 20, a 100 by 5 bar in the dashboard color, then a gap
            // of 10 before the description.
            colorLineRow.AddGap().Height = new FixedHeight(SmallGap * 2);

            var colorLine = colorLineRow.AddCanvas();
            colorLine.Background = new Background(GetColorFromInt(info.Color));
            colorLine.Width = new FixedWidth(ColorLineWidth);
            colorLine.Height = new FixedHeight(ColorLineHeight);

            colorLineRow.AddGap().Height = new FixedHeight(SmallGap);

            if (description != null) {
                var descriptionRow = frontPageTable.AddRow().AddCell();
                descriptionRow.Alignment = new ContentAlignment(Infragistics.Documents.Reports.Report.Alignment.Center, Infragistics.Documents.Reports.Report.Alignment.Bottom);
                var descriptionText = descriptionRow.AddText();
                descriptionText.Alignment = TextAlignment.Center;
                descriptionText.Style.Font = GetBoldFont(25, info.UserLanguage);
                descriptionText.AddContent(description);
            }
        }

        private static void AddDashboardFilters(Report report, CPList filters, PdfReportInfo info) {
            // A null or empty filter list adds no section at all, so no blank filter page appears.
            if (filters == null || filters.Count == 0) {
                return;
            }
            var section = SetUpSection(report, info, true);
            var filtersTable = section.AddTable();
            filtersTable.KeepSolid = true;
            var titleRow = filtersTable.AddRow().AddCell();
            titleRow.Alignment = new ContentAlignment(Infragistics.Documents.Reports.Report.Alignment.Left, Infragistics.Documents.Reports.Report.Alignment.Top);
            var titleText = titleRow.AddText();
            titleText.Alignment = TextAlignment.Left;
            titleText.Style.Font = GetBoldFont(30, info.UserLanguage);
            titleText.AddContent(NativeDataLayerLocalizeUtil.LocalizeToLanguage("DashboardFilters", info.UserLanguage));

            var colorLineRow = filtersTable.AddRow().AddCell();
            colorLineRow.Alignment = new ContentAlignment(Infragistics.Documents.Reports.Report.Alignment.Left, Infragistics.Documents.Reports.Report.Alignment.Top);
            colorLineRow.AddGap().Height = new FixedHeight(SmallGap * 2);

            var colorLine = colorLineRow.AddCanvas();
            colorLine.Background = new Background(GetColorFromInt(info.Color));
            colorLine.Width = new FixedWidth(ColorLineWidth);
            colorLine.Height = new FixedHeight(ColorLineHeight);

            colorLineRow.AddGap().Height = new FixedHeight(SmallGap * 2);

            // Filter descriptions come grouped: each key is a heading, and its list holds the
            // expressions shown under it.
            var filtersDescription = DataLayerUtility.GetFilterDescriptions(filters, info.UserLanguage);
            foreach (KeyValuePair<string, CPList> kvp in filtersDescription) {
                var cell = filtersTable.AddRow().AddCell();
                var filterText = cell.AddText() as IText;
                filterText.Style.Font = GetBoldFont(15, info.UserLanguage);
                filterText.AddContent(kvp.Key);

                // A gap of 3 separates the heading from its first expression.
                cell.AddGap().Height = new FixedHeight(3);

                foreach (var filterExpression in kvp.Value) {
                    // Each expression gets its own row; cell is reassigned each time, so it ends
                    // up as the last row of the group.
                    cell = filtersTable.AddRow().AddCell();
                    var filterExpressionText = cell.AddText() as IText;
                    filterExpressionText.Style.Font = GetRegularFont(12, info.UserLanguage);
                    filterExpressionText.AddContent(filterExpression.ToString());
                }

                // The gap of 8 goes into the last cell written for this group: the last
                // expression, or the heading when the list is empty. This spaces the groups apart.
                cell.AddGap().Height = new FixedHeight(8);
            }
        }

        private static void AddCaptures(Report report, CPList captures, PdfReportInfo info) {
            if (captures == null || captures.Count == 0) {
                return;
            }
            // Captures whose visualization type is GRID or PIVOT are skipped; all others,
            // including those without visualization settings, become an image section.
            for (var i = 0; i < captures.Count; i++) {
                var dataObj = (RPExportDataObject)captures[i];
                if (dataObj.VizSettingsObj != null &&
                    (dataObj.VizSettingsObj.VisualizationType == "GRID" || dataObj.VizSettingsObj.VisualizationType == "PIVOT")) {
                    continue;
                }
                AddImageChart(report, dataObj.Capture, dataObj.Title, dataObj.Subtitle, info);
            }
        }

        private static void AddWidgets(
            Report report, CPList data, PdfReportInfo info) {
            // Entries of a type other than DataTable or Image fall through the switch and add
            // nothing.
            for (var i = 0; i < data.Count; i++) {
                var dataObj = (RPExportDataObject)data[i];
                switch (dataObj.Type) {
                    case RPExportDataObjectType.DataTable:
                        AddDataTable(report, dataObj.Data, dataObj.Title, dataObj.Subtitle, info, dataObj.VizSettingsObj);
                        break;
                    case RPExportDataObjectType.Image:
                        AddImageChart(report, dataObj.Capture, dataObj.Title, dataObj.Subtitle, info);
                        break;
                }
            }
        }

        /// <summary>
        /// Each chart gets its own section without the footer logo; the gap and the image are added
        /// as rows of the title table, so KeepSolid keeps them with the title.
        /// </summary>
        private static void AddImageChart(Report report, SKBitmap image, string title, string subtitle, PdfReportInfo info) {
            var section = SetUpSection(report, info, false);
            var sectionTitle = SetUpSectionTitle(section, title, subtitle, info);
            sectionTitle.AddRow().AddCell().AddGap().Height = new FixedHeight(SmallGap);
            var imageTable = sectionTitle.AddRow().AddCell();
            // In landscape the image cell is 650 wide and fills the height; in portrait it fills
            // the width and is 650 high. Stretch then scales the bitmap to the cell.
            if (info.IsLandscape) {
                imageTable.Width = new FixedWidth(650);
                imageTable.Height = new RelativeHeight(100);
            } else {
                imageTable.Width = new RelativeWidth(100);
                imageTable.Height = new FixedHeight(650);
            }

            var reportImage = CreateReportImage(image);
            imageTable.AddQuickImage(reportImage).Stretch = true;
        }

        private static void AddDataTable(Report report,
            IDataTable dataTable,
            string title,
            string subtitle,
            PdfReportInfo info,
            VisualizationSettings vizSettings) {
            // The title table is added before the grid, so the grid follows it in the section
            // flow.
            var section = SetUpSection(report, info, false);
            SetUpSectionTitle(section, title, subtitle, info);
            // The layout is chosen from the summed column widths: if they exceed the usable page
            // width, the columns are split across several grids.
            if (NeedsColumnOverflow(section, dataTable, vizSettings)) AddDataTableWithColumnOverflow(section, dataTable, title, subtitle, info, vizSettings);
            else AddDataTableStandard(section, dataTable, title, subtitle, info, vizSettings);
            return;
        }

        private static void AddDataTableStandard(ISection section, IDataTable dataTable, string title, string subtitle, PdfReportInfo info, VisualizationSettings vizSettings) {
            var grid = section.AddGrid();
            grid.Margins.Top = SmallGap;
            grid.Margins.Bottom = SmallGap;
            // Repeating the header reprints the column labels on every page that the grid spans.
            grid.Header.Repeat = true;
            var totalPageWidth = GetPageWidth(section);
            for (var i = 0; i < dataTable.Columns.Count; i++) {
                AddTableColumn(grid, dataTable, i, info, vizSettings);
                // Width used by each column is subtracted as it is added. This path runs only when
                // NeedsColumnOverflow found that the widths fit, and it uses the same width and
                // page functions, so the exception is a guard that stops the build if that ever
                // fails.
                totalPageWidth -= GetColumnWidth(dataTable.GetColumn(i).Name, dataTable.GetColumn(i).Type, vizSettings);
                if (totalPageWidth < 0)
                {
                    throw new Exception("Ran out of page width trying to add columns to grid with no overflow.");
                }
            }

            // Cells are added in column order, one per column, so each grid row lines up with the
            // columns added above.
            for (var i = 0; i < dataTable.RowCount; i++) {
                var row = grid.AddRow();
                for (var j = 0; j < dataTable.Columns.Count; j++) {
                    AddCellData(row, dataTable, i, j, info);
                }
            }
        }

        private static void AddDataTableWithColumnOverflow(ISection section, IDataTable dataTable, string title, string subtitle, PdfReportInfo info, VisualizationSettings vizSettings) {
            // Holds the last column index of each group, e.g. [3, 4] means columns 0–3 go in the
            // first grid and column 4 in the second.
            var gridMaxIndexes = GetGridMaxColIndexes(section, dataTable, info.LineNumbersOnColumnOverflow, vizSettings);
            var grids = new List<IGrid>();
            var newClusterOfGrids = true;
            // Estimated rows per page, e.g. a usable height of 752 gives 752 / 24 = 31 rows, so a
            // fresh set of grids starts at rows 0, 31, 62 and so on.
            var maxRows = (int)(GetPageHeight(section) / EstimatedRowHeight);
            IGrid grid = null;
            int index;
            for (var i = 0; i < dataTable.RowCount; ++i) {
                // At each block boundary the column grids are built again, so every block of rows
                // gets its own headers for each column group.
                if (i % maxRows == 0) {
                    newClusterOfGrids = true;
                }
                if (newClusterOfGrids)
                {
                    // Only the current block's grids are kept; earlier grids stay in the section
                    // but receive no more rows.
                    grids.Clear();
                    index = 0;
                    var firstGrid = true;
                    for (var j = 0; j < dataTable.Columns.Count; ++j)
                    {
                        // Passing the last index of the current group moves to the next group and
                        // marks that a new grid must start with this column.
                        if (j > gridMaxIndexes[index])
                        {
                            firstGrid = true;
                            ++index;
                        }
                        if (firstGrid)
                        {
                            // A page break follows each new grid, so each column group of a block
                            // is laid out on its own page.
                            grid = section.AddGrid();
                            section.AddPageBreak();
                            grid.Margins.Top = SmallGap;
                            grid.Margins.Bottom = SmallGap;
                            grids.Add(grid);
                            // When row numbers are on, each grid begins with a "Row #" column, so
                            // every split part of a row can be matched to the others.
                            if (info.LineNumbersOnColumnOverflow)
                            {
                                grid.AddColumn().Width = new FixedWidth(ROW_NR_COLUMN_WIDTH);
                                var gridCell = grid.Header.AddCell();
                                gridCell.Borders.Bottom = new Border(new Infragistics.Documents.Reports.Graphics.Pen(GetColorFromRGB(0,0,0)));
                                gridCell.Paddings.All = GridCellPadding;
                                var gridCellText = gridCell.AddText() as IText;
                                gridCellText.Style.Font = GetBoldFont(10, info.DataLanguage);
                                gridCellText.AddContent("Row #");
                                gridCellText.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Left;
                            }
                            firstGrid = false;
                        }
                        AddTableColumn(grid, dataTable, j, info, vizSettings);
                    }
                    newClusterOfGrids = false;
                }
                var newRow = true;
                IGridRow row = null;
                // The group index is reset so this row is split at the same column boundaries as
                // the headers built above.
                index = 0;
                for (var j = 0; j < dataTable.Columns.Count; ++j)
                {
                    if (j > gridMaxIndexes[index])
                    {
                        newRow = true;
                        ++index;
                    }
                    if (newRow)
                    {
                        // Each column group gets its own row in its own grid, so one data row
                        // becomes one row in every grid of the block.
                        row = grids[index].AddRow();
                        if (info.LineNumbersOnColumnOverflow)
                        {
                            // Row numbers are 1-based; with rowIdx 1 the number is 2, so the
                            // even-number shading here matches the odd-rowIdx shading in
                            // AddCellData.
                            AddRowNumberCell(row, i+1, info.UserLanguage);
                        }
                        newRow = false;
                    }
                    AddCellData(row, dataTable, i, j, info);
                }
            }
        }

        /// <summary>
        /// Greedy packing of columns into groups, left to right. Example: a usable width of 500
        /// with no row numbers and widths 140, 140, 91, 126, 140. The running remainder goes 360,
        /// 220, 129, 3; the fifth column (140) does not fit in 3, so index 3 is recorded and a new
        /// group starts with 360 left. The final add gives [3, 4].
        /// </summary>
        private static List<int> GetGridMaxColIndexes(ISection section, IDataTable dataTable, bool useLineNumbers, VisualizationSettings vizSettings) {
            var gridMaxIndexes = new List<int>();
            var totalPageWidth = GetPageWidth(section);
            var firstRun = true;
            // Each split grid also carries the row number column, so its width is taken from every
            // group's budget.
            if (useLineNumbers) {
                totalPageWidth -= ROW_NR_COLUMN_WIDTH;
            }
            var remainingGridWidth = totalPageWidth;
            for (var i = 0; i < dataTable.Columns.Count; ++i) {
                var columnWidth = GetColumnWidth(dataTable.GetColumn(i).Name, dataTable.GetColumn(i).Type, vizSettings);
                // firstRun makes the first column of each group go in even when it is wider than
                // the page; otherwise column 0 could record -1 and leave an empty group.
                if (columnWidth > remainingGridWidth && !firstRun) {
                    gridMaxIndexes.Add(i-1);
                    remainingGridWidth = totalPageWidth;
                    firstRun = true;
                }
                remainingGridWidth = remainingGridWidth - columnWidth;
                firstRun = false;
            }
            // The last group always ends at the last column, so the list is never empty and the
            // final index is Columns.Count - 1.
            gridMaxIndexes.Add(dataTable.Columns.Count-1);
            return gridMaxIndexes;
        }

        private static void AddRowNumberCell(IGridRow row, int rowNumber, string language) {
            var cell = row.AddCell();
            cell.Paddings.All = GridCellPadding;
            var cellText = cell.AddText() as IText;
            cellText.Style.Font = GetRegularFont(10, language);
            cellText.AddContent(rowNumber.ToString());
            cellText.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Right;
            if (rowNumber % 2 == 0) {
                cell.Background = new Background(GetColorFromRGB(226, 226, 226));
            }
        }

        /// <summary>
        /// Only the data column widths are summed; the row number column is accounted for later, in
        /// GetGridMaxColIndexes.
        /// </summary>
        private static bool NeedsColumnOverflow(ISection section, IDataTable dataTable, VisualizationSettings vizSettings) {
            var totalPageWidth = GetPageWidth(section);
            double gridWidth = 0;
            for (var i = 0; i < dataTable.Columns.Count; ++i) {
                gridWidth += GetColumnWidth(dataTable.GetColumn(i).Name, dataTable.GetColumn(i).Type, vizSettings);
            }
            return gridWidth > totalPageWidth;
        }

        private static void AddCellData(
            IGridRow row, IDataTable dataTable, int rowIdx, int colIdx, PdfReportInfo info) {
            var cell = row.AddCell();
            cell.Paddings.All = GridCellPadding;
            var cellText = cell.AddText() as IText;
            // Data cells use the data language for their font, while titles and headers use the
            // user language.
            cellText.Style.Font = GetRegularFont(10, info.DataLanguage);
            string text = dataTable.GetFormattedValue(rowIdx, colIdx);
            // Example: a 250-character value becomes its first 197 characters plus "...", 200 in
            // all; a value of exactly 200 stays unchanged.
            if (text.Length > MaxStringLength)
            {
                text = text.Substring(0, MaxStringLength - 3) + "...";
            }
            cellText.AddContent(text);
            // Numbers are right-aligned in their cells, while their header labels are centered in
            // AddTableColumn.
            if (dataTable.GetColumn(colIdx).Type == DashboardDataType.Number) {
                cellText.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Right;
            }
            // Rows with odd indexes, the 2nd, 4th and so on, get a light gray background, giving
            // banded rows.
            if (rowIdx % 2 != 0) {
                cell.Background = new Background(GetColorFromRGB(226, 226, 226));
            }
        }

        private static void AddTableColumn(IGrid grid, IDataTable dataTable, int colIdx, PdfReportInfo info, VisualizationSettings vizSettings) {
            var column = dataTable.Columns[colIdx];
            // The grid column width comes from GetColumnWidth, the same value NeedsColumnOverflow
            // and GetGridMaxColIndexes use, so the planned and the actual layout agree.
            var columnWidth = GetColumnWidth(dataTable.GetColumn(colIdx).Name, dataTable.GetColumn(colIdx).Type, vizSettings);
            var gridColumn = grid.AddColumn();
            gridColumn.Width = new FixedWidth(columnWidth);
            var cell = grid.Header.AddCell();
            // A thin black bottom border divides the header labels from the data rows.
            cell.Borders.Bottom = new Border(new Infragistics.Documents.Reports.Graphics.Pen(GetColorFromRGB(0,0,0)));
            cell.Paddings.All = GridCellPadding;
            var cellText = cell.AddText() as IText;
            cellText.Style.Font = GetBoldFont(10, info.DataLanguage);
            cellText.AddContent(dataTable.GetColumn(colIdx).Label);
            cellText.Alignment.Horizontal = column.Type == DashboardDataType.Number ?
                Infragistics.Documents.Reports.Report.Alignment.Center :
                Infragistics.Documents.Reports.Report.Alignment.Left;
        }

        /// <summary>
        /// Returns the column width in points after scaling by 0.7. A width set on the visualization
        /// column of grid settings takes priority. Otherwise the width comes from the type: a String is 200 × 0.7 = 140,
        /// and a DateTime is 180 × 0.7 = 126. Unlisted types scale a 0 width down to 0.
        /// </summary>
        private static int GetColumnWidth(string columnName, DashboardDataType dataType, VisualizationSettings vizSettings) {
            double result = 0;
            const double WIDTH_MULTIPLIER = 0.7;
            // The visualization column is matched by exact column name; non-grid settings, missing
            // columns or no match all lead to the type defaults.
            var vizColumnStyle = (vizSettings as GridVisualizationSettings)?.VisualizationColumns?.FirstOrDefault(x => x.ColumnName == columnName);
            // -1 marks "no configured width"; any configured width of 0 or more is used as is,
            // e.g. 300 becomes 300 × 0.7 = 210.
            result = vizColumnStyle?.Width ?? -1;
            if (result < 0) {
                switch (dataType) {
                    case DashboardDataType.String:
                        result = 200;
                        break;
                    // Number, Date and Time all use 130, which becomes 91 after scaling.
                    case DashboardDataType.Number:
                        result = 130;
                        break;
                    case DashboardDataType.Date:
                        result = 130;
                        break;
                    case DashboardDataType.DateTime:
                        result = 180;
                        break;
                    case DashboardDataType.Time:
                        result = 130;
                        break;
                    default:
                        break;
                }
            }
            // Convert.ToInt32 rounds to the nearest integer rather than cutting off the fraction.
            return Convert.ToInt32(result * WIDTH_MULTIPLIER);
        }

        private static ITable SetUpSectionTitle(
                ISection section,
                string title,
                string subtitle,
                PdfReportInfo info) {
            // The returned table lets callers add more rows, such as a chart image, which
            // KeepSolid then holds together with the title.
            var sectionTitle = section.AddTable();
            sectionTitle.KeepSolid = true;
            sectionTitle.Margins.Top = SmallGap;
            sectionTitle.Margins.Bottom = SmallGap;
            var titleCell = sectionTitle.AddRow().AddCell();
            var titleText = titleCell.AddText();
            titleText.Style.Font = GetBoldFont(30, info.UserLanguage);
            titleText.AddContent(title);
            // A gap of 10 follows the title, and another follows the subtitle when there is one,
            // before the 100 by 5 color line.
            titleCell.AddGap().Height = new FixedHeight(SmallGap);
            if (subtitle != null) {
                var subtitleCell = sectionTitle.AddRow().AddCell();
                var subtitleText = subtitleCell.AddText();
                subtitleText.Style.Font = GetRegularFont(14, info.UserLanguage);
                subtitleText.AddContent(subtitle);
                subtitleCell.AddGap().Height = new FixedHeight(SmallGap);
            }
            var colorLine = sectionTitle.AddRow().AddCell().AddCanvas();
            colorLine.Background = new Background(GetColorFromInt(info.Color));
            colorLine.Width = new FixedWidth(ColorLineWidth);
            colorLine.Height = new FixedHeight(ColorLineHeight);
            return sectionTitle;
        }

        /// <summary>
        /// In landscape, PageSize height and the top and bottom margins are used as the width,
        /// treating the page size as stated for portrait.
        /// </summary>
        private static float GetPageWidth(ISection section) {
            if (section.PageOrientation == PageOrientation.Landscape) {
                return section.PageSize.Height - section.PageMargins.Top - section.PageMargins.Bottom;
            }
            return section.PageSize.Width - section.PageMargins.Left - section.PageMargins.Right;
        }

        /// <summary>
        /// Mirror of GetPageWidth: in landscape the height is taken from PageSize width minus the
        /// left and right margins.
        /// </summary>
        private static float GetPageHeight(ISection section) {
            if (section.PageOrientation == PageOrientation.Landscape) {
                return section.PageSize.Width - section.PageMargins.Left - section.PageMargins.Right;
            }
            return section.PageSize.Height - section.PageMargins.Top - section.PageMargins.Bottom;
        }

        private static Infragistics.Documents.Reports.Graphics.Image CreateReportImage(SKBitmap bitmap) {
            using (var image = SkiaSharp.SKImage.FromBitmap(bitmap)) {
                // The bitmap is encoded as JPEG at quality 100, so any transparency is dropped in
                // the PDF image.
                var data = image.Encode(SkiaSharp.SKEncodedImageFormat.Jpeg, 100).ToArray();
                var reportImage = new Infragistics.Documents.Reports.Graphics.Image(bitmap.Width, bitmap.Height, data);
                // The non-public GetData method of the report image is invoked once through
                // reflection before the image is returned; its result is not used.
                typeof(Infragistics.Documents.Reports.Graphics.Image).GetMethod("GetData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke((object)reportImage, null);
                return reportImage;
            }
        }

        private static Infragistics.Documents.Reports.Graphics.Font GetLightFont(float size, string language) {
            return GetFont(size, language, FONT_STYLE_LIGHT);
        }

        private static Infragistics.Documents.Reports.Graphics.Font GetRegularFont(float size, string language) {
            return GetFont(size, language, FONT_STYLE_REGULAR);
        }

        private static Infragistics.Documents.Reports.Graphics.Font GetBoldFont(float size, string language) {
            return GetFont(size, language, FONT_STYLE_BOLD);
        }

        private static string GetFontFileName(string language, string style) {
            string fontFileName = null;
            // Only the exact code "ja" selects Noto Sans JP, which has no light file, so Light and
            // Regular both map to the regular font there.
            if (language == "ja") {
                if (style == FONT_STYLE_BOLD) {
                    fontFileName = "NotoSansJP-Bold.ttf";
                } else {
                    fontFileName = "NotoSansJP-Regular.ttf";
                }
            } else {
                fontFileName = "Roboto-" + style + ".ttf";
            }
            return fontFileName;
        }

        private static Infragistics.Documents.Reports.Graphics.Font GetFont(float size, string language, string style) {
            // Example key: "en-Bold-30". Language, style and size together must match for a cached
            // font to be reused.
            var cacheKey = language + "-" + style + "-" + size;
            if (_fontCache.ContainsKey(cacheKey)) {
                return (Infragistics.Documents.Reports.Graphics.Font)_fontCache[cacheKey];
            }
            string fileName = GetFontFileName(language, style);
            // Fonts are loaded from manifest resources of the executing assembly under this
            // namespace prefix plus the file name.
            var resourceName = "Infragistics.ReportPlus.DataLayer.Native.PDF." + fileName;
            var fontStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            var result = new Infragistics.Documents.Reports.Graphics.Font(fileName, size, fontStream);
            // Embedding and subsetting put only the glyphs used into the PDF; CID rendering is
            // enabled for the font as well.
            result.Preferences.Embed = true;
            result.Preferences.Subset = true;
            result.Preferences.EnableCIDFontRendering = true;
            _fontCache[cacheKey] = result;
            return result;
        }

        private static int NormalizeColorValue(int colorValue) {
            // Clamps to the byte range, e.g. 300 becomes 255 and -5 becomes 0, so the byte casts
            // below cannot wrap.
            return Math.Max(0, Math.Min(255, colorValue));
        }

        private static Infragistics.Documents.Reports.Graphics.Color GetColorFromRGB(int red, int green, int blue) {
            var r = NormalizeColorValue(red);
            var g = NormalizeColorValue(green);
            var b = NormalizeColorValue(blue);
            return new Infragistics.Documents.Reports.Graphics.Color((byte)r, (byte)g, (byte)b);
        }

        private static Infragistics.Documents.Reports.Graphics.SolidColorBrush GetSolidColorBrushFromRGB(int red, int green, int blue) {
            return new Infragistics.Documents.Reports.Graphics.SolidColorBrush(GetColorFromRGB(red, green, blue));
        }

        private static Infragistics.Documents.Reports.Graphics.Color GetColorFromInt(SkiaSharp.SKColor color) {
            // Copies the red, green and blue channels; the alpha of the SKColor is dropped.
            return new Infragistics.Documents.Reports.Graphics.Color(color.Red, color.Green, color.Blue);
        }

        private static SkiaSharp.SKColor ConvertIntToColor(int color) {
            // Display wants numbers where P=0xAARRGGBB
            var red = (color >> 16) & 0xFF;
            var green = (color >> 8) & 0xFF;
            var blue = color & 0xFF;
            // Example: 0x00112233 gives red 17, green 34 and blue 51; the top byte is ignored and
            // the color is always opaque.
            return new SkiaSharp.SKColor((byte)red, (byte)green, (byte)blue);
        }
    }
}
