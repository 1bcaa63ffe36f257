using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	using Indents = Infragistics.Documents.Reports.Report.Indents;
    #region class Image

    /// <summary>
    /// Represents an element of a text body whose type is image.
    /// </summary>
    internal class Image : Unit
    {
        #region Fields

        /// <summary>
        /// Inline image unit; unlike ImageFrame it uses ImageAlignment and is not an IFrame.
        /// </summary>
        private Graphics.Image _value;
        private Indents _indents;
        private ImageAlignment _alignment;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Image class.
        /// </summary>
        /// <param name="hyperlink">A target URI.</param>
        /// <param name="value">An image.</param>
        /// <param name="indents">Indents around the image.</param>
        /// <param name="alignment">An alignment of the image.</param>
        public Image(Hyperlink hyperlink, Graphics.Image value, Indents indents, ImageAlignment alignment)
            : base(Text.DefaultStyle, hyperlink)
        {
            // Values are stored as given; none are checked for null.
            _value = value;
            _indents = indents;
            _alignment = alignment;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of unit.
        /// </summary>
        public override UnitType Type => UnitType.Image;

        /// <summary>
        /// Gets the alignment.
        /// </summary>
        public ImageAlignment Alignment => _alignment;

        /// <summary>
        /// Gets the indents.
        /// </summary>
        public Indents Indents => _indents;

        /// <summary>
        /// Gets the image.
        /// </summary>
        public Graphics.Image Value => _value;

        #endregion Properties
    }

    #endregion class Image
}
