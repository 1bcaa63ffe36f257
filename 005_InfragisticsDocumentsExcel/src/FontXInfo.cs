/*
 * Carries a font index from load to save so that it still points at the same font when the saved
 * font list differs. Index 0 stays 0. An index inside the loaded font list is kept as the font
 * object and found again by IndexOf on save. A larger index is kept as an offset past the end of
 * the list.
 */
using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
    #region FontXInfo Class

    #region FontXInfo

    internal class FontXInfo
    {
        private readonly bool _useChartFont;
        private readonly WorkbookFontData _workbookFont;
        private readonly int _offsetValue;

        public FontXInfo(int ifont, WorkbookLoadManager loadManager)
        {
            if (ifont == 0)
            {
                this._useChartFont = true;
            }
            else if (ifont < loadManager.Fonts.Count)
            {
                this._workbookFont = loadManager.Fonts[ifont];
            }
            else
            {
                // With 10 loaded fonts, 12 gives offset 2; with 15 fonts at save time, it is
                // written as 17.
                this._offsetValue = ifont - loadManager.Fonts.Count;
            }
        }

        public ushort GetIFontValue(WorkbookSaveManager saveManager)
        {
            if (this._useChartFont)
            {
                return 0;
            }

            if (this._workbookFont != null)
            {
                int index = saveManager.Fonts.IndexOf(this._workbookFont);
                return (ushort)index;
            }

            return (ushort)(this._offsetValue + saveManager.Fonts.Count);
        }

        public WorkbookFontData WorkbookFont
        {
            get { return this._workbookFont; }
        }
    }

    #endregion // FontXInfo

    #endregion // FontXInfo Class
}
