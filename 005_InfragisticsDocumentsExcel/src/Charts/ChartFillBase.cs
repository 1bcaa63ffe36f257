using Infragistics.Documents.Excel.Serialization;
using Serialization = Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Base class for all fill classes representing the fill used for the area of a specific element of the chart.
    /// </summary>
    /// <seealso cref="LeaderLines.Fill"/>
    /// <seealso cref="ChartSolidFill"/>
    /// <seealso cref="ChartGradientFill"/>
    /// <seealso cref="ChartEmptyFill"/>
    /// <seealso cref="DisplayUnitLabel.Fill"/>
    /// <seealso cref="Floor.Fill"/>
    /// <seealso cref="GeographyArea.Fill"/>
    /// <seealso cref="TrendlineLine.Fill"/>
    public abstract class ChartFillBase : ChartObject
    {
        #region Constructor

        /// <summary>
        /// The owner is null on creation and is set when the fill is assigned to an element's Fill
        /// property.
        /// </summary>
        internal ChartFillBase(IChartObject owner)
            : base(owner)
        {
        }
        #endregion //Constructor
    }
}
