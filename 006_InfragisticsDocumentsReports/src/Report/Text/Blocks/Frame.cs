using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	using Indents = Infragistics.Documents.Reports.Report.Indents;
    #region class Frame
    
    /// <summary>
    /// Represents an element of a text body whose type is Frame.
    /// </summary>
    internal abstract class Frame : Unit
    {
        #region Fields

        /// <summary>
        /// Fixed at construction; subclasses read the indents and alignment but nothing here
        /// changes them.
        /// </summary>
        protected Indents _indents;
        protected FrameAlignment _alignment;

        /// <summary>
        /// Vertical position, settable after layout; it stays 0 until assigned.
        /// </summary>
        protected float _y;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Frame class.
        /// </summary>
        protected Frame(Style style, Hyperlink hyperlink, Indents indents, FrameAlignment alignment)
            : base(style, hyperlink)
        {
            _indents = indents;
            _alignment = alignment;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of the unit.
        /// </summary>
        public override UnitType Type => UnitType.Frame;

        /// <summary>
        /// Gets the alignment.
        /// </summary>
        public FrameAlignment Alignment => _alignment;

        /// <summary>
        /// Gets the indents.
        /// </summary>
        public Indents Indents => _indents;

        /// <summary>
        /// Gets or sets the y.
        /// </summary>
        public float Y
        {
            get { return _y; }
            set { _y = value; }
        }

        #endregion Properties
    }

    #endregion class Frame

    #region class FrameCollection

    /// <summary>
    /// Represents the collection of Frame objects.
    /// </summary>
    internal class FrameCollection : List<Frame>
    {
    }

    #endregion class FrameCollection
}
