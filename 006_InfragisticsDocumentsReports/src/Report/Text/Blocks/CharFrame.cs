using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	using Indents = Infragistics.Documents.Reports.Report.Indents;
    #region class CharFrame

    /// <summary>
    /// Represents an element of a text body whose type is CharFrame.
    /// </summary>
    internal class CharFrame : Frame, IFrame
    {
        #region Fields

        /// <summary>
        /// The character this frame lays out; fixed at construction and never changed by this
        /// class.
        /// </summary>
        private char _value;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CharFrame class.
        /// </summary>
        /// <param name="style">A text style.</param>
        /// <param name="hyperlink">A target URI.</param>
        /// <param name="value">A char value.</param>
        /// <param name="indents">Indents around the char.</param>
        public CharFrame(Style style, Hyperlink hyperlink, char value, Indents indents)
            : base(style, hyperlink, indents, FrameAlignment.Left)
        {
            // Char frames always align left; only image frames take a caller-chosen alignment.
            _value = value;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        FrameType IFrame.Type => FrameType.Char;

        /// <summary>
        /// Gets the char value.
        /// </summary>
        public char Value => _value;

        #endregion Properties
    }

    #endregion class CharFrame
}
