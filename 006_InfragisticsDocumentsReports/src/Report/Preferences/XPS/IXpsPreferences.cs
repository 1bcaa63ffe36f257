/*
 * XPS preferences with one get-only Info section.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.XPS
{
    public interface IXpsPreferences
    {
        IXpsInfo Info { get; }
    }
}
