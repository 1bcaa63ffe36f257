using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class SpaceSeparator

    /// <summary>
    /// Represents an element of a text body whose type is SpaceSeparator.
    /// </summary>
    internal class SpaceSeparator : Separator, ISeparator
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SpaceSeparator class.
        /// </summary>
        public SpaceSeparator(Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        SeparatorType ISeparator.Type => SeparatorType.Space;

        #endregion Properties
    }

    #endregion class SpaceSeparator
}
