using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	using Indents = Infragistics.Documents.Reports.Report.Indents;
    #region class ImageFrame

    /// <summary>
    /// Represents an element of a text body whose type is ImageFrame.
    /// </summary>
    internal class ImageFrame : Frame, IFrame
    {
        #region Fields

        /// <summary>
        /// The image drawn in this frame; frames always use the default text style.
        /// </summary>
        private Graphics.Image _value;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ImageFrame class.
        /// </summary>
        /// <param name="hyperlink">A target URI.</param>
        /// <param name="value">An image.</param>
        /// <param name="indents">Indents around the image.</param>
        /// <param name="alignment">An alignment of the frame.</param>
        public ImageFrame(Hyperlink hyperlink, Graphics.Image value, Indents indents, FrameAlignment alignment)
            : base(Text.DefaultStyle, hyperlink, indents, alignment)
        {
            // Alignment comes from the caller, unlike char frames, which are fixed to the left.
            _value = value;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        FrameType IFrame.Type => FrameType.Image;

        /// <summary>
        /// Gets the image value.
        /// </summary>
        public Graphics.Image Value => _value;

        #endregion Properties
    }

    #endregion class ImageFrame
}
