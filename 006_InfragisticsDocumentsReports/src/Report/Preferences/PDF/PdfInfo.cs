/*
 * Stores PDF document-information options: which AuthorType to use and whether to show the
 * creator.
 */
namespace Infragistics.Documents.Reports.Report.Preferences.PDF
{
    class PdfInfo : IPdfInfo
    {

        #region Member Variables

        AuthorType _authorType;
        /// <summary>
        /// The constructor does not set this, so it starts false.
        /// </summary>
        bool _showCreator;

        #endregion Member Variables

        public PdfInfo()
        {
            // AuthorType.Author is the starting choice.
            _authorType = AuthorType.Author;
        }

        #region IPdfInfo Members

        public AuthorType AuthorType
        {
            get { return _authorType; }
            set { _authorType = value; }
        }

        public bool ShowCreator
        {
            get { return _showCreator; }
            set { _showCreator = value; }
        }

        #endregion IPdfInfo Members
    }
}
