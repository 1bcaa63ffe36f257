/*
 * Measures row heights, underline heights and text sizes for worksheet cell formats, using
 * SkiaSharp font metrics and RichTextKit layout. Each method converts the format's twip font
 * height to pixels by dividing by 15. Every call resolves the font name, falling back to Calibri
 * when it is empty, and builds its own typeface and font, which are disposed at the end of the
 * call; nothing is cached between calls. Underline height is three times the font's underline
 * thickness, and it is added to row heights and measured text when the base class says the
 * underline style needs it.
 */
using System;
using System.Drawing;
using SkiaSharp;
using Topten.RichTextKit;

namespace Infragistics.Documents.Excel
{
    internal class RichTextKitTextMetricsProvider : TextMetricsProviderBase
    {
        public RichTextKitTextMetricsProvider(Workbook workbook)
            : base(workbook)
        {
        }

        /// <summary>
        /// 1440 twips per inch over 96 pixels per inch gives 15; for example, an 11 pt font stored
        /// as 220 twips becomes a 14.67 px Skia font size.
        /// </summary>
        private double TwipsPerPixel => 15; // TwipsPerInch / 96

        private string GetResolvedFontName(WorksheetCellFormatData format)
        {
            var fontName = format.FontNameResolved;
            // Excel itself seems to fallback to Calibri when it can't find a font
            if (string.IsNullOrEmpty(fontName))
            {
                fontName = "Calibri";
            }

            return fontName;
        }

        public override double GetDefaultRowHeight(WorksheetCellFormatData format)
        {
            var fontName = GetResolvedFontName(format);
            var addUnderlineHeight = ShouldAddUnderlineHeight(format.FontUnderlineStyleResolved);
            float height;
            using var familyMatch = SKTypeface.FromFamilyName(fontName);
            using var font = new SKFont(familyMatch, (float)(format.FontHeightResolved / TwipsPerPixel));
            var metrics = font.Metrics;
            // Skia reports Top above the baseline as a negative value, so the absolute difference
            // is the full extent; for example, Top -15.2 and Bottom 4.1 give 19.3, which rounds to
            // 19.
            var heightDelta = Math.Abs(metrics.Top - metrics.Bottom);
            height = (float)MathUtilities.MidpointRoundingAwayFromZero(heightDelta);
            if (addUnderlineHeight)
            {
                height += GetUnderlineHeight(font);
            }

            return height;
        }

        public override double GetUnderlineHeight(WorksheetCellFormatData format)
        {
            var fontName = GetResolvedFontName(format);
            using var familyMatch = SKTypeface.FromFamilyName(fontName);
            using var font = new SKFont(familyMatch, (float)(format.FontHeightResolved / TwipsPerPixel));
            return GetUnderlineHeight(font);
        }

        private float GetUnderlineHeight(SKFont font)
        {
            // When the font reports no underline thickness, 1 pixel is assumed, so the underline
            // height comes out as 3.
            float singleLineThickness = font.Metrics.UnderlineThickness ?? 1;
            return singleLineThickness * 3;
        }

        public override Size MeasureText(WorksheetCellFormatData format, string text, Size? proposedSize = null, bool scaleForDpi = true, bool forceSingleLine = false)
        {
            var fontName = GetResolvedFontName(format);
            Size measuredSize;
            // A lone "0" is measured with the paint's advance width and the font's top-to-bottom
            // extent rather than with RichTextKit layout.
            if (text == "0")
            {
                using var familyMatch = SKTypeface.FromFamilyName(fontName);
                using var font = new SKFont(familyMatch, (float)(format.FontHeightResolved / TwipsPerPixel));
                using var paint = new SKPaint(font);
                float charWidth = paint.MeasureText(text);
                var metrics = font.Metrics;
                var charHeight = Math.Abs(metrics.Top - metrics.Bottom);
                measuredSize = new Size((int)MathUtilities.MidpointRoundingAwayFromZero(charWidth), (int)MathUtilities.MidpointRoundingAwayFromZero(charHeight));
            }
            else
            {
                // Null text is measured as an empty string so the string calls below do not fail.
                if (text == null)
                {
                    text = string.Empty;
                }

                // Excel itself seems to trim rows that end in linebreak
                if (forceSingleLine)
                {
                    // Removes every CR and LF, so the text is laid out as one line.
                    text = text.Replace("\r", "");
                    text = text.Replace("\n", "");
                    text = text.Replace("\r\n", "");
                }
                else if (text.EndsWith("\r\n") || text.EndsWith("\n"))
                {
                    // The appended space gives the line after a trailing break a character, so
                    // layout counts that line in the height.
                    text += " ";
                }

                var rtRun = new RichString()
                .FontFamily(fontName)
                .FontSize((float)(format.FontHeightResolved / TwipsPerPixel))
                .FontItalic(format.FontItalicResolved == ExcelDefaultableBoolean.True)
                .Bold(format.FontBoldResolved == ExcelDefaultableBoolean.True)
                .Underline(format.FontUnderlineStyleResolved == FontUnderlineStyle.None ? Topten.RichTextKit.UnderlineStyle.None : Topten.RichTextKit.UnderlineStyle.Solid)
                .Add(text);
                if (proposedSize.HasValue)
                {
                    // Only the proposed width is used, as a wrap limit; the proposed height is
                    // ignored.
                    rtRun.MaxWidth = (float)proposedSize.Value.Width;
                }
                // Adding 0.1 before rounding lifts values just under a half upward; for example,
                // 12.4 becomes 12.5 and rounds to 13.
                measuredSize = new Size((int)MathUtilities.MidpointRoundingAwayFromZero(rtRun.MeasuredWidth + 0.1), (int)MathUtilities.MidpointRoundingAwayFromZero(rtRun.MeasuredHeight + 0.1));
            }

            if (ShouldAddUnderlineHeight(format.FontUnderlineStyleResolved))
            {
                // The underline height is truncated to a whole pixel before it is added.
                measuredSize.Height += (int)GetUnderlineHeight(format);
            }

            if (scaleForDpi)
            {
                this.ScaleForDpi(ref measuredSize);
            }

            return measuredSize;
        }
    }
}
