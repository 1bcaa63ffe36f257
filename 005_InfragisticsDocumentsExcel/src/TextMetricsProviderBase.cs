/*
 * Base class for objects that measure text and default row heights for a workbook's cell formats.
 * Subclasses supply MeasureText and GetDefaultRowHeight, while the base keeps the workbook and
 * rescales sizes from the process DPI to the workbook's screen DPI. By default a provider is not a
 * display provider, adds no underline height and frees nothing on Dispose.
 */
using System;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
    internal abstract class TextMetricsProviderBase : IDisposable
    {
        protected readonly Workbook _workbook;

        public virtual bool IsDisplayProvider
        {
            get { return false; }
        }

        public abstract double GetDefaultRowHeight(WorksheetCellFormatData format);

        public virtual double GetUnderlineHeight(WorksheetCellFormatData format)
        {
            return 0;
        }

        /// <summary>
        /// Only the two accounting underline styles return true; plain single and double underlines
        /// do not.
        /// </summary>
        public static bool ShouldAddUnderlineHeight(FontUnderlineStyle underlineStyle)
        {
            return underlineStyle == FontUnderlineStyle.SingleAccounting ||
                underlineStyle == FontUnderlineStyle.DoubleAccounting;
        }

        public abstract Size MeasureText(WorksheetCellFormatData format, string text, Size? proposedSize = null, bool scaleForDpi = true, bool forceSingleLine = false);

        /// <summary>
        /// Each axis is scaled separately, and only when its screen DPI differs from the process
        /// DPI. For example, 144 against 96 turns a width of 11 into 16.5, which rounds away from
        /// zero to 17.
        /// </summary>
        public void ScaleForDpi(ref Size size)
        {
            double xDpi = Workbook.GetScreenDpi(_workbook, false);
            if (xDpi != Workbook.ProcessDpi.Width)
            {
                double scale = xDpi / Workbook.ProcessDpi.Width;
                size.Width = (int)MathUtilities.MidpointRoundingAwayFromZero((double)size.Width * scale);
            }

            double yDpi = Workbook.GetScreenDpi(_workbook, true);
            if (yDpi != Workbook.ProcessDpi.Height)
            {
                double scale = yDpi / Workbook.ProcessDpi.Height;
                size.Height = (int)MathUtilities.MidpointRoundingAwayFromZero((double)size.Height * scale);
            }
        }

        #region Constructor

        protected TextMetricsProviderBase(Workbook workbook)
        {
            _workbook = workbook;
        }

        #endregion Constructor

        #region IDisposable Implementation

        /// <summary>
        /// Called to dispose the provider resources.
        /// </summary>
        public virtual void Dispose()
        {
        }

        #endregion IDisposable Implementation
    }
}
