/*
 * Three author choices; Author is 0, the default.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public enum AuthorType
    {
        Author,
        Manager,
        Company
    }
}
