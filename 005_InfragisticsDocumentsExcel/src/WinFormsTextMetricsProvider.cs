using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Versioning;
using DrawingFont = System.Drawing.Font;
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Measures through GDI+ and, on Windows, GDI on a 1x1 bitmap's Graphics. Fonts are cached per
    /// format. Dispose releases the graphics, the bitmap and every cached font.
    /// </summary>
    [SupportedOSPlatform("windows")]
    internal class WinFormsTextMetricsProvider : TextMetricsProviderBase
    {
        /// <summary>
        /// Lower bound applied only by the managed row-height estimate. The GDI path has no
        /// minimum.
        /// </summary>
        private const int MinRowHeight = 7;
        /// <summary>
        /// Stands for "no proposed size". MeasureTextSafe compares against it to decide whether a
        /// single character is averaged.
        /// </summary>
        private static readonly Size MaxSize = new Size(int.MaxValue, int.MaxValue);

        [Flags]
        private enum TextFormatFlags
        {
            WordBreak = 0x0010,
            SingleLine = 0x0020,
            NoPadding = 0x10000000,
        }

        #region Member Variables


        /// <summary>
        /// Fonts stay cached for the provider's lifetime and are disposed only in Dispose.
        /// </summary>
        private readonly Dictionary<WorksheetCellFormatData, DrawingFont> _cachedFonts;
        private readonly Graphics _graphics;
        private readonly Bitmap _tempBitmap;
        private readonly bool _isDisplayProvider;
        private float _fontSizeScaleFactor;

        #endregion Member Variables

        #region Constructor

        public WinFormsTextMetricsProvider(Workbook workbook, bool isForDisplay = false, float fontScaleFactor = 1.0f)
            : base(workbook)
        {
            _cachedFonts = new Dictionary<WorksheetCellFormatData, DrawingFont>();

            _isDisplayProvider = isForDisplay;
            _fontSizeScaleFactor = fontScaleFactor;

            // This consumes fewer GDI handles and doesn't leak handles.
            _tempBitmap = new Bitmap(1, 1);
            // Measurements use the resolution of this bitmap-backed Graphics.
            _graphics = Graphics.FromImage(_tempBitmap);
        }

        #endregion Constructor

        #region Methods


        #region Private Methods


        /// <summary>
        /// Disposes of resources consumed.
        /// </summary>
        public override void Dispose()
        {
            _graphics.Dispose();
            _tempBitmap.Dispose();

            foreach (var font in _cachedFonts.Values)
            {
                font.Dispose();
            }
        }

        /// <summary>
        /// Gets the cached font or creates a new one.
        /// </summary>
        /// <param name="format">Format</param>
        /// <returns>The cached font</returns>
        internal DrawingFont GetFont(WorksheetCellFormatData format)
        {
            DrawingFont font;
            if (!this._cachedFonts.TryGetValue(format, out font))
            {
                // FontHeightResolved is in twips, so dividing by 20 gives points. For example, 220
                // gives 11 pt, then multiplied by the scale factor.
                font = Utilities.CreateFont(format.FontNameResolved,
                    format.FontHeightResolved / 20f * _fontSizeScaleFactor, format.FontBoldResolved,
                    format.FontItalicResolved,
                    format.FontStrikeoutResolved,
                    format.FontUnderlineStyleResolved);
                this._cachedFonts.Add(format, font);
            }
            return font;
        }


        [SecuritySafeCritical]
        public override double GetDefaultRowHeight(WorksheetCellFormatData format)
        {
            var font = GetFont(format);
            var addUnderlineHeight = ShouldAddUnderlineHeight(format.FontUnderlineStyleResolved);

            // GDI is used only on Windows. A security, missing-DLL or argument exception from the
            // native path falls back to the managed estimate.
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return GetMeasuredRowHeightSafe(font, addUnderlineHeight);
            }

            try
            {
                return GetMeasuredRowHeightUnsafe(font, addUnderlineHeight);
            }
            catch (SecurityException)
            {
                return GetMeasuredRowHeightSafe(font, addUnderlineHeight);
            }
            catch (DllNotFoundException)
            {
                return GetMeasuredRowHeightSafe(font, addUnderlineHeight);
            }
            catch (ArgumentException)
            {
                return GetMeasuredRowHeightSafe(font, addUnderlineHeight);
            }
        }

        private double GetMeasuredRowHeightSafe(DrawingFont font, bool addUnderlineHeight)
        {
            var fontFamily = font.FontFamily;

            var emHeight = fontFamily.GetEmHeight(font.Style);
            var lineSpacingToAdd = fontFamily.GetLineSpacing(font.Style);
            var fontHeight = font.GetHeight(_graphics);

            // This matches what seems to be performed in Excel as much as we can tell:

            // First of all it seems like the height is ascent + descent.
            // On top of that it's taking the external leading in the font metrics
            // and making the row height larger by it by a portion.
            // To determine the portion of external leading it uses the difference
            // of (ascent + descent) and Line Spacing divided by 2 (ie, sort of an average of the two)

            // This double calculation of the line spacing
            // is to handle the scaling properly since GetHeight is DPI
            // dependent.
            double lineSpacingToAddAdjusted = fontHeight * lineSpacingToAdd / emHeight;
            // For example, emHeight 2048, line spacing 2500 and fontHeight 15 give 15 * 2500 /
            // 2048 ≈ 18.31, so the height is (15 + 18.31) / 2 ≈ 16.65.
            var height = (fontHeight + lineSpacingToAddAdjusted) / 2;

            if (addUnderlineHeight)
            {
                height += GetUnderlineHeightSafe(font);
            }

            // The result is never below 7 and is not rounded, unlike the whole-pixel GDI result.
            return Math.Max(MinRowHeight,  height);
        }

        /// <summary>
        /// Measures the height of a row of text based on the specified format.
        /// </summary>
        /// <param name="font">Font</param>
        /// <param name="addUnderlineHeight">whether to add the underline height of not</param>
        [SecurityCritical]
        private int GetMeasuredRowHeightUnsafe(DrawingFont font, bool addUnderlineHeight)
        {
            NativeWindowMethods.TEXTMETRIC tm;
            int underlineHeight = 0;

            IntPtr hdc = IntPtr.Zero;
            IntPtr prevObjHandle = IntPtr.Zero;
            IntPtr fontHandle = IntPtr.Zero;

            try
            {
                // The handles are released in reverse order in finally. The previous object is
                // reselected before the font handle is deleted, because a GDI object must not be
                // deleted while it is selected into a DC.
                hdc = _graphics.GetHdc();
                fontHandle = font.ToHfont();
                prevObjHandle = NativeWindowMethods.SelectObjectApi(hdc, fontHandle);
                NativeWindowMethods.GetTextMetricsApi(hdc, out tm);

                if (addUnderlineHeight)
                {
                    NativeWindowMethods.OUTLINETEXTMETRIC outlineMetrics;
                    NativeWindowMethods.GetOutlineTextMetricsApi(hdc, out outlineMetrics);

                    // let's triple the height since the text has a top & bottom spacing (2px) and the border is 1 px
                    underlineHeight = outlineMetrics.otmsUnderscoreSize * 3;
                }
            }
            finally
            {
                if (prevObjHandle != IntPtr.Zero && hdc != IntPtr.Zero)
                {
                    NativeWindowMethods.SelectObjectApi(hdc, prevObjHandle);
                }

                if (fontHandle != IntPtr.Zero)
                {
                    NativeWindowMethods.DeleteObjectApi(fontHandle);
                }
                if (hdc != IntPtr.Zero)
                {
                    _graphics.ReleaseHdc();
                }
            }

            // This matches what seems to be performed in Excel as much as we can tell:

            // First of all it seems like the height is ascent + descent.
            // On top of that it's taking the external leading in the font metrics
            // and making the row height larger by it by a portion.
            // To determine the portion of external leading it uses the difference
            // of (ascent + descent) and Line Spacing divided by 2 (ie, sort of an average of the two)
            var externalLeading = Math.Max(1, tm.tmExternalLeading);
            // External leading is at least 1 and forced odd: 0 gives 1, 2 gives 1, 4 gives 3, and
            // 3 stays 3.
            if (externalLeading % 2 == 0)
            {
                --externalLeading;
            }

            // Descent counts as at least 2. For example, ascent 15, descent 4, leading 1 and
            // internal leading 3 give 15 + 8 + 1 - 3 = 21.
            var rowHeight = tm.tmAscent + 2* Math.Max(2, tm.tmDescent) + externalLeading - tm.tmInternalLeading;
            // Add the underline height to the row height if needed.
            if (addUnderlineHeight)
            {
                rowHeight += underlineHeight;
            }
            return rowHeight;
        }


        public override double GetUnderlineHeight(WorksheetCellFormatData format)
        {
            var font = GetFont(format);
            return GetUnderlineHeight(font);
        }

        private double GetUnderlineHeight(DrawingFont font)
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return GetUnderlineHeightSafe(font);
            }

            try
            {
                // Any exception from the native path falls back to the managed estimate below.
                return GetUnderlineHeightUnsafe(font);
            }
            catch
            {
            }

            return GetUnderlineHeightSafe(font);
        }

        [SecurityCritical]
        private double GetUnderlineHeightUnsafe(DrawingFont font)
        {
            IntPtr hdc = IntPtr.Zero;
            IntPtr prevObjHandle = IntPtr.Zero;
            IntPtr fontHandle = IntPtr.Zero;

            try
            {
                hdc = _graphics.GetHdc();
                fontHandle = font.ToHfont();
                prevObjHandle = NativeWindowMethods.SelectObjectApi(hdc, fontHandle);

                NativeWindowMethods.OUTLINETEXTMETRIC outlineMetrics;
                NativeWindowMethods.GetOutlineTextMetricsApi(hdc, out outlineMetrics);

                // The value is returned from inside try, and finally still restores the previous
                // object and releases both handles.
                return outlineMetrics.otmsUnderscoreSize * 3;
            }
            finally
            {
                if (prevObjHandle != IntPtr.Zero && hdc != IntPtr.Zero)
                {
                    NativeWindowMethods.SelectObjectApi(hdc, prevObjHandle);
                }

                if (fontHandle != IntPtr.Zero)
                {
                    NativeWindowMethods.DeleteObjectApi(fontHandle);
                }

                if (hdc != IntPtr.Zero)
                {
                    _graphics.ReleaseHdc();
                }
            }
        }

        private double GetUnderlineHeightSafe(DrawingFont font)
        {
            // For example, line spacing 2600 gives a relationship of 20. A font Height of 30 gives
            // 1.5, rounded to 2, times 3 = 6. A Height of 18 gives 0.9, raised to 1, times 3 = 3.
            var relationship = (double)font.FontFamily.GetLineSpacing(font.Style) / 130;
            var underlineThickness = Math.Max(1, font.Height / relationship);

            return MathUtilities.MidpointRoundingAwayFromZero(underlineThickness) * 3;
        }

        public override bool IsDisplayProvider
        {
            get { return this._isDisplayProvider; }
        }

        /// <summary>
        /// Measures the specified text with the font of the specified format.
        /// </summary>
        public override Size MeasureText(WorksheetCellFormatData format, string text, Size? proposedSize = null, bool scaleForDpi = true, bool forceSingleLine = false)
        {
            var flags = TextFormatFlags.NoPadding | TextFormatFlags.WordBreak;
            if (forceSingleLine)
                flags |= TextFormatFlags.SingleLine;
            DrawingFont font = this.GetFont(format);
            Size measuredSize = MeasureTextCore(this._graphics, text, font, flags, proposedSize);
            if (ShouldAddUnderlineHeight(format.FontUnderlineStyleResolved))
            {
                // The underline height is truncated to whole pixels and added before DPI scaling.
                measuredSize.Height += (int)GetUnderlineHeight(font);
            }

            if (scaleForDpi)
            {
                this.ScaleForDpi(ref measuredSize);
            }

            return measuredSize;
        }
        private static Size MeasureTextCore(Graphics graphics, string text, DrawingFont font, TextFormatFlags flags, Size? proposedSize = null)
        {
            // Without a proposed size, layout is unbounded, which also enables single-character
            // averaging.
            var size = proposedSize ?? MaxSize;
            return MeasureTextSafe(graphics, text, font, size, flags);
        }


        private static Size MeasureTextSafe(Graphics graphics,
                                            string text,
                                            DrawingFont font,
                                            Size proposedSize,
                                            TextFormatFlags flags,
                                            bool averageSingleCharacterMeasurements = true)
        {
            // Empty text reports width 0 and the height of "0". Averaging is turned off for that
            // measurement.
            if (text.Length == 0)
            {
                // For an empty string we'll measure the height of "0" and report a width of 0
                var characterSize = MeasureTextSafe(graphics, "0", font, proposedSize, flags, false);
                return new Size(0, characterSize.Height);
            }

            if (averageSingleCharacterMeasurements &&
                text.Length == 1 &&
                proposedSize == MaxSize)
            {
                // If we're passed a character we'll measure 10 of them and take an average. This helps us agree with the values
                // returned by the formatter. Now we only apply this logic where we expect equal proposed widths (specified above)
                Size optDrawingSize = MeasureTextSafe(graphics, new string(text[0], 10), font, proposedSize, flags, false);
                // For example, ten characters measuring 73 px give 73 / 10 = 7; integer division
                // truncates.
                return new Size(optDrawingSize.Width / 10, optDrawingSize.Height);
            }

            if ((flags & TextFormatFlags.SingleLine) != 0)
            {
                // unlike GDI+ version, GDI strips out carriage returns and newlines so we have to do it as well otherwise
                // measuring fails if there is text <CR> <LF> text in the string because the override is language sensitive
                text = text.Replace("\r", string.Empty);
                text = text.Replace("\n", string.Empty);
                if (!Infragistics.Documents.Core.StringUtilities.IsNls)
                {
                    text = text.Replace("\r\n", string.Empty);
                }
            }

            StringFormat sf = new StringFormat();
            if ((flags & TextFormatFlags.SingleLine) != 0)
            {
                sf.FormatFlags |= StringFormatFlags.NoWrap;
            }
            // A single range spans the whole text, so regions holds one entry whose bounds cover
            // all of it.
            sf.SetMeasurableCharacterRanges(new[]{new CharacterRange(0, text.Length)});
            SizeF layoutSize = new SizeF(proposedSize.Width, proposedSize.Height);

            var regions = graphics.MeasureCharacterRanges(text, font, new RectangleF(PointF.Empty, layoutSize), sf);

            try
            {
                var rect = regions[0].GetBounds(graphics);
                // Ceiling rounds partial pixels up. For example, 12.1 becomes 13.
                return new Size((int)Math.Ceiling(rect.Width), (int)Math.Ceiling(rect.Height));
            }
            finally
            {
                // The regions are disposed even when GetBounds throws.
                for (int i = 0; i < regions.Length; i++)
                {
                    regions[i].Dispose();
                }
            }
        }

        #endregion Private Methods

        #endregion Methods
    }
}
#pragma warning restore 1591
