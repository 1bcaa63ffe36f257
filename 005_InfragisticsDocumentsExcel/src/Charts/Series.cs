using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Represents a data series in a chart.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// A <see cref="Series"/> consists of the following:
    /// <ul class="stylelibrelist">
    /// <li>
    /// <see cref="Name"/> - a <see cref="SeriesName"/> object.
    /// </li>
    /// <li>
    /// <see cref="Values"/> - a <see cref="SeriesValues"/> object. This may be null if 
    /// the <see cref="Series"/> is not initialized from a worksheet.
    /// </li>
    /// <li>
    /// <see cref="XValues"/> - a <see cref="Charts.XValues"/> object. This may be null if 
    /// the <see cref="Series"/> is not initialized from a worksheet.
    /// </li>
    /// <li>
    /// <see cref="ErrorBars"/> - an optional <see cref="Charts.ErrorBars"/> object.
    /// </li>
    /// <li>
    /// <see cref="TrendlineCollection"/> - an optional collection of <see cref="Charts.Trendline"/> objects.
    /// </li>
    /// <li>
    /// <see cref="DataLabels"/> - an optional <see cref="SeriesDataLabels"/> object.
    /// </li>
    /// </ul>
    /// </para>
    /// </remarks>
    [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
    public class Series : ChartObject
    {
        #region Constants

        internal const int DefaultMarkerSize = 5;
        internal const int DefaultPieExplosion = 10;
        internal const int DefaultPictureUnit = 1;
        internal const int MaxPieExplosion = 400;

        private const int ApplyPicToEndID = 0;
        private const int ApplyPicToFrontID = 1;
        private const int ApplyPicToSidesID = 2;
        private const int AxisBinningID = 3;
        private const int AxisGroupID = 4;
        private const int BarShapeID = 5;
        private const int BorderID = 6;
        private const int BoxAndWhiskerSettingsID = 7;
        private const int BubbleSizesID = 8;
        private const int ChartTypeID = 9;
        private const int ErrorBarsID = 10;
        private const int ExplosionID = 11;
        private const int FillID = 12;
        private const int GeographicMapSettingsID = 13;
        private const int InvertIfNegativeID = 14;
        private const int LeaderLinesID = 15;
        private const int LineID = 16;
        private const int MarkerBorderID = 17;
        private const int MarkerFillID = 18;
        private const int MarkerSizeID = 19;
        private const int MarkerStyleID = 20;
        private const int NameID = 21;
        private const int OwningSeriesID = 22;
        private const int PictureTypeID = 23;
        private const int PictureUnitID = 24;
        private const int PlotOrderID = 25;
        private const int ShowDataLabelsID = 26;
        private const int ShowWaterfallConnectorLinesID = 27;
        private const int SmoothID = 28;
        private const int TypeID = 29;
        private const int XValuesID = 30;
        internal const int ValuesID = 31;

        /// <summary>
        /// This is one past the last property ID. Any new ID must be unique, because the IDs
        /// identify properties in change and undo callbacks.
        /// </summary>
        private const int NextID = 32;

        #endregion // Constants

        #region Member Variables

        private CategoryAxisBinning _axisBinning;
        private AxisGroup _axisGroup = AxisGroup.Primary;
        private BarShape? _barShape;
        private ChartBorder _border;
        private BoxAndWhiskerSettings _boxAndWhiskerSettings;
        private SeriesValues _bubbleSizes;
        private ChartType _chartType = ChartType.Area;
        private SeriesDataLabels _dataLabels;
        private DataPointCollection _dataPointCollection;
        private ErrorBars _errorBars;
        /// <summary>
        /// -1 means unset. Explosion reports this as 0, and ExplosionResolved derives a value from
        /// the chart type.
        /// </summary>
        private int _explosion = -1;
        private ChartFillBase _fill;
        private GeographicMapSettings _geographicMapSettings;
        private LeaderLines _leaderLines;
        private ChartLine _line;
        private ChartBorder _markerBorder;
        private ChartFillBase _markerFill;
        private int? _markerSize;
        private MarkerStyle _markerStyle = MarkerStyle.None;
        private SeriesName _name;
        private Series _owningSeries;
        private PictureType _pictureType = PictureType.Scale;
        private double _pictureUnit = DefaultPictureUnit;
        private int _plotOrder;
        private SeriesType _type = SeriesType.Bar;
        private TrendlineCollection _trendlineCollection;
        private SeriesValues _values;
        private XValues _xValues;

        /// <summary>
        /// This is all zero bits, so every flag starts false. The constructor then turns
        /// ShowWaterfallConnectorLines on.
        /// </summary>
        private static readonly BitValues DefaultBitValues;
        private BitValues _bits = DefaultBitValues;

        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// The chart type and series type start from the owning chart's when one exists. Otherwise
        /// they keep the field defaults Area and Bar. Exploded pie and doughnut types start with an
        /// explosion of 10, and waterfall connector lines start on.
        /// </summary>
        internal Series( IChartObject owner )
            : base( owner )
        {
            WorksheetChart chart = owner.Chart;

            if ( chart != null )
            {
                _chartType = chart.ChartType;
                _type = Utilities.ToSeriesType( _chartType );
            }


            switch ( _chartType )
            {
                case ChartType.PieExploded:
                case ChartType.Pie3DExploded:
                case ChartType.DoughnutExploded:
                    _explosion = DefaultPieExplosion;
                    break;
            }

            SetBit( BitValues.ShowWaterfallConnectorLines, true );
        }

        #endregion // Constructor

        #region Base Class Overrides

        /// <summary>
        /// Each formula-bearing child is checked in turn, and the first hit returns true. Null or
        /// unset children count as no reference.
        /// </summary>
        internal override bool IsReferencingAnythingInRegionImpl( Worksheet ws, WorksheetRegionAddress region )
        {
            if ( _name != null && _name.IsReferencingAnythingInRegionImpl( ws, region ) )
                return true;

            if ( _values != null && _values.IsReferencingAnythingInRegionImpl( ws, region ) )
                return true;

            if ( _xValues != null && _xValues.IsReferencingAnythingInRegionImpl( ws, region ) )
                return true;

            if ( _bubbleSizes != null && _bubbleSizes.IsReferencingAnythingInRegionImpl( ws, region ) )
                return true;

            if ( _trendlineCollection != null && _trendlineCollection.IsReferencingAnythingInRegionImpl( ws, region ) )
                return true;

            if ( _dataLabels != null && _dataLabels.IsReferencingAnythingInRegionImpl( ws, region ) )
                return true;

            if ( _dataPointCollection != null && _dataPointCollection.IsReferencingAnythingInRegionImpl( ws, region ) )
                return true;

            return false;
        }

        /// <summary>
        /// Every formula is reported with the sheet that owns this series, not the sheet the
        /// formula refers to. Nested objects report their own formulas.
        /// </summary>
        internal override void IterateFormulasImpl( Action<Sheet, Formula> callback )
        {
            Sheet ownerSheet = this.Sheet;

            if ( _name != null && _name._formula != null )
                callback.Invoke( ownerSheet, _name._formula );

            if ( _values != null && _values._formula != null )
                callback.Invoke( ownerSheet, _values._formula );

            if ( _xValues != null && _xValues._formula != null )
                callback.Invoke( ownerSheet, _xValues._formula );

            if ( _bubbleSizes != null && _bubbleSizes._formula != null )
                callback.Invoke( ownerSheet, _bubbleSizes._formula );

            if ( _trendlineCollection != null )
                _trendlineCollection.IterateFormulasImpl( callback );

            if ( _dataLabels != null )
                _dataLabels.IterateFormulasImpl( callback );

            if ( _dataPointCollection != null )
                _dataPointCollection.IterateFormulasImpl( callback );
        }

        /// <summary>
        /// The property ID passed with each child is what UndoShiftImpl later switches on, so these
        /// IDs must stay in step with its cases.
        /// </summary>
        internal override void OnShiftRegionImpl( Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
        {
            Sheet ownerSheet = this.Sheet;

            if ( _name != null && _name._formula != null )
                _name.OnShift( this, NameID, callback, shiftOperation, operationOverride );

            if ( _values != null && _values._formula != null )
                _values.OnShift( this, ValuesID, callback, shiftOperation, operationOverride );

            if ( _xValues != null && _xValues._formula != null )
                _xValues.OnShift( this, XValuesID, callback, shiftOperation, operationOverride );

            if ( _bubbleSizes != null && _bubbleSizes._formula != null )
                _bubbleSizes.OnShift( this, BubbleSizesID, callback, shiftOperation, operationOverride );

            if ( _trendlineCollection != null )
                _trendlineCollection.OnShiftRegionImpl( callback, shiftOperation, operationOverride );

            if ( _dataLabels != null )
                _dataLabels.OnShiftRegionImpl( callback, shiftOperation, operationOverride );

            if ( _dataPointCollection != null )
                _dataPointCollection.OnShiftRegionImpl( callback, shiftOperation, operationOverride );
        }

        /// <summary>
        /// The context is the Tuple that OnShift produced, holding a property ID and a saved
        /// formula string. The ID decides which reference gets restored. ID values other than the
        /// four formula-backed properties are not expected here.
        /// </summary>
        internal override object UndoShiftImpl( object context )
        {
            Tuple<int, string> tupleContext = context as Tuple<int, string>;
            if ( tupleContext != null )
            {
                switch ( tupleContext.Item1 )
                {
                    case BubbleSizesID:
                        if ( _bubbleSizes != null )
                            return _bubbleSizes.UndoShift( tupleContext.Item1, tupleContext.Item2 );
                        break;

                    case NameID:
                        if ( _name != null )
                            return _name.UndoShift( tupleContext.Item1, tupleContext.Item2 );
                        break;

                    case ValuesID:
                        if ( _values != null )
                            return _values.UndoShift( tupleContext.Item1, tupleContext.Item2 );
                        break;

                    case XValuesID:
                        if ( _xValues != null )
                            return _xValues.UndoShift( tupleContext.Item1, tupleContext.Item2 );
                        break;

                    default:
                        Debug.Assert( false, "Unknown property" );
                        break;
                }
            }

            return null;
        }

        /// <summary>
        /// When a worksheet is removed, references that point at it are dropped by clearing the
        /// whole Name, XValues or BubbleSizes object.
        /// </summary>
        internal override void VerifyFormulasImpl( Worksheet removedWorksheet )
        {
            if ( _name != null && _name._formula != null && _name._formula.Sheet == removedWorksheet )
                _name = null;

            if ( _xValues != null && _xValues._formula != null && _xValues._formula.Sheet == removedWorksheet )
                _xValues = null;

            if ( _bubbleSizes != null && _bubbleSizes._formula != null && _bubbleSizes._formula.Sheet == removedWorksheet )
                _bubbleSizes = null;

            if ( _trendlineCollection != null )
                _trendlineCollection.VerifyFormulasImpl( removedWorksheet );

            if ( _dataLabels != null )
                _dataLabels.VerifyFormulasImpl( removedWorksheet );

            if ( _dataPointCollection != null )
                _dataPointCollection.VerifyFormulasImpl( removedWorksheet );
        }

        #endregion // Base Class Overrides

        #region Properties

        #region ApplyPicToEnd

        /// <summary>
        /// Gets/sets whether a picture should be applied to ends of the bars of the series.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This setting only applies if <see cref="Fill"/> is a <see cref="PictureFill"/>, <see cref="ChartFillTexture"/>, 
        /// or a <see cref="GradientFill"/> with GradientShape equal to PathTexture. 
        /// Use in combination with the <see cref="ApplyPicToFront"/> and <see cref="ApplyPicToSides"/> properties.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> In Excel, this option only supports rectangular 3-D charts -- such as those of ChartType BarStacked3d.
        /// </para>
        /// </remarks>
        /// <seealso cref="ApplyPicToFront"/>
        /// <seealso cref="ApplyPicToSides"/>
        public bool ApplyPicToEnd
        {
            get
            {
                return this.GetBit( BitValues.ApplyPicToEnd );
            }

            set
            {
                this.SetBooleanProperty( ApplyPicToEndID, BitValues.ApplyPicToEnd, value );
            }
        }

        #endregion // ApplyPicToEnd

        #region ApplyPicToFront

        /// <summary>
        /// Gets/sets whether a picture should be applied to the front of the bars of the series.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This setting only applies if <see cref="Fill"/> is a <see cref="PictureFill"/>, <see cref="ChartFillTexture"/>, 
        /// or a <see cref="GradientFill"/> with GradientShape equal to PathTexture. 
        /// Use in combination with the <see cref="ApplyPicToEnd"/> and <see cref="ApplyPicToSides"/> properties.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> In Excel, this option only supports rectangular 3-D charts -- such as those of ChartType BarStacked3d.
        /// </para>
        /// </remarks>
        /// <seealso cref="ApplyPicToEnd"/>
        /// <seealso cref="ApplyPicToSides"/>
        public bool ApplyPicToFront
        {
            get
            {
                return this.GetBit( BitValues.ApplyPicToFront );
            }

            set
            {
                this.SetBooleanProperty( ApplyPicToFrontID, BitValues.ApplyPicToFront, value );
            }
        }

        #endregion // ApplyPicToFront
        
        #region ApplyPicToSides

        /// <summary>
        /// Gets/sets whether a picture should be applied to the sides of the bars of the series.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This setting only applies if <see cref="Fill"/> is a <see cref="PictureFill"/>, <see cref="ChartFillTexture"/>, 
        /// or a <see cref="GradientFill"/> with GradientShape equal to PathTexture. 
        /// Use in combination with the <see cref="ApplyPicToEnd"/> and <see cref="ApplyPicToFront"/> properties.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> In Excel, this option only supports rectangular 3-D charts -- such as those of ChartType BarStacked3d.
        /// </para>
        /// </remarks>
        /// <seealso cref="ApplyPicToEnd"/>
        /// <seealso cref="ApplyPicToFront"/>
        public bool ApplyPicToSides
        {
            get
            {
                return this.GetBit( BitValues.ApplyPicToSides );
            }

            set
            {
                this.SetBooleanProperty( ApplyPicToSidesID, BitValues.ApplyPicToSides, value );
            }
        }

        #endregion // ApplyPicToSides
        
        #region AxisBinning

        /// <summary>
        /// Gets/sets the binning of a category axis.
        /// </summary>
        /// <value>
        /// The <see cref="CategoryAxisBinning"/> object representing the binning 
        /// options for a category axis.
        /// </value>
        /// 
        /// <seealso cref="CategoryAxisBinning"/>
        /// <seealso cref="Series.AxisBinning"/>
        /// <seealso cref="Axis.Binning"/>
        public CategoryAxisBinning AxisBinning
        {
            get
            {
                return _axisBinning; 
            }

            set
            {
                if ( _axisBinning != value )
                {
                    this.SetProperty( this, AxisBinningID, ref _axisBinning, value );
                }
            }
        }

        #endregion // AxisBinning

        #region AxisGroup

        /// <summary>
        /// Gets/sets the axis group to which the series belongs.
        /// </summary>
        /// <value>The <see cref="AxisGroup"/> to which the series belongs.</value>
        /// <remarks>
        /// <para class="body">
        /// This property corresponds to the c:ser/c:worksheet/a:extLst/x:ext/x14:dataDisplayOptions16/x15:axisId 
        /// element in the underlying spreadsheetML xml document. See [MS-ODRAWXML] 2.2.2.15, 
        /// [MS-ODRAWXML] 2.5.2.5, and <see href="http://officeopenxml.com/anotherChartPrimary.php">this document</see> 
        /// for additional information.
        /// </para>
        /// <para class="body">
        /// When a <see cref="Series"/>'s <see cref="AxisGroup"/> is <see cref="AxisGroup.Secondary"/>, 
        /// the <see cref="WorksheetChart"/> to which the <see cref="Series"/> belongs will guarantee 
        /// that secondary axes are present in its <see cref="WorksheetChart.AxisCollection"/>.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> Setting <see cref="AxisGroup"/> to <see cref="AxisGroup.Secondary" /> does not imply that 
        /// axis labels, tick marks etc, will actually be displayed for the secondary axes.
        /// </para>
        /// </remarks>
        /// <seealso cref="AxisGroup"/>
        public AxisGroup AxisGroup
        {
            get { return _axisGroup; }
            // When the value changes, the combo grouping rules are checked before it is stored,
            // except during initialization. After a switch to Secondary, the chart is asked to
            // create secondary axes so the series has axes to plot against.
            set
            {
                if ( _axisGroup != value )
                {
                    Utilities.VerifyEnumValue( value );

                    WorksheetChart chart = this.Chart;

                    if ( chart != null && !this.IsInitializing )
                    {
                        AxisGroupValidationResult result = ComboChartGroupValidator.ValidateAxisGroup( this, chart.SeriesCollection, value );
                        if ( !result.IsValid )
                            throw result.Exception;
                    }

                    this.SetEnumProperty( this, AxisGroupID, ref _axisGroup, value );

                    if ( _axisGroup == AxisGroup.Secondary && chart != null )
                        chart.EnsureSecondaryAxes();
                }
            }
        }

        #endregion // AxisGroup

        #region BarShape

        /// <summary>
        /// Gets/sets the shape of the bars.
        /// </summary>
        /// <value>
        /// The <see cref="BarShape"/> object for the specified shape of the bars 
        /// in the chart. This value is only significant if <see cref="ChartType"/> 
        /// is <see cref="Charts.ChartType.Bar3d"/>, <see cref="Charts.ChartType.BarClustered3d"/>, <see cref="Charts.ChartType.BarStacked3d"/> 
        /// or <see cref="Charts.ChartType.BarStacked100Percent3d"/>.
        /// </value>
        /// <remarks>
        /// A <see cref="WorksheetChart"/> also has a <see cref="WorksheetChart.DefaultBarShape"/> 
        /// property which applies to all the 3D Bar chart series. This 
        /// setting will only apply to this <see cref="Series"/> and 
        /// overrides the chart setting.
        /// </remarks>
        /// <seealso cref="WorksheetChart.DefaultBarShape"/>
        /// <seealso cref="Series.BarShape"/>
        /// <seealso cref="Charts.BarShape"/>
        public BarShape? BarShape
        {
            get
            {
                return _barShape;
            }

            set
            {
                if ( _barShape != value )
                {
                    this.SetProperty( this, BarShapeID, ref _barShape, value );
                }
            }
        }

        /// <summary>
        /// Gets the shape of the bars, falling back to the chart's default bar shape when none is set.
        /// </summary>
        public BarShape BarShapeResolved
        {
            // When no bar shape is set on the series, the chart default applies, and Box applies
            // when there is no chart.
            get
            {
                if ( !_barShape.HasValue )
                {
                    var chart = this.Chart;

                    return (null == chart) ? Charts.BarShape.Box : chart.DefaultBarShape;
                }

                return _barShape.Value;
            }
        }

        #endregion // BarShape

        #region Border

        /// <summary>
        /// Gets/sets the border.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// By default this is null and Excel will use its own defined default border.
        /// </para>
        /// </remarks>
        public ChartBorder Border
        {
            get
            {
                return _border;
            }

            set
            {
                if ( _border != value )
                {
                    // The new border must belong to the same owner and is attached before the old
                    // one is detached. The same pattern guards ErrorBars, Fill, Line, MarkerBorder
                    // and MarkerFill.
                    if ( null != value )
                    {
                        VerifyOwner( value.Owner, this.Owner );
                        value.Initialize( this );
                    }

                    if ( _border != null )
                    {
                        _border.Initialize( null );
                    }

                    this.SetProperty( this, BorderID, ref _border, value );
                }
            }
        }

        #endregion // Border

        #region BoxAndWhiskerSettings

        /// <summary>
        /// Gets/sets the box and whisker settings.
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> This chart setting is only valid for <see cref="Charts.ChartType.BoxAndWhisker"/> charts.
        /// </para>
        /// </remarks>
        /// <seealso cref="WorksheetChart.ChartType"/>
        /// <seealso cref="Charts.ChartType"/>
        /// <seealso cref="BoxAndWhiskerSettings"/>
        public BoxAndWhiskerSettings BoxAndWhiskerSettings
        {
            get
            {
                return _boxAndWhiskerSettings;
            }

            set
            {
                if ( _boxAndWhiskerSettings != value )
                {
                    this.SetProperty( this, BoxAndWhiskerSettingsID, ref _boxAndWhiskerSettings, value );
                }
            }
        }

        #endregion // BoxAndWhiskerSettings

        #region BubbleSizes

        /// <summary>
        /// Gets/sets the values of the sizes of the bubbles.
        /// </summary>
        /// <value>
        /// The <see cref="SeriesValues"/> object containing the values of the 
        /// sizes of the bubble.
        /// </value>
        /// <seealso cref="SeriesValues"/>
        /// <seealso cref="Series.BubbleSizes"/>
        /// <seealso cref="XValues"/>
        public SeriesValues BubbleSizes
        {
            get
            {
                return _bubbleSizes;
            }

            // Unlike the other setters, SetProperty runs here even when the value has not changed.
            set
            {
                if ( _bubbleSizes != value )
                {
                    if ( null != value )
                    {
                        value.InitializeOwner( this );
                    }
                }

                this.SetProperty( this, BubbleSizesID, ref _bubbleSizes, value );
            }
        }

        #endregion // BubbleSizes

        #region ChartType

        /// <summary>
        /// Gets/sets the chart type of the specific series.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// All data series in a specific chart do not have to have the same <see cref="ChartType"/>. When 
        /// mixing chart types, the chart type of the series is used. This is called a combination chart.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> Keep in mind that only a subset of different chart 
        /// types can be mixed together into a combination chart and will be 
        /// rendered by Excel. For example, a Pie type chart can not be mixed 
        /// with a Bar chart. You can mix and match <see cref="ChartType"/> objects within the 
        /// same <see cref="SeriesType"/> object. For example, you can mix a normal 
        /// ClusteredColumn <see cref="ChartType"/> object with a ClusteredColumnCylinder object 
        /// since they belong to the same SeriesType.
        /// </para>
        /// <para class="body">
        /// When <see cref="ChartType"/> is <see cref="Charts.ChartType.Combo"/>, then each series may specify a different chart type (e.g. ChartType.ColumnClustered).
        /// In this case, these all are valid combinations:
        /// <list type="table">
        /// <listheader><term>WorksheetChart.ChartType</term><description>Series.ChartType</description></listheader>
        /// <item>Combo</item><item>Combo, Area, Line, ColumnClustered</item>
        /// <item>Combo</item><item>Area, Line</item>
        /// <item>Combo</item><item>ColumnClustered, Line</item>
        /// </list>
        /// All data series must "fit" into a combination chart. For example, when the first series specifies ChartType.Line, each subsequent series must also specify ChartType.Line or something from the same family (e.g. LineMarkers and LineMarkersStacked).
        /// <para class="note"><b>Note</b> When the <see cref="WorksheetChart"/>'s ChartType is not ChartType.Combo, then all series must specify the same value for their <see cref="ChartType"/> property.
        /// </para>
        /// </para>
        /// <para class="body">
        /// If a valid chart type is specified that does not fit above, an exception is thrown.
        /// </para>
        /// </remarks>
        public ChartType ChartType
        {
            get
            {
                Debug.Assert( _chartType != ChartType.Unknown );
                return _chartType;
            }

            set
            {
                this.SetChartType( value, validate: true );
            }
        }

        /// <summary>
        /// Validation is skipped when validate is false, or while the chart is initializing.
        /// Recursive updates of affected series pass false so they do not re-check against the
        /// series being changed. The new type is stored first, then Type is re-derived. Only after
        /// that are combo side effects applied to other series or to AxisGroup.
        /// </summary>
        internal void SetChartType( ChartType value, bool validate )
        {
            if ( _chartType != value )
            {
                WorksheetChart chart = this.Chart;
                ChartTypeValidationResult comboTypeResult = null;

                if ( validate && chart != null && !chart.IsInitializing )
                {
                    // Chart types of the special family are checked here and throw on a mismatch.
                    // A true result means the value passed, so the non-combo and combo checks
                    // below are skipped.
                    if ( !this.ValidateChartType_ChartEx( value, chart.ChartType ) )
                    {
                        bool isCombo = ( chart.ChartType == ChartType.Combo );

                        // On a non-combo chart, every series must carry exactly the chart's own
                        // ChartType.
                        if ( value != chart.ChartType && !isCombo )
                            throw new Exception(
                                Utilities.GetString( "LE_Series_ChartType_NonCombo", chart.ChartType, value ) );

                        if ( isCombo && !WorksheetChart.IsValidForComboChart( value ) )
                            throw new Exception(
                                Utilities.GetString( "LE_Series_ChartType_InvalidForComboChart", value ) );

                        if ( isCombo )
                        {
                            // Combo validation may either list other series that must follow this
                            // type, or suggest a different axis group for this series. The two
                            // results are applied as alternatives below.
                            comboTypeResult = ComboChartGroupValidator.ValidateChartType( this, chart.SeriesCollection, value, this.AxisGroup );

                            if ( comboTypeResult.Exception != null )
                                throw comboTypeResult.Exception;
                        }
                    }
                }

                this.SetEnumProperty( this, ChartTypeID, ref _chartType, value );
                // Setting Type can itself run combo checks and substitute a chart type. Here the
                // SeriesType always matches the ChartType just set, so Type does not substitute
                // one.
                this.Type = Utilities.ToSeriesType( value );

                if ( comboTypeResult != null )
                {
                    if ( comboTypeResult.Affected != null )
                    {
                        // The affected series are switched without validation, because their new
                        // type is the one that was just validated for this series.
                        foreach ( Series affected in comboTypeResult.Affected )
                            affected.SetChartType( value, validate: false);
                    }
                    else if ( comboTypeResult.AdjustedAxisGroup.HasValue )
                        this.AxisGroup = comboTypeResult.AdjustedAxisGroup.Value;
                }
            }
        }

        /// <summary>
        /// This returns false only when chartValue is not one of the special chart types, which
        /// sends the caller on to its normal checks. For a special chart type, a series type that
        /// does not match throws instead of returning false. For example, a Histogram chart accepts
        /// only ColumnClustered, and a Pareto chart accepts ColumnClustered or Pareto.
        /// </summary>
        private bool ValidateChartType_ChartEx( ChartType seriesValue, ChartType chartValue )
        {
            switch ( chartValue )
            {
                case ChartType.Histogram:
                case ChartType.Pareto:
                case ChartType.BoxAndWhisker:
                case ChartType.Sunburst:
                case ChartType.Treemap:
                case ChartType.Waterfall:
                case ChartType.Funnel:
                case ChartType.RegionMap:
                    break;

                default:
                    return false;
            }

            bool valid = true;
            switch ( chartValue )
            {
                case ChartType.Histogram:
                    valid = ( seriesValue == ChartType.ColumnClustered );
                    break;
                case ChartType.Pareto:
                    valid = ( seriesValue == ChartType.ColumnClustered || seriesValue == ChartType.Pareto );
                    break;
                case ChartType.BoxAndWhisker:
                    valid = ( seriesValue == ChartType.BoxAndWhisker );
                    break;
                case ChartType.Sunburst:
                    valid = ( seriesValue == ChartType.Sunburst );
                    break;
                case ChartType.Treemap:
                    valid = ( seriesValue == ChartType.Treemap );
                    break;
                case ChartType.Waterfall:
                    valid = ( seriesValue == ChartType.Waterfall );
                    break;
                case ChartType.Funnel:
                    valid = ( seriesValue == ChartType.Funnel );
                    break;
                case ChartType.RegionMap:
                    valid = ( seriesValue == ChartType.RegionMap );
                    break;
            }

            if ( !valid )
                throw new Exception(
                    Utilities.GetString( "LE_Series_ChartType_ChartEx", seriesValue, chartValue ) );

            return true;
        }

        #endregion // ChartType

        #region DataLabels

        /// <summary>
        /// Gets/sets the data labels for this series.
        /// </summary>
        /// <value>
        /// A <see cref="SeriesDataLabels"/> object.
        /// </value>
        /// <seealso cref="SeriesDataLabels"/>
        /// <seealso cref="DataLabel"/>
        /// <seealso cref="DataLabelOverride.DataLabel"/>
        public SeriesDataLabels DataLabels
        {
            // The labels are created on first read, with every Default flag set to False except
            // ShowValue, which becomes True. Reading this property therefore always creates an
            // object for the series.
            get
            {
                if ( _dataLabels == null )
                {
                    _dataLabels = new SeriesDataLabels( this );

                    InitializeDefaultLabelProps( _dataLabels );
                }

                return _dataLabels;
            }
        }

        /// <summary>
        /// Only flags still at Default are overwritten, so values that were already set survive.
        /// </summary>
        private void InitializeDefaultLabelProps( DataLabel label )
        {
            if ( label.ShowBubbleSize == ExcelDefaultableBoolean.Default )
                label.ShowBubbleSize = ExcelDefaultableBoolean.False;
            if ( label.ShowCategoryName == ExcelDefaultableBoolean.Default )
                label.ShowCategoryName = ExcelDefaultableBoolean.False;
            if ( label.ShowLegendKey == ExcelDefaultableBoolean.Default )
                label.ShowLegendKey = ExcelDefaultableBoolean.False;
            if ( label.ShowPercentage == ExcelDefaultableBoolean.Default )
                label.ShowPercentage = ExcelDefaultableBoolean.False;
            if ( label.ShowRange == ExcelDefaultableBoolean.Default )
                label.ShowRange = ExcelDefaultableBoolean.False;
            if ( label.ShowSeriesName == ExcelDefaultableBoolean.Default )
                label.ShowSeriesName = ExcelDefaultableBoolean.False;
            if ( label.ShowValue == ExcelDefaultableBoolean.Default )
                label.ShowValue = ExcelDefaultableBoolean.True;
        }

        #endregion // DataLabels

        #region DataPointCollection

        /// <summary>
        /// Gets the collection of data points of this series.
        /// </summary>
        public DataPointCollection DataPointCollection
        {
            get
            {

                if ( _dataPointCollection == null )
                    _dataPointCollection = new DataPointCollection( this );

                return _dataPointCollection;
            }
        }

        #endregion // DataPointCollection

        #region ErrorBars

        /// <summary>
        /// Gets/sets the error bars for the entire series.
        /// </summary>
        /// <value>
        /// An <see cref="ErrorBars"/> object representing the error bars.
        /// </value>
        /// <seealso cref="Trendline"/>
        public ErrorBars ErrorBars
        {
            get
            {
                return _errorBars;
            }

            set
            {
                ErrorBars oldValue = _errorBars;

                if ( value != oldValue )
                {
                    if ( null != value )
                    {
                        VerifyOwner( value.Owner, this.Owner );
                        value.Initialize( this );
                    }

                    if ( oldValue != null )
                    {
                        oldValue.Initialize( null );
                    }

                    this.SetProperty( this, ErrorBarsID, ref _errorBars, value );
                }
            }
        }

        #endregion // ErrorBars

        #region Explosion

        /// <summary>
        /// Gets/sets the explosion value.
        /// </summary>
        /// <value>
        /// An integer representing the exploded pie or doughnut chart. 
        /// A typical <i>exploded value</i> would be a value from 
        /// "0" to "100", where "100" causes the greatest explosion, but Excel 
        /// also supports a range from "0" to "400".
        /// </value>
        /// <remarks>
        /// <para class="body">
        /// When <see cref="ChartType"/> is <see cref="Charts.ChartType.Doughnut"/>
        /// and <see cref="Explosion"/> is not zero, this causes all the 
        /// points (e.g. the annular slices for <see cref="Charts.ChartType.DoughnutExploded"/>) to explode.
        /// </para>       
        /// </remarks>
        public int Explosion
        {
            get
            {
                if ( _explosion >= 0 )
                    return _explosion;

                return 0;
            }
            // The allowed range is -1 to 400. -1 lets the value return to unset, so
            // ExplosionResolved falls back to the chart-type default again.
            set
            {
                if ( _explosion != value )
                {
                    this.SetProperty(
                        this, ExplosionID, ref _explosion, value,
                        v =>
                        {
                            if ( v < -1 || v > MaxPieExplosion )
                                throw new ArgumentOutOfRangeException( "value", Utilities.GetString( "LE_Series_Explosion_OutOfRange" ) );
                        } );
                }
            }
        }

        /// <summary>
        /// An explicit value of 0 or more wins. Unset exploded pie and doughnut types resolve to
        /// 10, and every other unset type resolves to null.
        /// </summary>
        internal int? ExplosionResolved
        {
            get
            {
                if ( _explosion >= 0 )
                    return _explosion;

                switch ( this.ChartType )
                {
                    case ChartType.PieExploded:
                    case ChartType.Pie3DExploded:
                    case ChartType.DoughnutExploded:
                        return DefaultPieExplosion;
                }

                return null;
            }
        }

        #endregion // Explosion

        #region Fill

        /// <summary>
        /// Gets/sets the fill to use for the bars, boxes or wedges of the chart.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This fill serves as the default for all items in this series.
        /// </para>
        /// <para class="body">
        /// <see cref="DataPointCollection"/> is a collection of ChartDataPoint objects 
        /// specific to a given point in this series. Each <see cref="DataPoint"/> 
        /// has a Fill property which can be set to customize the fill for that specific data point.
        /// </para>
        /// <para class="body">
        /// When <see cref="Fill"/> is not explicitly set, a contrasting fill is used by default.
        /// </para>
        /// </remarks>
        public ChartFillBase Fill
        {
            get
            {
                return _fill;
            }

            set
            {
                if ( _fill != value )
                {
                    if ( null != value )
                    {
                        VerifyOwner( value.Owner, this.Owner );
                        value.Initialize( this );
                    }

                    if ( _fill != null )
                    {
                        _fill.Initialize( null );
                    }

                    this.SetProperty( this, FillID, ref _fill, value );
                }
            }
        }

        #endregion // Fill

        #region GeographicMapSettings

        /// <summary>
        /// Gets/sets the geographic map settings.
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> This chart setting is only valid for <see cref="Charts.ChartType.RegionMap"/> charts.
        /// </para>
        /// </remarks>
        /// <seealso cref="WorksheetChart.ChartType"/>
        /// <seealso cref="Charts.ChartType"/>
        /// <seealso cref="GeographicMapSettings"/>
        public GeographicMapSettings GeographicMapSettings
        {
            get
            {
                return _geographicMapSettings;
            }

            set
            {
                if ( _geographicMapSettings != value )
                {
                    this.SetProperty( this, GeographicMapSettingsID, ref _geographicMapSettings, value );
                }
            }
        }

        #endregion // GeographicMapSettings

        #region InvertIfNegative

        /// <summary>
        /// Gets/sets whether the bar, box or wedge should be inverted if it has a negative value.
        /// </summary>
        public bool InvertIfNegative
        {
            get
            {
                return this.GetBit( BitValues.InvertIfNegative );
            }

            set
            {
                this.SetBooleanProperty( InvertIfNegativeID, BitValues.InvertIfNegative, value );
            }
        }

        #endregion // InvertIfNegative

        #region LeaderLines

        /// <summary>
        /// Gets or sets the leader lines.
        /// </summary>
        public LeaderLines LeaderLines
        {
            get
            {
                return _leaderLines;
            }

            set
            {
                LeaderLines oldValue = _leaderLines;

                if ( value != oldValue )
                {
                    if ( value != null )
                    {
                        // The check here is against this series itself, not against the shared
                        // owner: leader lines already held by another object are rejected.
                        if ( value.Owner != null && value.Owner != this )
                            throw new ArgumentException();

                        value.Initialize( this );
                    }

                    if ( oldValue != null )
                        oldValue.Initialize( null );

                    this.SetProperty( this, LeaderLinesID, ref _leaderLines, value );
                }
            }
        }

        #endregion // LeaderLines

        #region Line

        /// <summary>
        /// Gets/sets the formatting of the lines connecting the elements in this series.
        /// </summary>
        public ChartLine Line
        {
            get
            {
                return _line;
            }

            set
            {
                if ( _line != value )
                {
                    if ( null != value )
                    {
                        VerifyOwner( value.Owner, this.Owner );
                        value.Initialize( this );
                    }

                    if ( _line != null )
                    {
                        _line.Initialize( null );
                    }

                    this.SetProperty( this, LineID, ref _line, value );
                }
            }
        }

        #endregion // Line

        #region MarkerBorder

        /// <summary>
        /// Gets/sets the border for the markers on this series
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// By default this is null and Excel will use its own defined default border.
        /// </para>
        /// </remarks>
        public ChartBorder MarkerBorder
        {
            get
            {
                return _markerBorder;
            }

            set
            {
                if ( _markerBorder != value )
                {
                    if ( null != value )
                    {
                        VerifyOwner( value.Owner, this.Owner );
                        value.Initialize( this );
                    }

                    if ( _markerBorder != null )
                    {
                        _markerBorder.Initialize( null );
                    }

                    this.SetProperty( this, MarkerBorderID, ref _markerBorder, value );
                }
            }
        }

        #endregion // MarkerBorder

        #region MarkerFill

        /// <summary>
        /// Gets/sets the fill of the markers on this series.
        /// </summary>
        public ChartFillBase MarkerFill
        {
            get
            {
                return _markerFill;
            }

            set
            {
                if ( _markerFill != value )
                {
                    if ( null != value )
                    {
                        VerifyOwner( value.Owner, this.Owner );
                        value.Initialize( this );
                    }

                    if ( _markerFill != null )
                    {
                        _markerFill.Initialize( null );
                    }

                    this.SetProperty( this, MarkerFillID, ref _markerFill, value );
                }
            }
        }

        #endregion // MarkerFill

        #region MarkerSize

        /// <summary>
        /// Gets/sets the size of the markers on this series.
        /// </summary>
        /// <value>
        /// A value ranging from 2 to 72.
        /// </value>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> This setting will only apply if any series has a <see cref="MarkerStyle"/> other than None.
        /// </para>
        /// </remarks>
        public int MarkerSize
        {
            get
            {
                return _markerSize ?? DefaultMarkerSize;
            }

            // Setting the current value again is not skipped while _markerSize is null. An
            // explicit assignment of the default (5) must still be recorded as set, so it is
            // written back out and MarkerSizeResolved stops returning null.
            set
            {
                if ( _markerSize == null || value != _markerSize.Value )
                {
                    // Accommodate the fact that if the property had been 
                    // explicitly set, even to its default value, it also 
                    // should be serialized back out.
                    int defaultValue = this.MarkerSize;
                    this.SetProperty( this, MarkerSizeID, ref defaultValue, value );
                    _markerSize = defaultValue;
                }
            }
        }

        /// <summary>
        /// This is null when the size was never assigned, unlike MarkerSize, which falls back to
        /// DefaultMarkerSize. Callers can use it to tell "unset" apart from "set to 5".
        /// </summary>
        internal int? MarkerSizeResolved
        {
            get 
            {
                return _markerSize;
            }
        }

        #endregion // MarkerSize

        #region MarkerStyle

        /// <summary>
        ///  Gets/sets the style of the markers on this series.
        /// </summary>
        /// <value>
        /// A <see cref="MarkerStyle"/> enumeration. The default value 
        /// is <see cref="MarkerStyle.None"/>.
        /// </value>
        /// <seealso cref="MarkerStyle"/>
        public MarkerStyle MarkerStyle
        {
            get
            {
                return _markerStyle;
            }

            set
            {
                if ( value != _markerStyle )
                {
                    this.SetEnumProperty( this, MarkerStyleID, ref _markerStyle, value );
                }
            }
        }

        /// <summary>
        /// Automatic resolves to Circle for chart types that show markers, and to None for the
        /// others. Any explicit style is returned unchanged.
        /// </summary>
        internal MarkerStyle MarkerStyleResolved
        {
            get
            {
                if ( _markerStyle != MarkerStyle.Automatic )
                    return _markerStyle;

                if ( WorksheetChart.HasMarkers( this.ChartType ) )
                    return MarkerStyle.Circle;

                return MarkerStyle.None;
            }
        }

        #endregion // MarkerStyle

        #region Name

        /// <summary>
        /// Gets/sets the name of the series.
        /// </summary>
        public SeriesName Name
        {
            get
            {
                return _name;
            }
            set
            {
                if ( _name != value )
                {
                    this.SetProperty( this, NameID, ref _name, value );
                }
            }
        }

        #endregion // Name

        #region OwningSeries

        /// <summary>
        /// Gets/sets the <see cref="Series"/> which "owns" this series.
        /// </summary>
        public Series OwningSeries
        {
            get
            {
                return _owningSeries;
            }

            // Assigning this series to itself is always rejected. Outside initialization an owner
            // can be set only on a Pareto-type series in a Pareto chart, and the owner must be
            // ColumnClustered. Setting null takes the same checks, so it throws on a non-Pareto
            // chart.
            set
            {
                if ( _owningSeries != value )
                {
                    string message = null;

                    if ( value == this )
                    {
                        message = Utilities.GetString( "LE_Series_OwningSeries_Same" );
                    }
                    else
                    {
                        WorksheetChart chart = this.Chart;
                        if ( chart != null && !chart.IsInitializing )
                        {
                            if ( chart.ChartType != ChartType.Pareto || this.ChartType != ChartType.Pareto )
                                message = Utilities.GetString( "LE_Series_OwningSeries_NotParetoLine" );
                            else if ( value != null && value.ChartType != ChartType.ColumnClustered )
                                message = Utilities.GetString( "LE_Series_OwningSeries_NotClusteredColumn" );
                        }
                    }

                    if ( !String.IsNullOrEmpty( message ) )
                        throw new Exception( message );

                    this.SetProperty( this, OwningSeriesID, ref _owningSeries, value );
                }
            }
        }

        #endregion // OwningSeries

        #region PictureType

        /// <summary>
        /// Gets/sets how a picture should be applied to the series.
        /// </summary>
        /// <value>
        /// A <see cref="PictureType"/> enumeration. Represents options for applying 
        /// a specific picture to a series in a chart.
        /// </value>
        /// <remarks>
        /// <para class="body">
        /// This setting only applies if <see cref="Fill"/> is a <see cref="PictureFill"/>, <see cref="ChartFillTexture"/>, 
        /// or a <see cref="GradientFill"/> with GradientShape equal to PathTexture. 
        /// Use in combination with the <see cref="ApplyPicToEnd"/>, <see cref="ApplyPicToFront"/> and <see cref="ApplyPicToSides"/> properties.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> In Excel, these options only support rectangular 3-D charts -- such as those of ChartType BarStacked3d.
        /// </para>
        /// </remarks>
        /// <seealso cref="PictureType"/>
        /// <seealso cref="ApplyPicToEnd"/>
        /// <seealso cref="ApplyPicToFront"/>
        /// <seealso cref="ApplyPicToSides"/>
        public PictureType PictureType
        {
            get
            {
                return _pictureType;
            }

            set
            {
                if ( value != _pictureType )
                {
                    this.SetEnumProperty( this, PictureTypeID, ref _pictureType, value );
                }
            }
        }

        #endregion // PictureType

        #region PictureUnit

        /// <summary>
        /// Gets/sets the number of units per picture for a stacked, stacked 100% or clustered bar or column chart.
        /// </summary>
        /// <value>
        /// A double corresponding to the number of units contained in each picture. Default value is 1.
        /// </value> 
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b> In Excel, this option only supports rectangular 3-D charts -- such as those of ChartType BarStacked3d.
        /// </para>
        /// </remarks>
        /// <seealso cref="PictureType"/>
        public double PictureUnit
        {
            get
            {
                return _pictureUnit;
            }

            set
            {
                if ( value != _pictureUnit )
                {
                    this.SetProperty( this, PictureUnitID, ref _pictureUnit, value );
                }
            }
        }

        #endregion // PictureUnit

        #region PlotOrder

        /// <summary>
        /// Gets/sets the relative drawing order for this series.
        /// </summary>
        public int PlotOrder
        {
            get
            {
                return _plotOrder;
            }

            set
            {
                if ( value != _plotOrder )
                {
                    this.SetProperty( this, PlotOrderID, ref _plotOrder, value, v =>
                    {
                        if ( v < 0 )
                            throw new ArgumentOutOfRangeException();
                    } );
                }
            }
        }

        #endregion // PlotOrder

        #region ShowDataLabels

        /// <summary>
        /// Gets/sets whether data labels are shown for this entire series.
        /// </summary>
        /// <value>
        /// True to show data labels for all points of this series using the settings 
        /// specified by its <see cref="DataLabels"/>. False to disable data labels for all 
        /// the points of this series.
        /// </value>
        /// <seealso cref="SeriesDataLabels"/>
        /// <seealso cref="DataLabel"/>
        /// <seealso cref="DataLabelOverride.DataLabel"/>
        public bool ShowDataLabels
        {
            get
            {
                return this.GetBit( BitValues.ShowDataLabels );
            }

            set
            {
                this.SetBooleanProperty( ShowDataLabelsID, BitValues.ShowDataLabels, value );
            }
        }

        #endregion // ShowDataLabels

        #region ShowWaterfallConnectorLines

        /// <summary>
        /// Gets or sets a Boolean that indicates whether connector lines show across categories in waterfall charts.
        /// </summary>
        /// <value>
        /// A Boolean that is true if connector lines are shown across categories in a waterfall chart.
        /// Otherwise, is false.
        /// </value>
        public bool ShowWaterfallConnectorLines
        {
            get
            {
                return this.GetBit( BitValues.ShowWaterfallConnectorLines );
            }
            set
            {
                this.SetBooleanProperty( Series.ShowWaterfallConnectorLinesID, BitValues.ShowWaterfallConnectorLines, value );
            }
        }

        #endregion // ShowWaterfallConnectorLines


        #region Smooth

        /// <summary>
        /// Gets/sets whether the data series lines should be smoothed.
        /// </summary>
        /// <value>
        /// True if the lines of this <see cref="Series"/> should be smoothed. Otherwise false.
        /// </value>
        public bool Smooth
        {
            get
            {
                return this.GetBit( BitValues.Smooth );
            }

            set
            {
                this.SetBooleanProperty( SmoothID, BitValues.Smooth, value );
            }
        }

        /// <summary>
        /// The smoothed scatter types always draw smoothed, whatever the Smooth flag holds.
        /// </summary>
        internal bool SmoothResolved
        {
            get
            {
                switch ( this.ChartType )
                {
                    case ChartType.XYScatterSmooth:
                    case ChartType.XYScatterSmoothNoMarkers:
                        return true;
                }

                return this.Smooth;
            }
        }

        #endregion // Smooth

        #region Trendlines

        /// <summary>
        /// Gets a collection of the trendlines in this series.
        /// </summary>
        public TrendlineCollection TrendlineCollection
        {
            get
            {
                if ( _trendlineCollection == null )
                    _trendlineCollection = new TrendlineCollection( this );

                return _trendlineCollection;
            }
        }

        /// <summary>
        /// This avoids the lazy collection creation that the TrendlineCollection getter would
        /// cause.
        /// </summary>
        internal bool HasTrendlines
        {
            get
            {
                return _trendlineCollection != null && _trendlineCollection.Count > 0;
            }
        }
        #endregion // Trendlines
        
        #region Type

        /// <summary>
        /// Gets/sets the series type of the specific series.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// All data series in a specific chart do not have to have the same <see cref="Type"/>. When 
        /// mixing chart types, the specific <see cref="Type"/> of the chart is used instead. This 
        /// is when it is called a Combination Chart.
        /// </para>
        /// <para class="note">
        /// <b>Note:</b> Keep in mind that only a subset of different chart 
        /// types can be mixed together into a combination chart and will be 
        /// rendered by Excel. For example, a Pie type chart can not be mixed 
        /// with a Bar chart.
        /// </para>
        /// </remarks>
        public SeriesType Type
        {
            get
            {
                Debug.Assert( Enum.IsDefined( typeof( SeriesType ), _type ) );

                return _type;
            }

            set
            {
                if ( _type != value )
                {
                    // On a combo chart, a SeriesType that is allowed but does not fit the current
                    // ChartType gets the first valid chart type for that SeriesType. The
                    // substitute is applied after _type is stored.
                    ChartType? ctSubstitute = null;

                    WorksheetChart chart = this.Chart;
                    if ( chart != null && !chart.IsInitializing )
                    {
                        bool isCombo = ( chart.ChartType == ChartType.Combo );

                        if (isCombo)
                        {
                            if (!IsSeriesTypeValidForComboChart(value))
                                throw new Exception(
                                    Utilities.GetString("LE_Series_InvalidSeriesTypeForComboChart", value));

                            ChartType ct;
                            if (!IsChartTypeCompatible(value, this.ChartType, out ct))
                                ctSubstitute = ct;
                        }
                        else if ( !this.ValidateSeriesType_ChartEx( value, chart.ChartType ) )
                        {
                            SeriesType seriesType = Utilities.ToSeriesType( chart.ChartType );
                            if ( value != seriesType )
                                throw new Exception(
                                    Utilities.GetString( "LE_Series_SeriesType_NonCombo", chart.ChartType ) );
                        }
                    }

                    this.SetEnumProperty( this, TypeID, ref _type, value );

                    // The substitute is applied with validation off. SetChartType then reassigns
                    // Type to the same value, which returns early.
                    if ( ctSubstitute != null )
                        this.SetChartType( ctSubstitute.Value, false );
                }
            }
        }

        /// <summary>
        /// This mirrors ValidateChartType_ChartEx at the SeriesType level. It returns false for
        /// ordinary chart types, throws on a mismatch for the special ones, and returns true
        /// otherwise. Pareto allows Bar or Line because it pairs columns with a line.
        /// </summary>
        private bool ValidateSeriesType_ChartEx( SeriesType value, ChartType chartValue )
        {
            switch ( chartValue )
            {
                case ChartType.BoxAndWhisker:
                case ChartType.Funnel:
                case ChartType.Histogram:
                case ChartType.Treemap:
                case ChartType.Waterfall:
                case ChartType.RegionMap:
                    break;
                case ChartType.Pareto:
                    break;
                case ChartType.Sunburst:
                    break;
                default:
                    return false;
            }

            bool valid = true;
            switch ( chartValue )
            {
                case ChartType.BoxAndWhisker:
                case ChartType.Funnel:
                case ChartType.Histogram:
                case ChartType.Treemap:
                case ChartType.Waterfall:
                case ChartType.RegionMap:
                    valid = ( value == SeriesType.Bar );
                    break;
                case ChartType.Pareto:
                    valid = ( value == SeriesType.Bar || value == SeriesType.Line );
                    break;
                case ChartType.Sunburst:
                    valid = ( value == SeriesType.Pie );
                    break;
            }

            if ( !valid )
                throw new Exception(
                    Utilities.GetString( "LE_Series_SeriesType_ChartEx", value, chartValue ) );

            return true;
        }

        #endregion // Type

        #region XValues

        /// <summary>
        /// Gets/sets the X values of the series.
        /// </summary>
        /// <value>
        /// A XValues object.
        /// </value>
        public XValues XValues
        {
            // When no X values are set, they are inherited from the owning series, for example a
            // Pareto line using its column series' categories. The setter affects only this
            // series' own field.
            get
            {
                Series owningSeries = this.OwningSeries;

                if ( _xValues == null && owningSeries != null )
                    return owningSeries.XValues;

                return _xValues;
            }

            set
            {
                SetXValues( value, false );
            }
        }

        /// <summary>
        /// createdInternally marks X values that the library generated rather than the caller. It
        /// is set after RefreshAreaWidth, on the stored instance.
        /// </summary>
        internal void SetXValues( XValues value, bool createdInternally )
        {
            if ( _xValues != value )
            {
                if ( null != value )
                {
                    value.InitializeOwner( this );
                }

                this.SetProperty( this, XValuesID, ref _xValues, value );

                if ( _xValues != null )
                {
                    _xValues.RefreshAreaWidth();
                    _xValues.CreatedInternally = createdInternally;
                }
            }
        }

        internal bool IsXValuesExplicitlySet
        {
            get
            {
                return _xValues != null;
            }
        }
        #endregion // XValues

        #region Values

        /// <summary>
        /// Gets/sets the values of the series.
        /// </summary>
        /// <value>
        /// A <see cref="SeriesValues"/> object.
        /// </value>
        public SeriesValues Values
        {
            // Values are inherited from the owning series the same way as XValues.
            // IsValuesExplicitlySet reports only this series' own field.
            get
            {
                Series owningSeries = this.OwningSeries;

                if ( _values == null && owningSeries != null )
                    return owningSeries.Values;

                return _values;
            }

            set
            {
                if ( _values != value )
                {
                    if ( null != value )
                    {
                        value.InitializeOwner( this );
                    }

                    this.SetProperty( this, ValuesID, ref _values, value );

                    // The X values' area width depends on the values, so it is recalculated after
                    // the values change. The data points are then resynchronised to the new value
                    // count.
                    if ( _values != null && _xValues != null )
                    {
                        _xValues.RefreshAreaWidth();
                    }

                    this.SynchronizeDataPoints();
                }
            }
        }

        internal bool IsValuesExplicitlySet 
        {
            get
            {
                return _values != null;
            }
        }

        /// <summary>
        /// This is the value axis of this series' axis group. It is null when the series is not in
        /// a chart.
        /// </summary>
        internal Axis Axis
        {
            get
            {
                WorksheetChart chart = this.Chart;

                return (null != chart)
                    ? chart.AxisCollection[AxisType.Value, this.AxisGroup]
                    : null;
            }
        }

        #endregion // Values

        internal bool ShouldSkipHiddenCells
        {
            get
            {
                return WorksheetChart.GetShouldSkipHiddenCells( this );
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Both output arrays are never null and always have the same length as the values. When
        /// the values are missing or empty, both are empty arrays. Missing X values become n nulls.
        /// Longer or shorter X values are cut or padded with nulls, so 3 values with 5 X values
        /// give 3 X values.
        /// </summary>
        internal void GetValues( out object[] values, out object[] xValues )
        {
            values = xValues = null;

            // The XValues and Values properties are used rather than the fields, so a series with
            // an OwningSeries falls back to that series' data.
            object[] o1 = (this.XValues != null) ? this.XValues.GetValues() : null;
            object[] o2 = (this.Values != null) ? this.Values.GetValues() : null;

            int n = (o2 != null) ? o2.Length : 0;

            if ( 0 == n )
            {
                xValues = new object[0];
                values = new object[0];
            }
            else
            {
                if ( o1 != null && o1.Length == n )
                {
                    values = o2;
                    xValues = o1;
                }
                else if ( o1 == null )
                {
                    xValues = new object[n];
                    values = o2;
                }
                else
                {
                    values = o2;

                    if ( o1.Length != n )
                    {
                        object[] oo = new object[n];

                        // Normalize the length of the array.
                        for ( int i = 0; i < n; i++ )
                            oo[i] = ( i < o1.Length ) ? o1[i] : null;

                        xValues = oo;
                    }
                }
            }
        }

        #region GetBit

        private bool GetBit( BitValues val )
        {
            return ( _bits & val ) == val;
        }

        #endregion // GetBit

        #region SetBit

        private void SetBit( BitValues bit, bool val )
        {
            if ( val )
            {
                // Turn the specified bit on.
                _bits |= bit;
            }
            else
            {
                // Turn the specified bit off.
                _bits &= ~bit;
            }
        }

        #endregion // SetBit

        #region SetBooleanProperty

        /// <summary>
        /// The change is notified only when the bit actually flips. The mutability check runs
        /// first, so even a no-op assignment throws on a read-only object.
        /// </summary>
        private void SetBooleanProperty( int propId, BitValues propBit, bool value )
        {
            this.VerifyIsMutable();

            bool existingValue = this.GetBit( propBit );

            if ( existingValue == value )
                return;

            this.SetBit( propBit, value );
            ( this as IChartObject ).OnPropertyChanged();
        }

        #endregion // SetBooleanProperty

        #region GetResolvedFill

        internal ChartFillBase GetResolvedFill( int index )
        {
            return GetResolvedFillHelper( this, this.Fill, index );
        }

        /// <summary>
        /// With a null fill, a contrasting fill is taken for the point index, so unstyled series
        /// stay distinguishable.
        /// </summary>
        private static ChartFillBase GetResolvedFillHelper( IChartObject owner, ChartFillBase fill, int index )
        {
            if ( null == fill )
                return Utilities.GetContrastingFill( owner, index );

            return fill;
        }

        #endregion // GetResolvedFill

        #region GetResolvedLineFill

        internal ChartFillBase GetResolvedLineFill( int index )
        {
            ChartFillBase line = ( _line != null ) ? _line.Fill : null;

            return GetResolvedFillHelper( this, line, index );
        }

        #endregion // GetResolvedLineFill

        #region GetResolvedMarkerFill

        /// <summary>
        /// The order is the explicit marker fill first, then the line's fill for line-type charts
        /// or the series fill for the others, and finally a contrasting fill picked by index.
        /// </summary>
        internal ChartFillBase GetResolvedMarkerFill( int index )
        {
            // The explicitly set fill applies first.
            if ( _markerFill != null )
                return _markerFill;

            bool hasLine = WorksheetChart.IsLineChart( this.ChartType, ChartTypeContext.Series );

            ChartFillBase markerFill = hasLine 
                                        ? ( ( _line != null ) ? _line.Fill : null ) 
                                        : _fill;

            if ( null != markerFill )
                return markerFill;

            return GetResolvedFillHelper( this, null, index );
        }

        #endregion // GetResolvedMarkerFill

        #region HasNegativeValues

        /// <summary>
        /// Values that are not numeric are ignored. An empty or missing value list counts as no
        /// negatives.
        /// </summary>
        internal bool HasNegativeValues( Workbook wb )
        {
            SeriesValues seriesValues = this.Values;
            object[] values = seriesValues != null ? seriesValues.GetValues() : null;

            if ( values == null || values.Length == 0 )
                return false;

            foreach ( object oValue in values )
            {
                double value;

                if ( Utilities.TryGetNumericValue( wb, oValue, out value ) && value < 0 )
                    return true;
            }

            return false;
        }

        #endregion // HasNegativeValues

        #region IsSeriesTypeValidForComboChart

        internal static bool IsSeriesTypeValidForComboChart( SeriesType seriesType )
        {
            switch ( seriesType )
            {
                case SeriesType.Surface:
                case SeriesType.Bubble:
                    return false;
            }

            return true;
        }

        #endregion // IsSeriesTypeValidForComboChart

        #region IsChartTypeCompatible

        /// <summary>
        /// This returns true with substitute equal to chartType when the pair is allowed in a combo
        /// chart. Otherwise it returns false, with substitute set to the first type from
        /// GetValidComboChartTypes, or Unknown when there is none or the SeriesType is Surface or
        /// Bubble.
        /// </summary>
        internal static bool IsChartTypeCompatible( SeriesType seriesType, ChartType chartType, out ChartType substitute )
        {
            substitute = ChartType.Unknown;

            if ( !IsSeriesTypeValidForComboChart( seriesType ) )
                return false;

            var chartTypes = WorksheetChart.GetValidComboChartTypes( seriesType );

            if ( chartTypes.Contains( chartType ) )
            {
                substitute = chartType;
                return true;
            }

            // Only the first element is taken. The loop exists to read from an enumerable that may
            // have no indexer.
            foreach ( var ct in chartTypes )
            {
                substitute = ct;
                break;
            }

            return false;
        }

        #endregion // IsChartTypeCompatible

        #region OnWorkbookLoaded

        internal void OnWorkbookLoaded()
        {
            if ( _dataPointCollection != null )
                _dataPointCollection.OnWorkbookLoaded();
        }

        #endregion // OnWorkbookLoaded

        #region SynchronizeDataPoints

        internal void SynchronizeDataPoints()
        {
            this.DataPointCollection.SynchronizeFromSeriesValues();
        }

        #endregion // SynchronizeDataPoints

        #endregion // Methods

        #region BitValues

        /// <summary>
        /// The values are single bits, so the flags combine freely within the short. Any new flag
        /// needs an unused bit.
        /// </summary>
        [Flags]
        private enum BitValues : short
        {
            ApplyPicToEnd = 0x0001,
            ApplyPicToFront = 0x0002,
            ApplyPicToSides = 0x0004,
            InvertIfNegative = 0x0008,
            Smooth = 0x0010,
            ShowDataLabels = 0x0020,
            ShowWaterfallConnectorLines = 0x0040
        }

        #endregion // BitValues
    }
}
