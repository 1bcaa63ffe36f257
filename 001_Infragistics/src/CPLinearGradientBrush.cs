namespace Infragistics
{
    /// <summary>
    /// Linear Gradient info for filling a canvas with gradients
    /// </summary>
    public class CPLinearGradientBrush
    {
        #region Properties

        /// <summary>
        /// Gets or sets the colors in the gradient
        /// </summary>
        public CPList Colors { get; set; }

        /// <summary>
        /// Gets or sets the stops for the gradient
        /// </summary>
        public CPList Stops { get; set; }

        #endregion
        #region public Fields

        /// <summary>
        /// A point representing the start of the gradient
        /// </summary>
        public NativePoint Start;

        /// <summary>
        /// A point representing the end of the gradient
        /// </summary>
        public NativePoint End;
        #endregion
        #region public Constructors
        /// <summary>
        /// Initializes a new instance of the CPLinearGradientBrush class
        /// </summary>
        public CPLinearGradientBrush()
        {
        }
        #endregion
    }
}
