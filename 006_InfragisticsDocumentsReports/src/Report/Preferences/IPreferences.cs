/*
 * Groups output preferences into three get-only sections, PDF, XPS and printing, each behind its
 * own interface.
 */
using Infragistics.Documents.Reports.Report.Preferences.PDF;
using Infragistics.Documents.Reports.Report.Preferences.Printing;
using Infragistics.Documents.Reports.Report.Preferences.XPS;

namespace Infragistics.Documents.Reports.Report.Preferences
{
    public interface IPreferences
    {
        IPdfPreferences PDF { get; }
        IXpsPreferences XPS { get; }
        IPrintPreferences Printing { get; }
    }
}
