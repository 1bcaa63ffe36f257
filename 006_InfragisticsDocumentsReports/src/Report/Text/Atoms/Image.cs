using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    #region class Image

    /// <summary>
    /// Represents an element of a text fragment whose type is Image.
    /// </summary>
    internal class Image : Atom
    {
        #region Fields

        /// <summary>
        /// Unlike the Blocks image, this atom also stores a size for the image.
        /// </summary>
        private Graphics.Image _value;
        private Size _size;
        private Infragistics.Documents.Reports.Report.Indents _indents;
        private ImageAlignment _alignment;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Image class.
        /// </summary>
        /// <param name="value">An image.</param>
        /// <param name="size">A size.</param>
        /// <param name="indents">Indents around the image.</param>
        /// <param name="alignment">A alignment of image.</param>
        /// <param name="hyperlink">A target Uri.</param>
        public Image(Graphics.Image value, Size size, Infragistics.Documents.Reports.Report.Indents indents, ImageAlignment alignment, Hyperlink hyperlink)
            : base(Text.DefaultStyle, hyperlink)
        {
            // Every value is stored as given; none is validated.
            _value = value;
            _size = size;
            _indents = indents;
            _alignment = alignment;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the alignment of image.
        /// </summary>
        public ImageAlignment Alignment => _alignment;

        /// <summary>
        /// Gets the indents.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Indents Indents => _indents;

        /// <summary>
        /// Gets the size.
        /// </summary>
        public Size Size => _size;

        /// <summary>
        /// Gets an image.
        /// </summary>
        public Graphics.Image Value => _value;

        /// <summary>
        /// Gets the type of atom.
        /// </summary>
        public override AtomType Type => AtomType.Image;

        #endregion Properties
    }

    #endregion class Image
}
