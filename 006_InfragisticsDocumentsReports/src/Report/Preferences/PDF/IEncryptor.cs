/*
 * PDF encryption settings: a settable CipherType plus get-only Password and Permissions objects.
 */
using Infragistics.Documents.Reports.PDF;

namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IEncryptor
    {
        CipherType Cipher { get; set; }
        IPassword Password { get; }
        IPermissions Permissions { get; }
    }
}
