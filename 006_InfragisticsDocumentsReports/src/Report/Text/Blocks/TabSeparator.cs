using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class TabSeparator

    /// <summary>
    /// Represents an element of a text body whose type is TabSeparator.
    /// </summary>
    internal class TabSeparator : Separator, ISeparator
    {
        #region Fields

        /// <summary>
        /// Defaults to spaces until a caller sets another leader format.
        /// </summary>
        private LeaderFormat _leader;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the TabSeparator class.
        /// </summary>
        public TabSeparator(Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            // A new tab always starts with a space leader.
            _leader = LeaderFormat.Spaces;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the format of the leader.
        /// </summary>
        public LeaderFormat Leader
        {
            get { return _leader; }
            set { _leader = value; }
        }

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        SeparatorType ISeparator.Type => SeparatorType.Tab;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets the width.
        /// </summary>
        public override void Reset() => _width = 0;

        #endregion Methods
    }

    #endregion class TabSeparator
}
