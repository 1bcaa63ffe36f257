/*
 * Owner and user password strings for PDF encryption, reached through IEncryptor.Password.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IPassword
    {
        string Owner { get; set; }
        string User { get; set; }
    }
}
