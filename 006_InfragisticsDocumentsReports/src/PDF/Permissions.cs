/*
 * Holds four document permission flags, all true on construction, and reports whether any of them
 * has been turned off.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.PDF
{
    class Permissions : IPermissions
    {
        private bool _add;
        private bool _copy;
        private bool _modify;
        private bool _print;

        public Permissions()
        {
            _add = true;
            _copy = true;
            _modify = true;
            _print = true;
        }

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
        /// <summary>
        /// True as soon as any single flag is false; e.g. clearing only Print makes it true, while
        /// all four left true gives false.
        /// </summary>
        public bool IsRestricted
        {
            get
            {
                if (!_add || !_copy || !_modify || !_print)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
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
    }
}
