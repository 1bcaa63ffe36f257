using Infragistics.Documents.Excel.Serialization;
using Serialization = Infragistics.Documents.Excel.Serialization;
using System.Drawing.Drawing2D;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Returns or sets a subclass of <see cref="ChartFillBase"/> that specifies that the element of the chart
    /// should not have a fill (i.e. is renderered transparent).
    /// </summary>
    /// <seealso cref="LeaderLines.Fill"/>
    /// <seealso cref="ChartSolidFill"/>
    /// <seealso cref="ChartGradientFill"/>
    /// <seealso cref="ChartEmptyFill"/>
    /// <seealso cref="DisplayUnitLabel.Fill"/>
    /// <seealso cref="Floor.Fill"/>
    /// <seealso cref="GeographyArea.Fill"/>
    /// <seealso cref="TrendlineLine.Fill"/>
    public class ChartEmptyFill : ChartFillBase
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="ChartEmptyFill"/> class.
        /// </summary>
        public ChartEmptyFill()
            : base(null)
        {
        }

        #endregion //Constructor

    }
}
