using System;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
    #region class Target

    /// <summary>
    /// Represents an element of a text body whose type is Target.
    /// </summary>
    internal class Target : Unit
    {

        #region Fields

        /// <summary>
        /// Set once in the constructor; the target carries no text, so it uses the default style
        /// and no hyperlink.
        /// </summary>
        private Projection.Destination _destination;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Target class.
        /// </summary>
        /// <param name="destination">A destination.</param>
        public Target(Projection.Destination destination)
            : base(Text.DefaultStyle, null)
        {
            // Stored as given; a null destination is not rejected here.
            _destination = destination;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the type of unit.
        /// </summary>
        public override UnitType Type => UnitType.Target;

        /// <summary>
        /// Gets the destination.
        /// </summary>
        public Projection.Destination Destination => _destination;

        #endregion Properties
    }

    #endregion class Target
}
