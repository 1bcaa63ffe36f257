/*
 * Bundles the PDF export settings into four sub-objects for document info, encryption, viewer
 * behaviour and signature. The constructor builds each one, and the getter-only properties return
 * those same instances, so callers configure PDF output by changing the returned objects rather
 * than replacing them.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    class PdfPreferences : IPdfPreferences
    {
        IPdfInfo _info;
        IEncryptor _encryptor;
        IViewer _viewer;
        ISignature _signature;

        #region Constructor

        public PdfPreferences()
        {
            _info = new PdfInfo();
            _encryptor = new Encryptor();
            _viewer = new Viewer();
            _signature = new Signature();
        }

        #endregion //Constructor

        public IEncryptor Encryptor
        {
            get { return _encryptor; }
        }

        public IPdfInfo Info
        {
            get { return _info; }
        }

        public ISignature Signature
        {
            get { return _signature; }
        }

        public IViewer Viewer
        {
            get { return _viewer; }
        }
    }

}
