namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// This class encapsulates category axis binning properties.
    /// </summary>
    public class CategoryAxisBinning
    {
        // Constructor for BinWidth (NumberOfBins points to null)

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryAxisBinning"/> class.
        /// </summary>
        /// <param name="binWidth">The length of each bin interval on the category axis. This property is used for category axes with a category axis type of <see cref="CategoryAxisType.Value"/>. This property cannot be assigned the same value as <see cref="NumberOfBins"/>.</param>
        /// <param name="overflow">Indicates whether overflow binning is enabled on a category axis with a category axis type of <see cref="CategoryAxisType.Value"/>. If <see cref="Overflow"/> is <b>true</b>, all data points from the underlying values that are past a certain value are included in one category bin.</param>
        /// <param name="overflowThreshold">The value from which all data points are included in one category bin when <see cref="Overflow"/> is true. Must be greater than 0. This property is ignored unless <see cref="Overflow"/> is <b>true</b>.</param>
        /// <param name="underflow">Indicates whether underflow binning is enabled on a category axis with a category axis type of <see cref="CategoryAxisType.Value"/>. If <see cref="Underflow"/> is <b>true</b>, all data points from the underlying values that are before a certain value are included in one category bin.</param>
        /// <param name="underflowThreshold">The value up to which all data points are included in one category bin when <see cref="Underflow"/> is true. Must be greater than 0. This property is ignored unless <see cref="Underflow"/> is <b>true</b>.</param>
        public CategoryAxisBinning(
            double? binWidth = null,
            bool overflow = false,
            double? overflowThreshold = null,
            bool underflow = false,
            double? underflowThreshold = null)
          : this(binWidth, null, overflow, overflowThreshold, underflow, underflowThreshold, IntervalClosedSide.Right)
        {
        }


        // Constructor for NumberOfBins (BinWidth points to null)

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryAxisBinning"/> class.
        /// </summary>
        /// <param name="numberOfBins">Specifies the number of bins on a category axis with a category axis type of <see cref="CategoryAxisType.Value"/>. Must be greater than 0 in order for it to take effect. This cannot be assigned the same value as <see cref="BinWidth"/>.</param>
        /// <param name="overflow">Indicates whether overflow binning is enabled on a category axis with a category axis type of <see cref="CategoryAxisType.Value"/>. If <see cref="Overflow"/> is <b>true</b>, all data points from the underlying values that are past a certain value are included in one category bin.</param>
        /// <param name="overflowThreshold">The value from which all data points are included in one category bin when <see cref="Overflow"/> is true. Must be greater than 0. This property is ignored unless <see cref="Overflow"/> is <b>true</b>.</param>
        /// <param name="underflow">Indicates whether underflow binning is enabled on a category axis with a category axis type of <see cref="CategoryAxisType.Value"/>. If <see cref="Underflow"/> is <b>true</b>, all data points from the underlying values that are before a certain value are included in one category bin.</param>
        /// <param name="underflowThreshold">The value up to which all data points are included in one category bin when <see cref="Underflow"/> is true. Must be greater than 0. This property is ignored unless <see cref="Underflow"/> is <b>true</b>.</param>
        public CategoryAxisBinning(
            int? numberOfBins = null,
            bool overflow = false,
            double? overflowThreshold = null,
            bool underflow = false,
            double? underflowThreshold = null)
          : this(null, numberOfBins, overflow, overflowThreshold, underflow, underflowThreshold, IntervalClosedSide.Right)
        {
        }

        // Along with the above constructors, the default constructor is internal
        // so it can be used by the chart XML deserializer.

        internal CategoryAxisBinning()
        {
        }

        // The full constructor is for internal use only
        internal CategoryAxisBinning(
            double? binWidth,
            int? numberOfBins,
            bool overflow,
            double? overflowThreshold,
            bool underflow,
            double? underflowThreshold,
            IntervalClosedSide intervalClosedSide)
        {
            // The public constructors always leave either BinWidth or NumberOfBins null. Only this
            // internal path can set both.
            this.BinWidth = binWidth;
            this.NumberOfBins = numberOfBins;

            this.Overflow = overflow;
            this.OverflowThreshold = overflowThreshold;

            this.Underflow = underflow;
            this.UnderflowThreshold = underflowThreshold;

            // The public constructors always pass Right, so their intervals have the form (a, b].
            this.IntervalClosedSide = intervalClosedSide;
        }

        /// <summary>
        /// The length of each bin interval on the category axis. This property is used for category axes
        /// with a category axis type of <see cref="CategoryAxisType.Value"/>. This property and
        /// <see cref="NumberOfBins"/> are the two values that  determine the bin width,
        /// and only one can have a non-null value. Accordingly, this cannot be assigned the same value as
        /// <see cref="NumberOfBins"/>.
        /// </summary>
        public double? BinWidth { get; private set; }

        /// <summary>
        /// Used internally to tell the serializer whether the RH side ( a _ value="1" ) or the 
        /// LH side ( no _ value="1" ) of an interval is closed i.e. whether the interval is (a, b] or [a, b).
        /// </summary>
        internal IntervalClosedSide IntervalClosedSide { get; private set; }

        /// <summary>
        /// Specifies the number of bins on a category axis with a category axis type of <see cref="CategoryAxisType.Value"/>.
        /// </summary>
        /// <remarks>
        /// This property must be greater than 0 in order for it to take effect. This cannot be assigned the same value as <see cref="BinWidth"/>.
        /// </remarks>
        public int? NumberOfBins { get; private set; }

        /// <inheritdoc cref="Microsoft.Office.Core.IAxisBin.Overflow"/>
        public bool Overflow { get; private set; }

        /// <summary>
        /// The value from which all data points are included in one category bin when <see cref="Overflow"/> is true.
        /// </summary>
        /// <remarks>
        /// This property must be greater than 0. This property is ignored unless <see cref="Overflow"/> is <b>true</b>.
        /// </remarks>
        public double? OverflowThreshold { get; private set; }

        /// <inheritdoc cref="Microsoft.Office.Core.IAxisBin.Underflow"/>
        public bool Underflow { get; private set; }

        /// <summary>
        /// The value up to which all data points are included in one category bin when underflow property is set to true.
        /// </summary>
        /// <remarks>
        /// This property must be greater than 0. This property is ignored unless <see cref="Underflow"/> is <b>true</b>.
        /// </remarks>
        public double? UnderflowThreshold { get; private set; }

    }
}
