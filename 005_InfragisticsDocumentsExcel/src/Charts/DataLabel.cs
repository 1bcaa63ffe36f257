using System;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Charts;

using Infragistics.Shared;
using System.Drawing.Drawing2D;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents the data label associated with a point on a chart.
    /// </summary>
    public class DataLabel : ChartLabelBase
    {
        #region Member Variables

        #region Internal

        /// <summary>
        /// DataLabel uses ids 17 to 28, so subclasses start at 29; SeriesDataLabels takes 29 to 31.
        /// </summary>
        internal const int NextDataLabelID = 29;

        #endregion // Internal

        #region Private

        private const int HeightID = 17;
        private const int IsDeletedID = 18;
        private const int LabelPositionID = 19;
        private const int SeparatorID = 20;
        private const int ShowBubbleSizeID = 21;
        private const int ShowCategoryNameID = 22;
        private const int ShowLegendKeyID = 23;
        private const int ShowPercentageID = 24;
        private const int ShowRangeID = 25;
        private const int ShowSeriesNameID = 26;
        private const int ShowValueID = 27;
        private const int WidthID = 28;

        private double _height;
        private bool _isDeleted;
        private DataLabelPosition _labelPosition;
        private string _separator;
        private ExcelDefaultableBoolean _showBubbleSize;
        private ExcelDefaultableBoolean _showCategoryName;
        private ExcelDefaultableBoolean _showLegendKey;
        private ExcelDefaultableBoolean _showPercentage;
        private ExcelDefaultableBoolean _showRange;
        private ExcelDefaultableBoolean _showSeriesName;
        /// <summary>
        /// ShowValue is the only Show flag starting at Default explicitly; with no parent labels,
        /// ShowValueResolved then yields true, while the other flags resolve to false.
        /// </summary>
        private ExcelDefaultableBoolean _showValue = ExcelDefaultableBoolean.Default;
        private double _width;

        #endregion // Private

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Creates a new <see cref="DataLabel"/> instance
        /// </summary>
        public DataLabel()
            : this(null)
        {
        }

        internal DataLabel(IChartObject owner)
            : base(owner)
        {
        }

        #endregion // Constructor

        #region Properties

        #region Public

        /// <summary>
        /// Gets <see cref="Formula"/> that is evaluated to get the <see cref="ChartTextAreaBase.Text"/> for this <see cref="DataLabel"/>.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override Formula Formula
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets/sets the height for this <see cref="DataLabel"/> in points.
        /// </summary>
        public virtual double Height
        {
            get { return this._height; }
            set
            {
                if (value == this._height)
                    return;

                // Negative heights throw ArgumentOutOfRangeException through the validation
                // callback.
                this.SetProperty<DataLabel, double>(this, HeightID, ref this._height, value, v =>
                {
                    if (v < 0)
                        throw new ArgumentOutOfRangeException();
                });
            }
        }

        /// <summary>
        /// Gets/sets a value indicating whether the <see cref="DataLabel"/> has been deleted from the source chart.
        /// </summary>
        public virtual bool IsDeleted
        {
            get { return this._isDeleted; }
            set
            {
                if (value == this._isDeleted)
                    return;

                this.SetProperty<DataLabel, bool>(this, IsDeletedID, ref this._isDeleted, value);
            }
        }

        /// <summary>
        /// Gets/sets data label position for this <see cref="DataLabel"/>.
        /// </summary>
        public DataLabelPosition LabelPosition
        {
            get { return this._labelPosition; }
            set
            {
                if (value == this._labelPosition)
                    return;

                this.SetProperty<DataLabel, DataLabelPosition>(this, LabelPositionID, ref this._labelPosition, value);
            }
        }

        /// <summary>
        /// Gets/sets the position of the <see cref="DataLabel"/> within the source chart.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override ElementPosition Position
        {
            // Data labels always report Automatic and silently ignore assignment, so
            // ShouldSerialize never sees a non-default position here.
            get { return ElementPosition.Automatic; }
            set { }
        }

        /// <summary>
        /// Gets/sets the string that will be used to separate any objects that are in more than one <see cref="DataLabel"/>, for example, the category name,
        /// the value, and the bubble size (but not the name of the chart or the plot's series are displayed.) This value can be empty, in which case the
        /// Separator is not used to show the element, which can be stacked.
        /// </summary>
        /// <seealso cref="ShowBubbleSize"/>
        /// <seealso cref="ShowCategoryName"/>
        /// <seealso cref="ShowLegendKey"/>
        /// <seealso cref="ShowPercentage"/>
        /// <seealso cref="ShowRange"/>
        /// <seealso cref="ShowSeriesName"/>
        /// <seealso cref="ShowValue"/>
        public string Separator
        {
            get { return this._separator; }
            set
            {
                // Unlike the other setters there is no equality check here, so the same value is
                // passed to SetProperty each time.
                this.SetProperty<DataLabel, string>(this, SeparatorID, ref this._separator, value);
            }
        }
        
        /// <summary>
        /// Gets/sets a value that indicates whether the size is displayed in a <see cref="DataLabel"/>.  Unless specifically set
        /// the values will default to that of the parent <see cref="SeriesDataLabels"/> object.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> that indicates whether the size is displayed in a <see cref="DataLabel"/>.
        /// Unless specifically set the values will default to that of the parent
        /// <see cref="SeriesDataLabels"/> object. The default value is False.
        /// </value>
        public ExcelDefaultableBoolean ShowBubbleSize
        {
            get { return this._showBubbleSize; }
            set
            {
                this.SetProperty<DataLabel, ExcelDefaultableBoolean>(this, ShowBubbleSizeID, ref this._showBubbleSize, value);
            }
        }

        /// <summary>
        /// An explicit True or False wins; Default defers to the series labels, and with no series
        /// labels the result is false.
        /// </summary>
        internal virtual bool ShowBubbleSizeResolved
        {
            get
            {
                if (this.ShowBubbleSize != ExcelDefaultableBoolean.Default)
                    return this.ShowBubbleSize == ExcelDefaultableBoolean.True;

                SeriesDataLabels dataLabels = this.DataLabels;
                return dataLabels != null && dataLabels.ShowBubbleSize == ExcelDefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Gets/sets a value that indicates whether the category name is displayed in a <see cref="DataLabel"/>.  Unless specifically set
        /// the values will default to that of the parent <see cref="SeriesDataLabels"/> object.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> that indicates whether the category name is displayed in
        /// <see cref="DataLabel"/>. Unless specifically set the values will default to that of the parent
        /// <see cref="SeriesDataLabels"/> object. The default value is False.
        /// </value>
        public ExcelDefaultableBoolean ShowCategoryName
        {
            get { return this._showCategoryName; }
            set
            {
                this.SetProperty<DataLabel, ExcelDefaultableBoolean>(this, ShowCategoryNameID, ref this._showCategoryName, value);
            }
        }

        internal bool ShowCategoryNameResolved
        {
            get
            {
                if (this.ShowCategoryName != ExcelDefaultableBoolean.Default)
                    return this.ShowCategoryName == ExcelDefaultableBoolean.True;

                SeriesDataLabels dataLabels = this.DataLabels;
                return dataLabels != null && dataLabels.ShowCategoryName == ExcelDefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Gets/sets a value that indicates whether the legend key is displayed in a <see cref="DataLabel"/>.  Unless specifically set
        /// the values will default to that of the parent <see cref="SeriesDataLabels"/> object.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> that indicates whether the legend key is displayed in a
        /// <see cref="DataLabel"/>. Unless specifically set the values will default to that of the parent
        /// <see cref="SeriesDataLabels"/> object. The default value is False.
        /// </value>
        public ExcelDefaultableBoolean ShowLegendKey
        {
            get { return this._showLegendKey; }
            set
            {
                this.SetProperty<DataLabel, ExcelDefaultableBoolean>(this, ShowLegendKeyID, ref this._showLegendKey, value);
            }
        }

        internal bool ShowLegendKeyResolved
        {
            get
            {
                if (this.ShowLegendKey != ExcelDefaultableBoolean.Default)
                    return this.ShowLegendKey == ExcelDefaultableBoolean.True;

                SeriesDataLabels dataLabels = this.DataLabels;
                return dataLabels != null && dataLabels.ShowLegendKey == ExcelDefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Gets/sets a value that indicates whether the percentage value of point is displayed in a <see cref="DataLabel"/>.  Unless specifically set
        /// the values will default to that of the parent <see cref="SeriesDataLabels"/> object.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> that indicates whether the percentage value of the point in
        /// <see cref="DataLabel"/>. Unless specifically set the values will default to that of the parent
        /// <see cref="SeriesDataLabels"/> object. The default value is False.
        /// </value>
        public ExcelDefaultableBoolean ShowPercentage
        {
            get { return this._showPercentage; }
            set
            {
                this.SetProperty<DataLabel, ExcelDefaultableBoolean>(this, ShowPercentageID, ref this._showPercentage, value);
            }
        }

        internal bool ShowPercentageResolved
        {
            get
            {
                if (this.ShowPercentage != ExcelDefaultableBoolean.Default)
                    return this.ShowPercentage == ExcelDefaultableBoolean.True;

                SeriesDataLabels dataLabels = this.DataLabels;
                return dataLabels != null && dataLabels.ShowPercentage == ExcelDefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Gets/sets a value that indicates whether the name of the series is displayed in a
        /// <see cref="DataLabel"/>.  Unless specifically set the values
        /// will default to that of the parent <see cref="SeriesDataLabels"/> object.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> that indicates whether the name of the series is displayed in a
        /// <see cref="DataLabel"/>. Unless specifically set the values will default to that of
        /// the parent <see cref="SeriesDataLabels"/>. The default value is False.
        /// </value>
        public ExcelDefaultableBoolean ShowSeriesName
        {
            get { return this._showSeriesName; }
            set
            {
                this.SetProperty<DataLabel, ExcelDefaultableBoolean>(this, ShowSeriesNameID, ref this._showSeriesName, value);
            }
        }

        internal bool ShowSeriesNameResolved
        {
            get
            {
                if (this.ShowSeriesName != ExcelDefaultableBoolean.Default)
                    return this.ShowSeriesName == ExcelDefaultableBoolean.True;

                SeriesDataLabels dataLabels = this.DataLabels;
                return dataLabels != null && dataLabels.ShowSeriesName == ExcelDefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Gets/sets a value that indicates whether the range is displayed in a <see cref="DataLabel"/>. This applies only to StockMarketChartyTypes. Unless
        /// specifically set the values will default to that of the parent <see cref="SeriesDataLabels"/> object.  Unless specifically set the values will
        /// default to that of the parent <see cref="SeriesDataLabels"/> object. The default value is False.
        /// </summary>
        public ExcelDefaultableBoolean ShowRange
        {
            get { return this._showRange; }
            set
            {
                this.SetProperty<DataLabel, ExcelDefaultableBoolean>(this, ShowRangeID, ref this._showRange, value);
            }
        }

        internal bool ShowRangeResolved
        {
            get
            {
                if (this.ShowRange != ExcelDefaultableBoolean.Default)
                    return this.ShowRange == ExcelDefaultableBoolean.True;

                SeriesDataLabels dataLabels = this.DataLabels;
                return dataLabels != null && dataLabels.ShowRange == ExcelDefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Gets/sets a value that indicates whether the value of the point is displayed in a <see cref="DataLabel"/>.  Unless
        /// specifically set the values will default to that of the parent <see cref="SeriesDataLabels"/> object.
        /// </summary>
        /// <value>
        /// A <see cref="Boolean"/> that indicates whether the value of the point is displayed in a
        /// <see cref="DataLabel"/>. Unless specifically set the values will default to that of the parent
        /// <see cref="SeriesDataLabels"/> object.  The default value is True.
        /// </value>
        public ExcelDefaultableBoolean ShowValue
        {
            get { return this._showValue; }
            set
            {
                this.SetProperty<DataLabel, ExcelDefaultableBoolean>(this, ShowValueID, ref this._showValue, value);
            }
        }

        internal bool ShowValueResolved
        {
            get
            {
                if (this.ShowValue != ExcelDefaultableBoolean.Default)
                    return this.ShowValue == ExcelDefaultableBoolean.True;

                SeriesDataLabels dataLabels = this.DataLabels;
                // The reverse of the other Show flags: with no series labels, Default resolves to
                // true, so values show by default.
                return dataLabels == null || dataLabels.ShowValue == ExcelDefaultableBoolean.True;
            }
        }

        /// <summary>
        /// Gets/sets the width for this <see cref="DataLabel"/> in points.
        /// </summary>
        public virtual double Width
        {
            get { return this._width; }
            set
            {
                if (value == this._width)
                    return;

                this.SetProperty<DataLabel, double>(this, WidthID, ref this._width, value, v =>
                {
                    if (v < 0)
                        throw new ArgumentOutOfRangeException();
                });
            }
        }

        #endregion // Public

        #region Internal

        /// <summary>
        /// Precedence is this label's fill, then the series labels' resolved fill, then a new empty
        /// fill.
        /// </summary>
        internal override ChartFillBase FillResolved
        {
            get
            {
                if (this.Fill != null)
                    return this.Fill;

                SeriesDataLabels seriesDataLabels = this.DataLabels;
                if (seriesDataLabels != null)
                    return seriesDataLabels.FillResolved;

                return new ChartEmptyFill();
            }
        }

        internal ChartBorder BorderResolved
        {
            get
            {
                if (this.Border != null)
                    return this.Border;

                SeriesDataLabels seriesDataLabels = this.DataLabels;
                // Unlike FillResolved this can return null when neither level sets a border.
                return seriesDataLabels != null ? seriesDataLabels.Border : null;
            }
        }

        internal IWorkbookFont DefaultFontResolved
        {
            get
            {
                SeriesDataLabels seriesDataLabels = this.DataLabels;
                // This label's font comes first in the merge, so its attributes take precedence
                // over the series labels' font.
                return seriesDataLabels == null ? this.DefaultFont : Utilities.MergeWorkbookFont(new IWorkbookFont[] { this.DefaultFont, seriesDataLabels.DefaultFont }, this.Workbook);
            }
        }

        /// <summary>
        /// Parent labels exist only when the owner chain is DataPoint, then DataPointCollection,
        /// then Series; any other owner yields null and all resolved values use their own
        /// fallbacks.
        /// </summary>
        internal virtual SeriesDataLabels DataLabels
        {
            get
            {
                DataPoint dataPoint = this.Owner as DataPoint;
                DataPointCollection dataPointCollection = dataPoint == null ? null : dataPoint.Owner as DataPointCollection;
                Series series = dataPointCollection == null ? null : dataPointCollection.Owner as Series;
                return series == null ? null : series.DataLabels;
            }
        }

        #endregion //Internal

        #endregion // Properties           

        #region Methods

        #region Public

        /// <summary>
        /// Parses the specified formula in context of this <see cref="DataLabel"/>, and sets the produced formula as the formula that is evaluated
        /// to get the text for this <see cref="DataLabel"/>.
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="cellReferenceMode"></param>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override void SetFormula(String formula, CellReferenceMode? cellReferenceMode = null)
        {
            base.SetFormula(formula, cellReferenceMode);
        }
        #endregion // Public

        #region Internal

        /// <summary>
        /// Defaults to False rather than Default, so the labels stop inheriting from the series;
        /// pass Default to restore inheritance.
        /// </summary>
        internal void InitializeAllShowProperties(ExcelDefaultableBoolean value = ExcelDefaultableBoolean.False)
        {
            this.ShowBubbleSize = value;
            this.ShowCategoryName = value;
            this.ShowLegendKey = value;
            this.ShowPercentage = value;
            this.ShowRange = value;
            this.ShowSeriesName = value;
            this.ShowValue = value;
        }

        #endregion //Internal

        #endregion // Methods
    }
}
