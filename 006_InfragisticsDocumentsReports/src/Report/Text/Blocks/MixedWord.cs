using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class MixedWord

    /// <summary>
    /// Represents an element of a text body whose type is MixedWord.
    /// </summary>
    internal class MixedWord : Word
    {
        #region Fields

        /// <summary>
        /// Created empty in every constructor, so Bricks is never null; callers fill it with the
        /// styled pieces of the word.
        /// </summary>
        private BrickCollection _bricks;

        #endregion Fileds

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MixedWord class.
        /// </summary>
        public MixedWord(Style style, Hyperlink hyperlink)
            : this(style, hyperlink, new CharBuffer())
        {
        }

        /// <summary>
        /// Initializes a new instance of the MixedWord class.
        /// </summary>
        public MixedWord(Style style, Hyperlink hyperlink, CharBuffer text)
            : base(style, hyperlink)
        {
            // The buffer passed in is kept by reference rather than copied, so later edits by the
            // caller show through Text.
            _text = text;
            // Bricks start empty; the word's text buffer and its bricks are filled independently.
            _bricks = new BrickCollection();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of unit.
        /// </summary>
        public override UnitType Type => UnitType.MixedWord;

        /// <summary>
        /// Gets the brick collection.
        /// </summary>
        public BrickCollection Bricks => _bricks;

        #endregion Properties

        #region public subclasses Brick

        /// <summary>
        /// Represents a part of a mixed word.
        /// </summary>
        public class Brick : Block
        {
            #region Fields

            /// <summary>
            /// A brick keeps its own style and hyperlink, so one mixed word can change formatting
            /// part-way through.
            /// </summary>
            private Style _style;
            private Hyperlink _hyperlink;
            private CharBuffer _text;

            #endregion Fields

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the Brick class.
            /// </summary>
            public Brick(Style style, Hyperlink hyperlink)
                : this(style, hyperlink, new CharBuffer())
            {
            }

            /// <summary>
            /// Initializes a new instance of the Brick class.
            /// </summary>
            public Brick(Style style, Hyperlink hyperlink, CharBuffer text)
            {
                _style = style;
                _hyperlink = hyperlink;
                // Kept by reference; the parameterless overload supplies a fresh empty buffer.
                _text = text;
            }
            #endregion Constructors

            #region Properties

            /// <summary>
            /// Gets the hyperlink.
            /// </summary>
            public Hyperlink Hyperlink => _hyperlink;

            /// <summary>
            /// Gets the Style.
            /// </summary>
            public Style Style => _style;

            /// <summary>
            /// Gets the text collection.
            /// </summary>
            public CharBuffer Text => _text;

            #endregion Properties

        }

        #endregion public subclasses Brick

        #region public subclass BrickCollection

        /// <summary>
        /// Represents the collection of Brick objects.
        /// </summary>
        public class BrickCollection : List<Brick>
        {
        }

        #endregion public subclass BrickCollection
    }

    #endregion class MixedWord
}
