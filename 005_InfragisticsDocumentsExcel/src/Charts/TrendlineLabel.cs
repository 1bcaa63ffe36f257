namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents the label shown for a <see cref="Trendline"/>.
    /// </summary>
    /// <seealso cref="Trendline.Label"/>
    public class TrendlineLabel : ChartLabelBase
    {
        #region Fields

        /// <summary>
        /// These ids continue after the ids used by ChartLabelBase; derived label types start at
        /// NextTrendlineLabelID.
        /// </summary>
        private const int DisplayEquationID = 17;
        private const int DisplayRSquaredID = 18;
        internal const int NextTrendlineLabelID = 19;

        private bool _displayEquation;
        private bool _displayRSquared;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Constructs a new instance of the <see cref="TrendlineLabel"/>
        /// </summary>
        public TrendlineLabel()
            : base(null)
        {
        }

        #endregion //Constructor

        #region Properties

        #region DisplayEquation

        /// <summary>
        /// Gets or sets a value indicating whether the equation of the trendline is shown in the label.
        /// </summary>
        public bool DisplayEquation
        {
            get { return this._displayEquation; }
            set
            {
                if (value != this._displayEquation)
                    this.SetProperty<TrendlineLabel, bool>(this, DisplayEquationID, ref this._displayEquation, value);
            }
        }

        #endregion // DisplayEquation

        #region DisplayRSquared

        /// <summary>
        /// Gets or sets a value indicating whether the R-squared value of the trendline is shown in the label.
        /// </summary>
        public bool DisplayRSquared
        {
            get { return this._displayRSquared; }
            set
            {
                if (value != this._displayRSquared)
                    this.SetProperty<TrendlineLabel, bool>(this, DisplayRSquaredID, ref this._displayRSquared, value);
            }
        }

        #endregion // DisplayRSquared

        #endregion //Properties
    }
}
