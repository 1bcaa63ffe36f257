/*
 * Print settings: a PaperSize, a PaperOrientation and a FitToMargins flag; both enums start with
 * Default and Auto.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Preferences.Printing
{
    public interface IPrintPreferences
    {
        PaperSize PaperSize { get; set; }
        PaperOrientation PaperOrientation { get; set; }
        Boolean FitToMargins { get; set; }
    }
}
