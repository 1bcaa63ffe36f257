/*
 * Holds the owner and user password strings for PDF encryption; both start null until a caller
 * assigns them, and neither setter checks the value.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    class Password : IPassword
    {
        #region Member Variables
        string
            _owner,
            _user;
        #endregion Member Variables

        #region IPassword Members

        public string Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }


        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        #endregion // IPassword Members
    }
}
