using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    #region class Char

    /// <summary>
    /// Represents an element of a text fragment whose type is Char.
    /// </summary>
    internal class Char : Atom
    {
        #region Fields

        /// <summary>
        /// A single character of the fragment, with its own style and hyperlink.
        /// </summary>
        private char _value;

        #endregion Fields

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the Char class.
        /// </summary>
        /// <param name="value">A value of char.</param>
        /// <param name="style">A text style.</param>
        /// <param name="hyperlink">A target URI.</param>
        public Char(char value, Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            // Stored as given; the character is not examined here.
            _value = value;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of atom.
        /// </summary>
        public override AtomType Type => AtomType.Char;

        /// <summary>
        /// Gets the char value.
        /// </summary>
        public char Value => _value;

        #endregion Properties
    }

    #endregion class Char
}
