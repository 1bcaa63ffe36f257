/*
 * Holds the PDF permissions for adding, copying, modifying and printing. All four are granted when
 * the object is created, and Restricted reports whether any of them has since been withdrawn.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    class Permissions : IPermissions
    {
        #region Member Variables
        bool
            _add,
            _copy,
            _modify,
            _print;
        #endregion Member Variables

        public Permissions()
        {
            _add = true;
            _copy = true;
            _modify = true;
            _print = true;
        }

        #region IPermissions Members

        public bool Add
        {
            get { return _add; }
            set { _add = value; }
        }

        public bool Copy
        {
            get { return _copy; }
            set { _copy = value; }
        }

        public bool Modify
        {
            get { return _modify; }
            set { _modify = value; }
        }

        public bool Print
        {
            get { return _print; }
            set { _print = value; }
        }

        #endregion // IPermissions Members

        /// <summary>
        /// Returns false only when all four flags are still true. Clearing any one makes it return
        /// true; for example, Print = false with the other three true gives true.
        /// </summary>
        public bool Restricted()
        {
            if (_add && 
                _copy && 
                _modify && 
                _print)
                return false;

            return true;
        }
    }
}
