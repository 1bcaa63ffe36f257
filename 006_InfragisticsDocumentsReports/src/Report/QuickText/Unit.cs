using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.QuickText
{
    #region class EOL

    /// <summary>
    /// Represents an element of a text body whose type is EOL.
    /// </summary>
    internal class EOL : Unit
    {
        #region Properties

        /// <summary>
        /// Gets the type of the unit.
        /// </summary>
        public override UnitType Type => UnitType.EOL;

        #endregion Properties
    }

    #endregion class EOL

    #region class Line

    /// <summary>
    /// Represents the line of text.
    /// </summary>
    internal class Line
    {
        #region Fields

        /// <summary>
        /// Created in the constructor and never replaced, so Units is never null.
        /// </summary>
        private UnitCollection _units;

        private float _indent;
        /// <summary>
        /// Width of the units that count for alignment; Align subtracts it from the area width to
        /// find the slack.
        /// </summary>
        private float _activeWidth;
        /// <summary>
        /// Number of units that take part in justify; Align spreads the slack over ActiveCount - 1
        /// gaps.
        /// </summary>
        private int _activeCount;
        /// <summary>
        /// Set for lines ended by an EOL; justify leaves such lines as they are.
        /// </summary>
        private bool _wrapped;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Line class.
        /// </summary>
        public Line()
        {
            _units = new UnitCollection();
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
        /// Gets the unit collection.
        /// </summary>
        public UnitCollection Units
        {
            get { return _units; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this line is wrapped.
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

    #region class Space

    /// <summary>
    /// Represents an element of a text body whose type is Space.
    /// </summary>
    internal class Space : Unit
    {
        #region Properties

        /// <summary>
        /// Gets the type of the unit.
        /// </summary>
        public override UnitType Type => UnitType.Space;

        #endregion Properties
    }

    #endregion class Space

    #region abstract class Unit

    /// <summary>
    /// Represents an element of a text body.
    /// </summary>
    internal abstract class Unit
    {
        #region Fields

        /// <summary>
        /// A word's width is the sum of its char widths; an EOL is given 10; a space takes the
        /// width of its own char.
        /// </summary>
        protected float _width;
        /// <summary>
        /// Added by justify; Align resets it to 0 before every pass.
        /// </summary>
        protected float _extraWidth;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the extra width.
        /// </summary>
        public float ExtraWidth
        {
            get { return _extraWidth; }
            set { _extraWidth = value; }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Gets the type of unit.
        /// </summary>
        public abstract UnitType Type { get; }

        #endregion Properties
    }

    #endregion abstract class Unit

    #region class UnitCollection

    /// <summary>
    /// Represents the collection of Unit objects.
    /// </summary>
    internal class UnitCollection : List<Unit>
    {
    }

    #endregion class UnitCollection

    #region class Word

    /// <summary>
    /// Represents an element of a text body whose type is Word.
    /// </summary>
    internal class Word : Unit
    {
        #region Fields

        /// <summary>
        /// Filled one char at a time by ComposeUnits and SplitWord.
        /// </summary>
        protected CharBuffer _text;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Word class.
        /// </summary>
        public Word()
        {
            _text = new CharBuffer();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the text collection.
        /// </summary>
        public CharBuffer Text => _text;

        /// <summary>
        /// Gets the type of the unit.
        /// </summary>
        public override UnitType Type => UnitType.Word;

        #endregion Properties
    }

    #endregion class Word
}
