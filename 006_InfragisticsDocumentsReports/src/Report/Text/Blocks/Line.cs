using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class Line

    /// <summary>
    /// Represents the line of text.
    /// </summary>
    internal class Line : Block
    {
        #region Fields

        /// <summary>
        /// Both collections are created in the constructor and never replaced, so they are never
        /// null.
        /// </summary>
        private UnitCollection _units;
        private TargetCollection _targets;

        private float _indent;
        private float _activeWidth;
        private int _activeCount;
        private bool _wrapped;

        /// <summary>
        /// -1 means the line holds no tab yet.
        /// </summary>
        private int _lastTabIndex;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Line class.
        /// </summary>
        public Line()
        {
            _units = new UnitCollection();
            _targets = new TargetCollection();
            // Must start at -1 rather than 0, because index 0 would point at a real unit.
            _lastTabIndex = -1;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the active count of units in the line.
        /// </summary>
        public int ActiveCount
        {
            get { return _activeCount; }
            set { _activeCount = value; }
        }

        /// <summary>
        /// Gets or sets the active width of line.
        /// </summary>
        public float ActiveWidth
        {
            get { return _activeWidth; }
            set { _activeWidth = value; }
        }

        /// <summary>
        /// Gets or sets the indent.
        /// </summary>
        public float Indent
        {
            get { return _indent; }
            set { _indent = value; }
        }

        /// <summary>
        /// Gets or sets the index of the last tab in the line.
        /// </summary>
        public int LastTabIndex
        {
            get { return _lastTabIndex; }
            set { _lastTabIndex = value; }
        }

        /// <summary>
        /// Gets the target collection.
        /// </summary>
        public TargetCollection Targets
        {
            get { return _targets; }
        }

        /// <summary>
        /// Gets the unit collection.
        /// </summary>
        public UnitCollection Units
        {
            get { return _units; }
        }

        /// <summary>
        /// Gets or sets value indicating whether the line is newly wrapped.
        /// </summary>
        public bool Wrapped
        {
            get { return _wrapped; }
            set { _wrapped = value; }
        }

        #endregion Properties
    }

    #endregion class Line

    #region class LineCollection

    /// <summary>
    /// Represents the collection of Line objects.
    /// </summary>
    internal class LineCollection : List<Line>
    {
    }

    #endregion class LineCollection
}
