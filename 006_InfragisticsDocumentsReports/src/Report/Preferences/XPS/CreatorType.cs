/*
 * Four creator choices for XPS info; Creator is 0, the default.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.XPS
{
    public enum CreatorType
    {
        Creator,
        Author,
        Manager,
        Company
    }
}
