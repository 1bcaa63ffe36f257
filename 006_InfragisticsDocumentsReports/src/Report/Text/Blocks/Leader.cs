namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class Leader

    /// <summary>
    /// Represents an element of a text body whose type is Leader.
    /// </summary>
    internal class Leader : Unit
    {
        #region Fields

        /// <summary>
        /// The leader character and its measured width, from which the number of repeats can be
        /// derived.
        /// </summary>
        private char _ch;
        private float _cw;

        /// <summary>
        /// Width the leader falls back to on Reset; until set it is 0.
        /// </summary>
        private float _fixedWidth;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Leader class.
        /// </summary>
        public Leader(Style style, Hyperlink hyperlink, char ch, float cw)
            : base(style, hyperlink)
        {
            _ch = ch;
            _cw = cw;
        }

        #endregion Constructors

        #region methods


        /// <summary>
        /// Throws away any width stretched during layout and restores the fixed width before the
        /// next pass.
        /// </summary>
        public override void Reset() => _width = _fixedWidth;

        #endregion methods

        #region Properties

        /// <summary>
        /// Gets the type of the unit.
        /// </summary>
        public override UnitType Type => UnitType.Leader;

        /// <summary>
        /// Gets the leader char.
        /// </summary>
        public char Char => _ch;

        /// <summary>
        /// Gets the leader char width.
        /// </summary>
        public float CharWidth => _cw;

        /// <summary>
        /// Gets or sets the unit fixed width.
        /// </summary>
        public float FixedWidth
        {
            get { return _fixedWidth; }
            set { _fixedWidth = value; }
        }

        #endregion Properties
    }

    #endregion class Leader
}
