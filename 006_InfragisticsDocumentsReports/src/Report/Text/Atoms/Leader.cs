using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    #region class Leader

    /// <summary>
    /// Represents an element of a text fragment whose type is Leader.
    /// </summary>
    internal class Leader : Atom
    {
        #region Fields

        /// <summary>
        /// The leader format here is only stored; other code decides how it is drawn.
        /// </summary>
        private LeaderFormat _format;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Leader class.
        /// </summary>
        /// <param name="format">A format of the leader.</param>
        /// <param name="style">A text style.</param>
        /// <param name="hyperlink">A target URI.</param>
        public Leader(LeaderFormat format, Style style, Hyperlink hyperlink)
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
        public override AtomType Type => AtomType.Leader;

        /// <summary>
        /// Gets the format of a leader.
        /// </summary>
        public LeaderFormat Format => _format;

        #endregion Properties
    }

    #endregion class Leader
}
