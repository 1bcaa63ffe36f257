using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region abstract class Separator

    /// <summary>
    /// Represents an element of a text body whose type is Separator.
    /// </summary>
    internal abstract class Separator : Unit
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Separator class.
        /// </summary>
        public Separator(Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of unit.
        /// </summary>
        public override UnitType Type => UnitType.Separator;

        #endregion Properties
    }

    #endregion abstract class Separator
}
