/*
 * Holds five on/off flags for how a PDF viewer presents the document: hiding the toolbar, the menu
 * bar or the window UI, and fitting or centering the window. The class has no constructor, so
 * every flag starts false, and each setter stores its value without checks.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    class Viewer : IViewer
    {
        #region Member Variables

        bool
            _hideToolbar,
            _hideMenubar,
            _hideWindowUI,
            _fitWindow,
            _centerWindow;
        #endregion Member Variables

        #region IViewer Members

        public bool CenterWindow
        {
            get { return _centerWindow; }
            set { _centerWindow = value; }
        }

        public bool FitWindow
        {
            get { return _fitWindow; }
            set { _fitWindow = value; }
        }

        public bool HideMenubar
        {
            get { return _hideMenubar; }
            set { _hideMenubar = value; }
        }

        public bool HideToolbar
        {
            get { return _hideToolbar; }
            set { _hideToolbar = value; }
        }

        public bool HideWindowUI
        {
            get { return _hideWindowUI; }
            set { _hideWindowUI = value; }
        }

        #endregion // IViewer Members
    }
}
