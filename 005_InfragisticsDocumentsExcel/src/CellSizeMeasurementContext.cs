/*
 * Measures cell text for auto-fitting column widths and row heights, using a text metrics provider
 * and converting between pixels and twips through the workbook. Results are cached per format.
 * Default row heights and the size of a single "0" go in dictionaries whose entries are never
 * removed. Unwrapped text widths go in a two-level LFU cache of up to 20 formats with up to 500
 * strings each. Wrapped text goes through MeasureWrappedText, which searches for a width that fits
 * the text into the lines visible at the current row height. Row heights round the measured text
 * to whole lines and scale by the format's default row height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Infragistics.Collections;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
    class CellSizeMeasurementContext
    {
        private readonly Dictionary<WorksheetCellFormatData, double> _defaultRowHeightsForFont = new Dictionary<WorksheetCellFormatData, double>();
        private readonly TextMetricsProviderBase _metricsProvider;
        private readonly Dictionary<WorksheetCellFormatData, Size> _singleLineSizesByFont = new Dictionary<WorksheetCellFormatData, Size>();
        private readonly Workbook _workbook;
        /// <summary>
        /// Despite its name, this cache holds only unwrapped widths, keyed by format and then by
        /// cell text; wrapped measurements are never cached.
        /// </summary>
        private readonly LfuCache<WorksheetCellFormatData, LfuCache<string, double>> _wrappedTexts = new LfuCache<WorksheetCellFormatData, LfuCache<string, double>>(20, null);

        public CellSizeMeasurementContext(Workbook workbook, TextMetricsProviderBase metricsProvider)
        {
            _workbook = workbook;
            _metricsProvider = metricsProvider;
        }

        public double GetAutoFitWidth(WorksheetCellFormatData format, string cellText, int rowHeightInTwips, int columnWidthInPixels)
        {
            bool wrapText = format.ComputedWrapText;

            // Both branches need the break count: the wrapped path uses it to choose its search
            // strategy and the unwrapped path pads the width for it.
            int crlfCount = GetCrlfCount(cellText);
            if (wrapText)
            {
                // The column width is clamped to at least 1, so a zero or negative width still
                // gives a positive starting constraint.
                return MeasureWrappedText(format, cellText, rowHeightInTwips, Math.Max(columnWidthInPixels, 1), crlfCount);
            }
            else
            {
                LfuCache<string, double> autoFitWidthsForFormat = _wrappedTexts[format];
                double width = autoFitWidthsForFormat != null ? autoFitWidthsForFormat[cellText] : 0;
                // A width of 0, whether missing or stored, is treated as not cached and the text
                // is measured again.
                if (width == 0)
                {
                    width = _metricsProvider.MeasureText(format, cellText, null, true, crlfCount > 0).Width;

                    if (autoFitWidthsForFormat == null)
                    {
                        autoFitWidthsForFormat = new LfuCache<string, double>(500, null);
                        _wrappedTexts.Add(format, autoFitWidthsForFormat);
                    }
                    // The cached width excludes the line-break padding added below, which is
                    // reapplied on every call.
                    autoFitWidthsForFormat.Add(cellText, width);
                }

                if (crlfCount > 0)
                {
                    // Adds 8 per counted break; for "a\r\nb" the count is 1, so 8 is added.
                    width += crlfCount * 8;
                }
                
                return width;
            }
        }

        public int GetDefaultRowHeightInTwips(WorksheetCellFormatData format)
        {
            double res;
            // Shares the default-row-height cache with MeasureRowHeight, so either method may fill
            // an entry that the other then reads.
            if (!_defaultRowHeightsForFont.TryGetValue(format, out res))
            {
                res = _metricsProvider.GetDefaultRowHeight(format);
                _defaultRowHeightsForFont.Add(format, res);
            }

            // The cast truncates the converted twips, whereas GetHeightInTwips rounds up.
            return (int)Workbook.ConvertPixelsToTwips(_workbook, res, true);
        }

        public int GetHeightInTwips(WorksheetCellFormatData format, string cellText, int columnWidth)
        {
            double height = this.GetHeightInPixels(format, cellText, columnWidth);
            // Rounding up keeps a fractional twip from making the row shorter than the measured
            // text.
            return (int)Math.Ceiling(Workbook.ConvertPixelsToTwips(_workbook, height, true));
        }

        private static int GetCrlfCount(string text)
        {
            // Every '\r' counts once, and a '\n' counts only when it does not directly follow
            // '\r', so a "\r\n" pair counts as one break. "a\r\nb\nc" gives 2, and "\n\r" also
            // gives 2. A null string throws at the first IndexOf.
            int res = 0;

            int pos = -1;
            while ((pos = text.IndexOf('\r', pos + 1)) >= 0)
            {
                ++res;
            }

            pos = -1;
            while ((pos = text.IndexOf('\n', pos + 1)) >= 0)
            {
                if (pos == 0 || text[pos - 1] != '\r')
                {
                    ++res;
                }
            }

            return res;
        }

        private double GetHeightInPixels(WorksheetCellFormatData format, string cellText, int columnWidth)
        {
            try
            {
                return this.MeasureRowHeight(format, cellText, columnWidth);
            }
            catch (Exception)
            {
                // Any exception from measuring falls back to a fixed height of 20 instead of
                // reaching the caller.
                return 20;
            }
        }

        private Size GetSingleLineSize(WorksheetCellFormatData format)
        {
            Size res;
            if (!_singleLineSizesByFont.TryGetValue(format, out res))
            {
                // A single "0" measured without a size constraint gives the height of one line in
                // this format; the wrapped search divides by this height to count lines.
                res = _metricsProvider.MeasureText(format, "0", null, true, false);
                _singleLineSizesByFont.Add(format, res);
            }

            return res;
        }

        private double MeasureRowHeight(WorksheetCellFormatData format, string text, int width)
        {
            double rowHeight;
            if (!_defaultRowHeightsForFont.TryGetValue(format, out rowHeight))
            {
                rowHeight = _metricsProvider.GetDefaultRowHeight(format);
                _defaultRowHeightsForFont.Add(format, rowHeight);
            }

            Size singleLineSize = GetSingleLineSize(format);
            // The width is constrained to the column and the height is left unbounded, so the
            // measured height covers every wrapped line.
            Size measuredSize = _metricsProvider.MeasureText(format, text, new Size(width, Int32.MaxValue), true, false);

            // For a measured height of 38, a one-line height of 15 and a default row height of 20:
            // 38 / 15 ≈ 2.53 rounds to 3 lines, giving 60.
            return RoundToIntegralLineRowHeight(measuredSize.Height, singleLineSize.Height, rowHeight);
        }

        private double MeasureWrappedText(WorksheetCellFormatData format, string text, int rowHeightInTwips, int columnWidthInPixels, int crlfCount)
        {
            // The available height is the current row height in pixels, so the search looks for a
            // width that fits the text inside the lines the row already shows.
            double rowHeight = Workbook.ConvertTwipsToPixels(_workbook, rowHeightInTwips, true, false);
            int width = columnWidthInPixels;

            Size availableSize = new Size(width, (int)MathUtilities.MidpointRoundingAwayFromZero(rowHeight));
            
            int singleLineHeight = this.GetSingleLineSize(format).Height;
            // visibleLines can be fractional; for example, a 40-pixel row with 15-pixel lines
            // gives about 2.67, and the line-count equality tests below then never match.
            double visibleLines = rowHeight / singleLineHeight;

            // If this column-width measurement fits the row height, its width is returned
            // unchanged.
            Size measureSize = _metricsProvider.MeasureText(format, text, availableSize, true, false);

            
            // if the text will need more than one line, try to estimate the possible width more accurately

            int lines = measureSize.Height / singleLineHeight;
            if (measureSize.Height > rowHeight)
            {
                // without explicit line breaks, measure with infinite width first:
                if (crlfCount == 0)
                {
                    // Measuring at unlimited width gives the whole text's single-line width; when
                    // no more than one line is visible, this is the width returned.
                    availableSize.Width = Int32.MaxValue;
                    measureSize = _metricsProvider.MeasureText(format, text, availableSize, true, false);


                    // when more than one line is visible, this will make the height fit in the visible lines
                    if (visibleLines > 1.0)
                    {
                        // The starting guess spreads that width over the visible lines, so 300
                        // over 3 visible lines starts at 100. The loop then widens by 2 until the
                        // measured height fits the row. The value returned is the last measured
                        // width, not the counter.
                        width = (int)Math.Ceiling(measureSize.Width / (float)visibleLines);
                        
                        do
                        {
                            availableSize.Width = width;
                            measureSize = _metricsProvider.MeasureText(format, text, availableSize, true, false);


                            //measure enough to fit all lines
                            width += 2;
                        } while (measureSize.Height > rowHeight);
                    }

                }
                else
                {
                    // With explicit breaks the text needs at least crlfCount + 1 lines; if that
                    // exceeds the visible lines, no search is done and the column-width
                    // measurement is returned.
                    int lines2 = crlfCount + 1;
                    if (lines2 <= visibleLines)
                    {
                        //see if the text fits with infinite width. In this case the width will
                        //be in between the column width and infinite
                        availableSize.Width = Int32.MaxValue;
                        measureSize = _metricsProvider.MeasureText(format, text, availableSize, true, false);
                        // When the break count exactly equals the visible lines, the
                        // unlimited-width measurement is returned, since each explicit line then
                        // occupies one line.
                        if (lines2 != visibleLines)
                        {
                            // do a binary search on the width

                            //as we found the interval of force wrapped lines we need to find the 
                            //narrowest width which fits
                            int minWidth = width;
                            // The search runs between the column width and the unlimited-width
                            // result. Too few lines means the width is too wide, so the upper
                            // bound drops; too many means it is too narrow, so the lower bound
                            // rises; an exact match ends the search.
                            int maxWidth = (int)MathUtilities.MidpointRoundingAwayFromZero(measureSize.Width);
                            lines = measureSize.Height / singleLineHeight;
                            while (minWidth <= maxWidth)
                            {
                                width = minWidth + (maxWidth - minWidth) / 2;
                                availableSize.Width = width;
                                measureSize = _metricsProvider.MeasureText(format, text, availableSize, true, false);
                                lines = measureSize.Height / singleLineHeight;
                                if (lines < visibleLines)
                                {
                                    maxWidth = width - 1;
                                }
                                else if (lines > visibleLines)
                                {
                                    minWidth = width + 1;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // try narrower widths while the line count stays the same
                            for (int width2 = (int)MathUtilities.MidpointRoundingAwayFromZero(measureSize.Width) - 1; width2 > minWidth; width2 -= 2)
                            {
                                // Steps down by 2 from just under the last measured width, keeping
                                // each narrower measurement while the line count still equals the
                                // visible lines, and stops at the first change or once minWidth is
                                // reached.
                                availableSize.Width = width2;
                                Size measureSize2 = _metricsProvider.MeasureText(format, text, availableSize, true, false);
                                lines = measureSize2.Height / singleLineHeight;
                                if (lines != visibleLines)
                                {
                                    break;
                                }
                                measureSize = measureSize2;
                            }
                        }
                    }
                }
            }

            return measureSize.Width;
        }

        private static double RoundToIntegralLineRowHeight(double textHeight, double singleLineHeight, double singleLineRowHeight)
        {
            // Math.Round rounds half to even, so exactly 2.5 lines rounds to 2.
            return Math.Round(textHeight / singleLineHeight) * singleLineRowHeight;
        }
    }
}
