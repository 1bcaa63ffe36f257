/*
 * Groups the PDF encryption settings: a cipher that can be changed, plus a password object and a
 * permissions object that the constructor creates once.
 */
using Infragistics.Documents.Reports.PDF;

namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    class Encryptor : IEncryptor
    {
        #region Member Variables

        IPassword _password;
        IPermissions _permissions;
        CipherType _cipher;

        #endregion Member Variables

        public Encryptor()
        {
            _cipher = CipherType.Default;
            _password = new Password();
            _permissions = new Permissions();
        }

        #region IEncryptor Members

        public CipherType Cipher
        {
            get { return _cipher; }
            set { _cipher = value; }
        }

        /// <summary>
        /// There is no setter, so callers set Owner and User on the returned object, which is the
        /// same instance for the life of this encryptor.
        /// </summary>
        public IPassword Password
        {
            get { return _password; }
        }

        public IPermissions Permissions
        {
            get { return _permissions; }
        }

        #endregion IEncryptor Members
    }
}
