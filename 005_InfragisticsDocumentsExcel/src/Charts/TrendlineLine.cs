using System.Linq;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents settings for a line shown on a chart
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// If no <see cref="Fill"/> is specified, the fill will be based on the colors of other elements in the chart.
    /// If other colors are not specified, the <see cref="Fill"/> will be derived from the theme of the <see cref="Workbook"/>.
    /// </para>
    /// </remarks>
    public class TrendlineLine : ChartLine
    {
        #region Constructor

        /// <summary>
        /// Constructs a new instance of the <see cref="TrendlineLine"/>
        /// </summary>
        public TrendlineLine()
        {
        }

        #endregion //Constructor

        #region Methods

        #region Internal

        /// <param name="seriesIndex">The zero-based index of the series when using default fill resolution.</param>
        internal ChartFillBase GetResolvedFill(int seriesIndex)
        {
            // An explicit Fill always wins; otherwise the fill is derived for seriesIndex.
            if (this.Fill != null)
                return this.Fill;

            return Utilities.GetContrastingFill(this, seriesIndex);
        }
        #endregion //Internal

        #endregion //Methods
    }
}
