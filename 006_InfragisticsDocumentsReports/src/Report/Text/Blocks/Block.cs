namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class Block
    
    /// <summary>
    /// Represents the element of a body.
    /// </summary>
    internal class Block
    {
        #region Fields

        /// <summary>
        /// Plain measurement fields, 0 until layout assigns them; no range checks are made.
        /// </summary>
        protected float _width;
        protected float _height;
        /// <summary>
        /// Ascent is tracked separately from height so units with different fonts can share a
        /// baseline.
        /// </summary>
        protected float _ascent;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the ascent height.
        /// </summary>
        public float Ascent
        {
            get { return _ascent; }
            set { _ascent = value; }
        }

        /// <summary>
        /// Gets or sets the maximum height.
        /// </summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        #endregion Properties
    }

    #endregion class Block
}
