/*
 * Root of the output preferences. The constructor creates one PDF, one XPS and one printing
 * preferences object, and the three getter-only properties return those same instances for the
 * life of the object. Callers therefore adjust settings through the returned objects and cannot
 * replace them.
 */
using Infragistics.Documents.Reports.Report.Preferences.PDF;
using Infragistics.Documents.Reports.Report.Preferences.XPS;
using Infragistics.Documents.Reports.Report.Preferences.Printing;

namespace Infragistics.Documents.Reports.Report.Preferences
{
    class Preferences : IPreferences
    {
        IPdfPreferences _pdf;
        IXpsPreferences _xps;
        IPrintPreferences _printing;

        public Preferences()
        {
            _pdf = new PdfPreferences();
            _xps = new XpsPreferences();
            _printing = new PrintPreferences();
         }

        public IPdfPreferences PDF
        {
            get { return _pdf; }
        }

        public Infragistics.Documents.Reports.Report.Preferences.Printing.IPrintPreferences Printing
        {
            get { return _printing; }
        }

        public Infragistics.Documents.Reports.Report.Preferences.XPS.IXpsPreferences XPS
        {
            get { return _xps; }
        }
}
}
