using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    #region class DateTime

    /// <summary>
    /// Represents an element of a text fragment whose type is DateTime.
    /// </summary>
    internal class DateTime : Atom
    {
        #region Fields

        /// <summary>
        /// The format text is stored as given and is never checked here, even for null or empty.
        /// </summary>
        private string _format;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DateTime class.
        /// </summary>
        public DateTime(string format, Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            // Kept as given; this atom does not format anything itself.
            _format = format;
        }


        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of atom.
        /// </summary>
        public override AtomType Type => AtomType.DateTime;

        /// <summary>
        /// Gets the string format.
        /// </summary>
        public string Format => _format;

        #endregion Properties
    }

    #endregion class DateTime
}
