using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class EOLSeparator

    /// <summary>
    /// Represents an element of a text body whose type is EOLSeparator.
    /// </summary>
    internal class EOLSeparator : Separator, ISeparator
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the EOLSeparator class.
        /// </summary>
        public EOLSeparator(Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        SeparatorType ISeparator.Type => SeparatorType.EOL;

        #endregion Properties
    }

    #endregion class EOLSeparator
}
