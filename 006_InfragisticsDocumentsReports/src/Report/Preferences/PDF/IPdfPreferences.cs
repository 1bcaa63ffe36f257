/*
 * PDF preferences split into four get-only sections: info, encryption, viewer and signature.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IPdfPreferences
    {
        IPdfInfo Info { get; }
        IEncryptor Encryptor { get; }
        IViewer Viewer { get; }
        ISignature Signature { get; }
    }
}
