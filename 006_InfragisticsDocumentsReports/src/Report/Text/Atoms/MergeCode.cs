using System;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    #region class MergeCode

    /// <summary>
    /// Represents an element of a text fragment whose type is MergeCode.
    /// </summary>
    internal class MergeCode : Atom
    {
        #region Fields

        /// <summary>
        /// The merge code name is stored and used as is; nothing checks it here.
        /// </summary>
        private string _name;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MergeCode class.
        /// </summary>
        /// <param name="style">A text style.</param>
        /// <param name="name">A name of merge code.</param>
        /// <param name="hyperlink">A target URI.</param>
        public MergeCode(string name, Style style, Hyperlink hyperlink)
            : base(style, hyperlink)
        {
            // Stored as given; neither null nor empty is rejected.
            _name = name;
        }


        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of atom.
        /// </summary>
        public override AtomType Type => AtomType.MergeCode;

        /// <summary>
        /// Gets the name of the merge code.
        /// </summary>
        public string Name => _name;

        #endregion Properties
    }

    #endregion class MergeCode
}
