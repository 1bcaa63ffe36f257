/*
 * Four values; Default is 0, so an unset field reads Default rather than Portrait.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.Printing
{
    public enum PaperOrientation
    {
        Default,
        Auto,
        Portrait,
        Landscape
    }
}
