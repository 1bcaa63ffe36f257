/*
 * Wraps the XPS export settings: one XpsInfo, created in the constructor and returned by the
 * getter-only Info property.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.XPS
{
    class XpsPreferences : IXpsPreferences
    {
        IXpsInfo _info;

        public XpsPreferences()
        {
            _info = new XpsInfo();
        }

        public IXpsInfo Info
        {
            get { return _info; }
        }
}
}
