/*
 * Holds the settings for a PDF digital signature: the X509Certificate2 to sign with, and the
 * reason, location and contact strings attached to it. No value is checked when it is set.
 */
using System.Security.Cryptography.X509Certificates;

namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    class Signature : ISignature
    {
        #region Member Variables

        /// <summary>
        /// Starts null, as do the three strings, until a caller assigns it.
        /// </summary>
        X509Certificate2 _certificate;

        string
            _reason,
            _location,
            _contactInfo;

        #endregion Member Variables

        #region ISignature Members

        public X509Certificate2 Certificate
        {
            get { return _certificate; }
            set { _certificate = value; }
        }


        public string ContactInfo
        {
            get { return _contactInfo; }
            set { _contactInfo = value; }
        }
     

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public string Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        #endregion ISignature Members
    }
}
