using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    #region class PageNumber

    /// <summary>
    /// Represents an element of a text fragment whose type is PageNumber.
    /// </summary>
    internal class PageNumber : Atom
    {
        #region Fields

        /// <summary>
        /// The page number format is only stored here; the number is filled in elsewhere.
        /// </summary>
        private PageNumberFormat _format;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PageNumber class.
        /// </summary>
        public PageNumber(PageNumberFormat format, Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            // Stored as given.
            _format = format;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of atom.
        /// </summary>
        public override AtomType Type => AtomType.PageNumber;

        /// <summary>
        /// Gets the format of page number.
        /// </summary>
        public PageNumberFormat Format => _format;

        #endregion Properties
    }

    #endregion class PageNumber
}
