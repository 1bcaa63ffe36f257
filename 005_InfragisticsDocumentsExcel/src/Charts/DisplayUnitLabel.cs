namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents a label shown on a chart's axis for the value of the <see cref="ChartAxis.DisplayUnit"/>.
    /// </summary>
    /// <seealso cref="ChartAxis.DisplayUnit"/>
    /// <seealso cref="ChartAxis.DisplayUnitLabel"/>
    /// <seealso cref="ChartAxis.DisplayUnitLabelVisible"/>
    public class DisplayUnitLabel : ChartTextAreaBase
    {
        #region Constructor

        /// <summary>
        /// Constructs a new instance of the label
        /// </summary>
        public DisplayUnitLabel()
            : base(null)
        {
        }

        #endregion //Constructor
    }
}
