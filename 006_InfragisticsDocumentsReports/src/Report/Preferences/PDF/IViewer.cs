/*
 * Five read/write PDF viewer flags: three hide parts of the viewer, and two fit or center its
 * window.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    public interface IViewer
    {
        Boolean HideToolbar { get; set; }
        Boolean HideMenubar { get; set; }
        Boolean HideWindowUI { get; set; }
        Boolean FitWindow { get; set; }
        Boolean CenterWindow { get; set; }
    }
}
