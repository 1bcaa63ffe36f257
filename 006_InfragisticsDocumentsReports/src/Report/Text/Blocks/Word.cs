using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class Word

    /// <summary>
    /// Represents an element of a text body whose type is Word.
    /// </summary>
    internal class Word : Unit
    {
        #region Fields

        /// <summary>
        /// Protected so MixedWord can replace it with a buffer passed in by the caller.
        /// </summary>
        protected CharBuffer _text;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Word class.
        /// </summary>
        public Word(Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            // Starts empty; characters are appended after construction.
            _text = new CharBuffer();
        }


        #endregion Constructors

        #region Properties

        /// <summary>
        /// MixedWord overrides this, so the type test tells a plain word from a mixed one.
        /// </summary>
        public override UnitType Type => UnitType.Word;

        /// <summary>
        /// Gets the text collection.
        /// </summary>
        public CharBuffer Text => _text;

        #endregion Properties
    }

    #endregion class Word
}
