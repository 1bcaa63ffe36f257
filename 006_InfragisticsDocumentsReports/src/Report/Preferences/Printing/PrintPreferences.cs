/*
 * Holds the printing options: paper size, paper orientation and whether to fit content to the
 * margins.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.Printing
{
    class PrintPreferences : IPrintPreferences
    {
        PaperSize _paperSize;
        PaperOrientation _paperOrientation;
        bool _fitToMargins;

        /// <summary>
        /// Both enums start at their Default member. FitToMargins is not set here, so it starts
        /// false.
        /// </summary>
        public PrintPreferences()
        {
            _paperSize = PaperSize.Default;
            _paperOrientation = PaperOrientation.Default;
        }
        #region IPrintPreferences Members

        /// <summary>
        /// This is a plain stored flag, and setting it does not change size or orientation. The
        /// other two setters likewise accept any enum value without checks.
        /// </summary>
        public bool FitToMargins
        {
            get
            {
                return _fitToMargins;
            }
            set
            {
                _fitToMargins = value;
            }
        }

        public PaperOrientation PaperOrientation
        {
            get
            {
                return _paperOrientation;
            }
            set
            {
                _paperOrientation = value;
            }
        }

        public PaperSize PaperSize
        {
            get
            {
                return _paperSize;
            }
            set
            {
                _paperSize = value;
            }
        }

        #endregion
    }
}
