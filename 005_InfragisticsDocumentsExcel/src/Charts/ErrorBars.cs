using System;
using System.Linq;
using System.IO;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Object representing the error bars for a series on a chart.
    /// </summary>
    /// <seealso cref="ErrorBarDirection"/>
    public class ErrorBars : ChartObject
    {
        #region Member Variables

        private ErrorBarDirection _direction;
        private EndStyleCap _endStyle = EndStyleCap.NoCap;
        private ErrorValueType _errorValueType = ErrorValueType.StandardError;
        private ChartFillBase _fill;
        private double _value;
        /// <summary>
        /// A new instance starts at 0.75 pt, with no cap and standard error.
        /// </summary>
        private double _widthInPoints = 0.75;
        private const int DirectionID = 0;
        private const int EndStyleID = 1;
        private const int ErrorValueTypeID = 2;
        private const int FillID = 3;
        private const int ValueID = 4;
        private const int WidthInPointsID = 5;
        private const int NextID = 6;
        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Creates a new instance of the<see cref="ErrorBars"/> class with default values.
        /// </summary>
        public ErrorBars()
            : base(null)
        {
        }

        #endregion //Constructor

        #region Properties

        #region Public Properties

        #region Direction

        /// <summary>
        /// Gets or sets the direction the error bars will be applied.
        /// </summary>
        /// <seealso cref="ErrorBarDirection"/> 
        public ErrorBarDirection Direction
        {
            get { return _direction; }
            set
            {
                // Enum values go through SetEnumProperty rather than SetProperty.
                if (value != _direction)
                    this.SetEnumProperty<ErrorBars, ErrorBarDirection>(this, DirectionID, ref _direction, value);
            }
        }

        #endregion // Direction

        #region EndStyle

        /// <summary>
        /// Gets or sets the style at the end of the error bar.
        /// </summary>
        /// <seealso cref="EndStyleCap"/>
        public EndStyleCap EndStyle
        {
            get { return this._endStyle; }
            set
            {
                if (value != _endStyle)
                    this.SetEnumProperty<ErrorBars, EndStyleCap>(this, EndStyleID, ref _endStyle, value);
            }
        }

        #endregion // EndStyle

        #region ErrorValueType

        /// <summary>
        /// Gets or sets the type of error range value calculation should be used.
        /// </summary>
        /// <seealso cref="ErrorValueType"/>
        public ErrorValueType ErrorValueType
        {
            get { return this._errorValueType; }
            set
            {
                if (value != _errorValueType)
                    this.SetEnumProperty<ErrorBars, ErrorValueType>(this, ErrorValueTypeID, ref _errorValueType, value);
            }
        }

        #endregion // ErrorValueType

        #region Fill

        /// <summary>
        /// Sets or gets the <see cref="ChartFillBase">Fill</see> for a <see cref="ErrorBars"/> instance.
        /// If <b>null</b> the <see cref="ErrorBars"/> will be rendered
        /// automatically. Setting the <see cref="Fill"/> to a <see cref="ChartEmptyFill"/> class causes the line to be rendered with no fill.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// When the <see cref="Fill"/> is not specified the
        /// spreadsheet application will determine the fill from other elements in the chart or theme.
        /// </para>
        /// </remarks>
        public ChartFillBase Fill
        {
            get { return this._fill; }
            set
            {
                var old = this._fill;

                if (value != old)
                {
                    if (value != null)
                    {
                        // A fill already owned by a different chart is rejected.
                        VerifyOwner(value.Owner, this.Owner);
                        value.Initialize(this);
                    }
                    if (old != null)
                        old.Initialize(null);

                    this.SetProperty<ErrorBars, ChartFillBase>(this, FillID, ref _fill, value);
                }
            }
        }

        #endregion // Fill

        #region FillResolved

        internal ChartFillBase FillResolved
        {
            get
            {
                if (_fill != null)
                    return _fill;

                // Without a chart, a new Dark1 fill is built on every read; inside a chart, the
                // chart's shared fill is returned.
                var chart = this.Chart;
                if (chart == null)
                    return ChartSolidFill.Create(WorkbookThemeColorType.Dark1);

                return chart.SolidFill_Dark1;
            }
        }


        #endregion // FillResolved

        #region WidthInPoints

        /// <summary>
        /// Gets or sets the width of the error bars in points.
        /// </summary>
        public double WidthInPoints
        {
            get { return this._widthInPoints; }
            set
            {
                if (value != _widthInPoints)
                    this.SetProperty<ErrorBars, double>(this, WidthInPointsID, ref _widthInPoints, value);
            }
        }

        #endregion // WidthInPoints

        #region Value

        /// <summary>
        /// Gets or sets the value used to apply error bars on the y-axis for the associated series.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The value should be applied based on the <see cref="ErrorValueType"/> that determines if 
        /// the applied value represents the absolute or percentage of the error bars. For instance,
        /// if <see cref="ErrorValueType"/> is set to <see cref="ErrorValueType.PercentOfValue"/>
        /// then a value of 15 would represent a 15% error bars while <see cref="ErrorValueType.AbsoluteError"/>
        /// would instead represent 15 units in the y axis space.
        /// </para>
        /// </remarks>
        /// <seealso cref="ErrorValueType"/>
        public double Value
        {
            get { return _value; }
            set
            {
                if (value != _value)
                    this.SetProperty<ErrorBars, double>(this, ValueID, ref _value, value);
            }
        }

        #endregion // Value

        #endregion // Public Properties

        #endregion // Properties
    }
}
