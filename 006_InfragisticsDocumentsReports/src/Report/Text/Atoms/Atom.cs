using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    #region abstract class Atom

    /// <summary>
    /// Represents an element of a text fragment.
    /// </summary>
    internal abstract class Atom
    {
        #region Fields

        /// <summary>
        /// Shared by every atom kind; atoms with no own formatting pass the default style.
        /// </summary>
        protected Style _style;
        protected Hyperlink _hyperlink;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Atom class.
        /// </summary>
        public Atom(Style style, Hyperlink hyperlink)
        {
            // No null checks; a null hyperlink means the atom has no link.
            _style = style;
            _hyperlink = hyperlink;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the hyperlink.
        /// </summary>
        public Hyperlink Hyperlink => _hyperlink;

        /// <summary>
        /// Gets the character style.
        /// </summary>
        public Style Style => _style;

        /// <summary>
        /// Gets the type of the atom.
        /// </summary>
        public abstract AtomType Type { get; }

        #endregion Properties
    }

    #endregion abstract class Atom
}
