using System.Drawing;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Maintains information about the colors used in a Geographic Map chart.
    /// </summary>
    public class GeographicMapColors
    {
        #region Fields

        /// <summary>
        /// RGB components, used with full alpha only when the matching color property is null.
        /// </summary>
        internal readonly byte[] DEFAULT_MINIMUM = new byte[] { 218, 227, 243 };
        internal readonly byte[] DEFAULT_MIDPOINT = new byte[] { 237, 125, 49 };
        internal readonly byte[] DEFAULT_MAXIMUM = new byte[] { 47, 85, 151 };

        #endregion // Fields

        #region Constructor

        public GeographicMapColors(
            GeographicMapSeriesColor seriesColor,
            WorkbookColorInfo minimum,
            WorkbookColorInfo midpoint,
            WorkbookColorInfo maximum
            )
        {
            this.SeriesColor = seriesColor;
            this.Minimum = minimum;
            this.Midpoint = midpoint;
            this.Maximum = maximum;
        }

        #endregion // Constructor

        #region Properties

        #region Public

        /// <summary>
        /// Defines the color if <see cref="SeriesColor"/> is <see cref="GeographicMapSeriesColor.HSL"/>
        /// and there are negative values for the series.
        /// </summary>
        /// <seealso cref="Minimum"/>
        public WorkbookColorInfo Minimum { get; private set; }

        /// <summary>
        /// Never returns null; each call builds a new color when Minimum is not set.
        /// </summary>
        internal WorkbookColorInfo MinimumResolved
        {
            get
            {
                if (this.Minimum != null)
                    return this.Minimum;

                return new WorkbookColorInfo(Color.FromArgb(255, DEFAULT_MINIMUM[0], DEFAULT_MINIMUM[1], DEFAULT_MINIMUM[2]));
            }
        }

        /// <summary>
        /// Defines the color if <see cref="SeriesColor"/> is <see cref="GeographicMapSeriesColor.HSL"/>
        /// and there are negative and positive values for the series.
        /// </summary>
        public WorkbookColorInfo Midpoint { get; private set; }

        internal WorkbookColorInfo MidpointResolved
        {
            get
            {
                if (this.Midpoint != null)
                    return this.Midpoint;

                return new WorkbookColorInfo(Color.FromArgb(255, DEFAULT_MIDPOINT[0], DEFAULT_MIDPOINT[1], DEFAULT_MIDPOINT[2]));
            }
        }

        /// <summary>
        /// Defines the color if <see cref="SeriesColor"/> is <see cref="GeographicMapSeriesColor.HSL"/>
        /// and there are positive values for the series.
        /// </summary>
        public WorkbookColorInfo Maximum { get; private set; }

        internal WorkbookColorInfo MaximumResolved
        {
            get
            {
                if (this.Maximum != null)
                    return this.Maximum;

                return new WorkbookColorInfo(Color.FromArgb(255, DEFAULT_MAXIMUM[0], DEFAULT_MAXIMUM[1], DEFAULT_MAXIMUM[2]));
            }
        }

        /// <summary>
        /// Determines how the ranges are colored 
        /// </summary>
        public GeographicMapSeriesColor SeriesColor { get; private set; }

        #endregion // Public

        #endregion // Properties
    }
}
