using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region abstract class Unit

    /// <summary>
    /// Represents an element of a text body.
    /// </summary>
    internal abstract class Unit : Block
    {
        #region Fields

        /// <summary>
        /// Every unit carries its own style and hyperlink, so neighbouring units in one line may
        /// differ.
        /// </summary>
        protected Style _style;
        protected Hyperlink _hyperlink;

        /// <summary>
        /// Additional width added at alignment time, kept apart from Width so Width stays the
        /// measured value.
        /// </summary>
        protected float _extraWidth;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Unit class.
        /// </summary>
        public Unit(Style style, Hyperlink hyperlink)
        {
            // Stored as given; the target unit passes null for the hyperlink.
            _style = style;
            _hyperlink = hyperlink;
        }

        #endregion Constructors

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
        /// Gets the hyperlink.
        /// </summary>
        public Hyperlink Hyperlink => _hyperlink;

        /// <summary>
        /// Gets the style.
        /// </summary>
        public Style Style => _style;

        /// <summary>
        /// Gets the type of unit.
        /// </summary>
        public abstract UnitType Type { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets the width.
        /// </summary>
        public virtual void Reset()
        {
        }

        #endregion Methods
    }

    #endregion abstract class Unit
}
