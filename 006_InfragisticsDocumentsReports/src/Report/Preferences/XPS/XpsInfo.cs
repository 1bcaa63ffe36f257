/*
 * Holds the XPS document-information choice of CreatorType, which starts as CreatorType.Author and
 * can be changed freely through the property.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.XPS
{
    class XpsInfo : IXpsInfo
    {
        CreatorType _creatorType;

        public XpsInfo()
        {
            _creatorType = CreatorType.Author;
        }

        public CreatorType CreatorType
        {
            get { return _creatorType; }
            set { _creatorType = value; }
        }
    }
}
