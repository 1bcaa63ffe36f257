using System;
using System.Linq;
using Serialization = Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents the trendline used in a chart
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Trendlines represent the best fit values computed from the values in a series and can be useful in predicting future values from curent values.
    /// </para>
    /// </remarks>
    public class Trendline : ChartObject
    {
        #region Fields

        /// <summary>
        /// Property ids passed to SetProperty; NextID follows the last one.
        /// </summary>
        private const int BackwardID = 0;
        private const int ForwardID = 1;
        private const int InterceptID = 2;
        private const int LabelID = 3;
        private const int LineID = 4;
        private const int NameID = 5;
        private const int OrderID = 6;
        private const int PeriodID = 7;
        private const int TrendlineTypeID = 8;
        private const int NextID = 9;
        internal const int DefaultPeriod = 2;

        private double _backward;
        private double _forward;
        private double? _intercept;
        private TrendlineLabel _label;
        private LegendEntry _legendEntry;
        private TrendlineLine _line;
        private string _name;
        internal const double DefaultWidthInPoints = 1.5;

        private TrendlinePolynomialOrder _order = TrendlinePolynomialOrder.Second;
        private int _period = Trendline.DefaultPeriod;
        private TrendlineType _trendlineType = TrendlineType.Linear;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Every new trendline starts with a 1.5 pt solid Dark1 line instead of a null line.
        /// </summary>
        internal Trendline(TrendlineCollection owner)
            : base(owner)
        {
            TrendlineLine line = new TrendlineLine();
            line.Fill = new ChartSolidFill(new WorkbookColorInfo(WorkbookThemeColorType.Dark1));
            line.WidthInPoints = Trendline.DefaultWidthInPoints;
            _line = line;
        }

        #endregion //Constructor

        #region Base class overrides

        #region IsReferencingAnythingInRegionImpl

        internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
        {
            if (_label != null && _label.IsReferencingAnythingInRegionImpl(ws, region))
                return true;

            return false;
        }

        #endregion // IsReferencingAnythingInRegionImpl

        #region IterateFormulasImpl

        internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
        {
            if (_label != null)
                _label.IterateFormulasImpl(callback);
        }

        #endregion // IterateFormulasImpl

        #region OnShiftRegionImpl

        internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (_label != null)
                _label.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
        }

        #endregion // OnShiftRegionImpl

        #region VerifyFormulasImpl

        internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
        {
            if (_label != null)
                _label.VerifyFormulasImpl(removedWorksheet);
        }

        #endregion // VerifyFormulasImpl

        #endregion // Base class overrides

        #region Properties

        #region Public Properties

        #region Backward

        /// <summary>
        /// Extends the trendline backward from the x intercept value.
        /// </summary>
        public double Backward
        {
            get { return _backward; }
            set
            {
                if (value != _backward)
                    this.SetProperty<Trendline, double>(this, BackwardID, ref this._backward, value);
            }
        }

        #endregion //Backward

        #region Forward

        /// <summary>
        /// Extends the trendline forward from the x intercept value.
        /// </summary>
        public double Forward
        {
            get { return _forward; }
            set
            {
                if (value != _forward)
                    this.SetProperty<Trendline, double>(this, ForwardID, ref this._forward, value);
            }
        }

        #endregion // Forward

        #region Intercept

        /// <summary>
        /// Gets or sets the y intercept value at which the trendline crosses the Y axis.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// A value of null indicates the trendline will automatically cross the Y axis based on its computed value.
        /// </para>
        /// </remarks>
        public double? Intercept
        {
            get { return _intercept; }
            set
            {
                if (value != _intercept)
                    this.SetProperty<Trendline, double?>(this, InterceptID, ref this._intercept, value);
            }
        }

        #endregion // Intercept

        #region Label

        /// <summary>
        /// Returns or sets the <see cref="TrendlineLabel"/>.
        /// </summary>
        public TrendlineLabel Label
        {
            get { return this._label; }
            set
            {
                TrendlineLabel old = this._label;

                // The new label is attached before the old one is detached, and then the change is
                // recorded through SetProperty.
                if (value != old)
                {
                    if (value != null)
                    {
                        // A label owned by a different chart is rejected by VerifyOwner.
                        VerifyOwner(value.Owner, this.Owner);
                        value.Initialize(this);
                    }

                    if (old != null)
                        old.Initialize(null);

                    this.SetProperty<Trendline, TrendlineLabel>(this, LabelID, ref _label, value);
                }
            }
        }

        #endregion // Label

        #region LegendEntry

        /// <summary>
        /// Returns or sets the <see cref="LegendEntry"/>
        /// </summary>
        /// <value>The <see cref="LegendEntry"/> used in the chart.</value>
        /// <remarks>
        /// <para class="body">
        /// The legend entry will always be returned; if none was set, a default entry is created on first access.
        /// </para>
        /// </remarks>
        public LegendEntry LegendEntry
        {
            get
            {
                // Created lazily, so the getter never returns null.
                if (_legendEntry == null)
                    _legendEntry = new LegendEntry(this);

                return _legendEntry;
            }

            // Setting the entry here skips the owner check and the change notification.
            internal set
            {
                if (value != null)
                    value.Initialize(this);

                _legendEntry = value;
            }
        }

        #endregion // LegendEntry

        #region Line

        /// <summary>
        /// Returns or sets the <see cref="TrendlineLine"/>.
        /// </summary>
        public TrendlineLine Line
        {
            get { return this._line; }
            set
            {
                TrendlineLine old = this._line;

                if (value != old)
                {
                    if (value != null)
                    {
                        VerifyOwner(value.Owner, this.Owner);
                        value.Initialize(this);
                    }

                    if (old != null)
                        old.Initialize(null);

                    this.SetProperty<Trendline, TrendlineLine>(this, LineID, ref _line, value);
                }
            }
        }

        #endregion // Line

        #region Name

        /// <summary>
        /// Returns or sets a string containin the name of the trendline as shown in the user interface.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set
            {
                if (value != this._name)
                    this.SetProperty<Trendline, string>(this, NameID, ref this._name, value);
            }
        }

        #endregion // Name

        #region Order

        /// <summary>
        /// Sets or gets the order of the polynomial trendline.
        /// </summary>
        /// <seealso cref="TrendlineType"/>
        public TrendlinePolynomialOrder Order
        {
            get { return this._order; }
            set
            {
                if (value != this._order)
                    this.SetProperty<Trendline, TrendlinePolynomialOrder>(this, OrderID, ref this._order, value);
            }
        }

        #endregion // Order

        #region Period

        /// <summary>
        /// Sets or gets the period of the trendline.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This property is used when the trendline is a moving average in which case it determines how many data points are used
        /// in the average calculation.
        /// </para>
        /// </remarks>
        /// <seealso cref="TrendlineType"/>
        public int Period
        {
            get { return this._period; }
            set
            {
                if (value != this._period)
                    this.SetProperty<Trendline, int>(this, PeriodID, ref this._period, value);
            }
        }

        #endregion // Period

        #region TrendlineType

        /// <summary>
        /// Sets or gets the type of the trendline.
        /// </summary>
        /// <seealso cref="Order"/><seealso cref="Period"/>
        public TrendlineType TrendlineType
        {
            get { return this._trendlineType; }
            set
            {
                if (value != this._trendlineType)
                    this.SetProperty<Trendline, TrendlineType>(this, TrendlineTypeID, ref this._trendlineType, value);
            }
        }

        #endregion // TrendlineType

        #endregion // Public Properties

        #endregion //Properties
    }
}
