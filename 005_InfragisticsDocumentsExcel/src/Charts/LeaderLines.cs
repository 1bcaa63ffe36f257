namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Set of properties representing the line connecting a data point in a pie chart with an associated callout label.
    /// </summary>
    /// <remarks>
    /// These are default formatting values used when instances of <see cref="DataPoint"/> do not specify their own colors.
    /// </remarks>
    public class LeaderLines : ChartLineBase
    {
        #region Fields

        private ChartFillBase _defaultFill;

        #endregion // Fields

        #region Constructor

        public LeaderLines()
            : this(null)
        {
        }

        internal LeaderLines(IChartObject owner)
            : base(owner)
        {
        }

        #endregion // Constructor

        #region Properties

        #region FillResolved

        /// <summary>
        /// The default fill is created once and cached, so repeated reads return the same instance.
        /// It is Dark1 with luminance modulation 0.35 and offset 0.65, and no alpha.
        /// </summary>
        internal ChartFillBase FillResolved
        {
            get
            {
                if (this.Fill != null)
                    return this.Fill;

                if (_defaultFill == null)
                {
                    _defaultFill = ChartSolidFill.Create(WorkbookThemeColorType.Dark1, null, 0.35, 0.65);
                }

                return _defaultFill;
            }
        }

        #endregion // FillResolved

        #endregion // Properties
    }
}
