/*
 * Holds the ordered pages of a laid-out report. AddPage creates a page of the given size, appends
 * it and returns it so the caller can fill it with compositions.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
    /// <summary>
    /// Represents decomposed report object model which is completely independent of page and viewport size.
    /// </summary>
    internal class Projection
    {
        #region Fields

        /// <summary>
        /// Pages in the order AddPage appended them.
        /// </summary>
        private ProjectionPageCollection _pages;

        #endregion
        
        #region Constructors and finalizers

        public Projection()
        {
            _pages = new ProjectionPageCollection();
        }

        #endregion

        #region Properties

        public ProjectionPageCollection Pages
        {
            get { return _pages; }
        }

        #endregion

        #region Methods

        public ProjectionPage AddPage(float width, float height)
        {
            ProjectionPage page = new ProjectionPage(width, height);
            _pages.Add(page);
            return page;
        }

        #endregion
    }
}
