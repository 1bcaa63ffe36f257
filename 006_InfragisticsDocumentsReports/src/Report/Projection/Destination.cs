namespace Infragistics.Documents.Reports.Report.Projection
{

    /// <summary>
    /// Destination inside a <see cref="ProjectionPage"/>.
    /// </summary>
    internal class Destination
    {
        private ProjectionPage _page;
        private float _x;
        private float _y;

        /// <summary>
        /// Initializes a new instance of the <see cref="Destination"/> class.
        /// </summary>
        public Destination()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Destination"/> class.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        public Destination(ProjectionPage page, float x, float y)
        {
            this._page = page;
            this._x = x;
            this._y = y;
        }

        /// <summary>
        /// Gets or sets the page.
        /// </summary>
        /// <value>The page.</value>
        public ProjectionPage Page
        {
            get
            {
                return _page;
            }
            set
            {
                _page = value;
            }
        }

        /// <summary>
        /// Gets the x.
        /// </summary>
        /// <value>The x.</value>
        public float X
        {
            // X has no setter. It can only be given through the three-argument constructor.
            get
            {
                return _x;
            }
        }

        /// <summary>
        /// Gets or sets the y.
        /// </summary>
        /// <value>The y.</value>
        public float Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }
    }
}
