namespace Infragistics.Documents.Excel
{
    /// <summary>
	/// Class representing the color transformation preferences of a <see cref="WorkbookColorInfo"/>.
	/// </summary>
	public sealed class WorkbookColorTransform
    {
        private const int SCALE = 100 * 1000;

        /// <summary>
		/// Initializes a new instance of the <see cref="WorkbookColorTransform"/> class with the specified values.
		/// </summary>
		/// <param name="alpha">The alpha color value.</param>
		/// <param name="luminanceModulation">The luminance modulation.</param>
		/// <param name="luminanceOffset">The luminance offset.</param>
		/// <param name="shade">The shade.</param>
		public WorkbookColorTransform( double? alpha = default, double? luminanceModulation = default, double? luminanceOffset = default, double? shade = default )
        {
            this.Alpha = alpha;
            this.LuminanceModulation = luminanceModulation;
            this.LuminanceOffset = luminanceOffset;
            this.Shade = shade;
        }

        /// <summary>
		/// Gets the alpha color value of this instance. This property has range of 0 to 1.
		/// </summary>
		public double? Alpha { get; internal set; }

        /// <summary>
		/// Gets the luminance modulation of this instance. This property has range of -1 to 1.
		/// </summary>
		public double? LuminanceModulation { get; internal set; }

        /// <summary>
		/// Gets the luminance offset of this instance. This property has range of -1 to 1.
		/// </summary>
		public double? LuminanceOffset { get; internal set; }

        /// <summary>
		/// Gets the shade of this instance. This property has range of 0 to 1.
		/// </summary>
		public double? Shade { get; internal set; }

        /// <summary>
        /// True when at least one adjustment is present, including an explicit 0, since HasValue
        /// ignores the value itself.
        /// </summary>
        internal bool ShouldSerialize()
        {
            return this.Alpha.HasValue || this.LuminanceModulation.HasValue || this.LuminanceOffset.HasValue || this.Shade.HasValue;
        }

        internal static bool AreEquivalent( WorkbookColorTransform a, WorkbookColorTransform b )
        {
            // Two missing transforms count as the same, so colors without any transform compare
            // equal.
            if (a == null && b == null)
                return true;

            // A missing transform never matches an instance, even one whose four values are all
            // unset.
            if (a == null || b == null)
                return false;

            // Nullable comparison: an unset value matches only another unset value, so null and 0
            // differ.
            return a.Alpha == b.Alpha && 
                b.LuminanceModulation == a.LuminanceModulation &&
                a.LuminanceOffset == b.LuminanceOffset &&
                b.Shade == a.Shade;
        }
    }
}
