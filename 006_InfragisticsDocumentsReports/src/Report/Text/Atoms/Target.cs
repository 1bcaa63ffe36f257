using Infragistics.Documents.Reports.Report.Targets;

namespace Infragistics.Documents.Reports.Report.Text.Atoms
{
    #region class Target

    /// <summary>
    /// Represents an element of a text fragment whose type is Target.
    /// </summary>
    internal class Target : Atom
    {
        #region Fields

        /// <summary>
        /// The report target this atom marks; it uses the default style and no hyperlink.
        /// </summary>
        private ReportTarget _value;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Target class.
        /// </summary>
        /// <param name="value">A value of target</param>
        public Target(ReportTarget value)
            : base(Text.DefaultStyle, null)
        {
            // Stored as given; null is not rejected.
            _value = value;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of atom.
        /// </summary>
        public override AtomType Type => AtomType.Target;

        /// <summary>
        /// Gets the target value.
        /// </summary>
        public ReportTarget Value => _value;

        #endregion Properties
    }

    #endregion class Target
}
