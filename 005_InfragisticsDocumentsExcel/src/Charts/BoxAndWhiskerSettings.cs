namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// This class encapsulates the box and whisker settings of a chart.
    /// </summary>
    public class BoxAndWhiskerSettings
    {
        internal const bool DefaultShowInnerPoints = false;
        internal const bool DefaultShowOutlierPoints = true;
        internal const bool DefaultShowMeanMarkers = true;
        internal const bool DefaultShowMeanLine = false;
        /// <summary>
        /// This default is used by the constructor below, which defaults quartileCalculation
        /// to InclusiveMedian.
        /// </summary>
        internal const QuartileCalculation DefaultQuartileCalculation = QuartileCalculation.InclusiveMedian;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoxAndWhiskerSettings"/> class.
        /// </summary>
        /// <param name="showInnerPoints">Returns or sets the value that determines whether data points within the
        /// bounds of the inner whiskers are displayed.</param>
        /// <param name="showOutlierPoints">Returns or sets the value that determines whether data points outside
        /// the bounds of the inner whiskers are displayed.</param>
        /// <param name="showMeanMarkers">Returns or sets the value that determines whether mean markers are displayed.</param>
        /// <param name="showMeanLine">Returns or sets the value that determines whether a line that connects all mean markers of box and whisker series
        /// in a chart is displayed.</param>
        /// <param name="quartileCalculation">Returns or sets the value specifying how a series's quartiles are calculated.
        /// See <see cref="QuartileCalculation"/>.</param>
        public BoxAndWhiskerSettings(
            bool showInnerPoints = DefaultShowInnerPoints,
            bool showOutlierPoints = DefaultShowOutlierPoints,
            bool showMeanMarkers = DefaultShowMeanMarkers,
            bool showMeanLine = DefaultShowMeanLine,
            QuartileCalculation quartileCalculation = DefaultQuartileCalculation)
        {
            // All properties are set only here, so an instance never changes after it is
            // constructed.
            this.ShowInnerPoints = showInnerPoints;
            this.ShowOutlierPoints = showOutlierPoints;
            this.ShowMeanMarkers = showMeanMarkers;
            this.ShowMeanLine = showMeanLine;
            this.QuartileCalculation = quartileCalculation;
        }

        /// <summary>
        /// Returns or sets the value that determines whether data points within the
        /// bounds of the inner whiskers are displayed.
        /// </summary>
        public bool ShowInnerPoints { get; private set; }

        /// <summary>
        /// Returns or sets the value that determines whether data points outside
        /// the bounds of the inner whiskers are displayed.
        /// </summary>
        public bool ShowOutlierPoints { get; private set; }

        /// <summary>
        /// Returns or sets the value that determines whether mean markers are displayed.
        /// </summary>
        public bool ShowMeanMarkers { get; private set; }

        /// <summary>
        /// Returns or sets the value that determines whether a line that connects all mean markers of box and whisker series
        /// in a chart is displayed.
        /// </summary>
        public bool ShowMeanLine { get; private set; }

        /// <summary>
        /// Returns or sets the value specifying how a series's quartiles are calculated.
        /// See <see cref="QuartileCalculation"/>.
        /// </summary>
        public QuartileCalculation QuartileCalculation { get; private set; }
    }
}
