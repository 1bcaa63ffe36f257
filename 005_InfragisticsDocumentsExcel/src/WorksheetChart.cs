/*
 * Models an Excel chart shape: its chart type, 3D and layout settings, walls, axes, series,
 * legend, and the data kept for writing the binary and Open XML formats back out. Every property
 * setter funnels through SetProperty, SetBooleanProperty or SetEnumProperty, which check that the
 * workbook allows charts, validate, store and then raise OnPropertyChanged. That hook discards the
 * cached round-trip data so the chart is rewritten on save. SetSourceData splits a cell range,
 * guesses header lines by counting blanks and text, builds series, then applies per-type defaults.
 * BeginInitialize/EndInitialize set a flag that suspends transition checks, series checks and the
 * round-trip reset while the chart is assembled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core;
using CoreUtilities = Infragistics.Documents.Core.Utilities;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    ///     Represents an Excel chart.
    /// </summary>
    public class WorksheetChart : WorksheetShapeGroupBase, Charts.IChartObject, ISheetProvider, IWorkbookProvider
    {
        #region Members

        /// <summary>
        /// Initial value of _doughnutHoleSize, a percentage inside the 0–90 range that the
        /// DoughnutHoleSize setter accepts.
        /// </summary>
        internal const int DefaultDoughnutHoleSize = 50;

        /// <summary>
        /// Starting 3D rotations in degrees, both inside the -90..90 setter range.
        /// InitializeDefaultValues replaces them with 90 and 0 for the two surface top-view types.
        /// </summary>
        internal const int DefaultRotationX = 15;
        internal const int DefaultRotationY = 20;

        /// <summary>
        /// Reported by the GapWidth getter while _gapWidth is negative (unset).
        /// InitializeDefaultValues also writes it into the field for 3D bar and column types.
        /// </summary>
        internal const int DefaultGapWidth = 150;                          // value if not specified: GapDepth: undefined, GapWidth: 150
        /// <summary>
        /// Same role for GapDepth: the getter reports 150 while _gapDepth is -1, whereas
        /// GapDepthResolved reports null in that state.
        /// </summary>
        internal const int DefaultGapDepth = 150;

        /// <summary>
        /// Initial 3D depth and height percentages; each lies inside its setter's range (20–2000
        /// and 5–500).
        /// </summary>
        internal const int DefaultDepthPercent = 100;
        internal const int DefaultHeightPercent = 100;
        /// <summary>
        /// Starting size of the second plot, inside the 5–200 range that SecondPlotSize validates.
        /// </summary>
        internal const int DefaultSecondPlotSize = 50;
        /// <summary>
        /// Overlap that InitializeDefaultValues gives stacked 2D column and bar charts; the
        /// _seriesOverlap field itself starts at 0.
        /// </summary>
        internal const int DefaultSeriesOverlap = 100;

        /// <summary>
        /// Upper bound for Perspective, whose setter accepts 0 through this value inclusive.
        /// </summary>
        internal const int MaxPerspective = 120;

        #region BitValues enum

        /// <summary>
        /// Boolean chart options packed into one short in _bits and read and written by GetBit and
        /// SetBit. IsInitializing shares this storage, so BeginInitialize and EndInitialize touch
        /// the same field as the public options.
        /// </summary>
        [Flags]
        private enum BitValues : short
        {
            AutoScaling = 0x0001,
            IsInitializing = 0x0002,
            PlotByRows = 0x0004,
            PlotVisibleOnly = 0x0008,
            RightAngleAxes = 0x0010,
            VaryColors = 0x0020,
        }
        #endregion //BitValues enum

        #region PropertyIds

        /// <summary>
        /// Identifiers, one per settable property, handed to the shared setter helpers together
        /// with each change.
        /// </summary>
        private const int AutoScalingID = 0x0000;
        private const int BarShapeID = 0x0001;
        private const int ChartTitleID = 0x0002;
        private const int ChartTypeID = 0x0003;
        private const int DepthPercentID = 0x0004;
        private const int DisplayBlanksAsID = 0x0005;
        private const int DoughnutHoleSizeID = 0x0006;
        private const int DropLinesID = 0x0007;
        private const int FirstSliceAngleID = 0x0008;
        private const int GapDepthID = 0x0009;
        private const int GapWidthID = 0x000A;
        private const int HeightPercentID = 0x000B;
        private const int HighLowLinesID = 0x000C;
        private const int LegendID = 0x000D;
        private const int PerspectiveID = 0x000E;
        private const int PlotVisibleOnlyID = 0x000F;
        private const int RightAngleAxesID = 0x0010;
        private const int RotationXID = 0x0011;
        private const int RotationYID = 0x0012;
        private const int SecondPlotSizeID = 0x0013;
        private const int SeriesLinesID = 0x0014;
        private const int SeriesOverlapID = 0x0015;
        private const int UpDownBarsID = 0x0016;
        private const int VaryColorsID = 0x0017;

        /// <summary>
        /// One past the highest identifier (0x0017), i.e. the value the next property id would
        /// take.
        /// </summary>
        private const int NextID = 0x0018;

        #endregion //PropertyIds

        /// <summary>
        /// AutoScaling, PlotVisibleOnly and VaryColors start on (together 0x0029); RightAngleAxes
        /// and IsInitializing start off.
        /// </summary>
        private static readonly BitValues DefaultBitValues = BitValues.AutoScaling | BitValues.PlotVisibleOnly | BitValues.VaryColors;

        /// <summary>
        /// The axis collection, walls, chart area, plot area and series collection are built by
        /// their getters on first read. The title, lines, legend and up-down bars are assigned
        /// through setters and may stay null.
        /// </summary>
        private AxisCollection _axisCollection;
        private Wall _backWall;
        private BarShape? _barShape;
        private ChartArea _chartArea;
        private ChartTitle _chartTitle;
        private ChartDropLines _dropLines;
        private Wall _floor;
        /// <summary>
        /// Pie start angle in degrees, validated to 0–360 by its setter.
        /// </summary>
        private int _firstSliceAngle = 0;
        private ChartHighLowLines _highLowLines;
        private Legend _legend;
        private int _perspective = 0;
        private PlotArea _plotArea;
        private SeriesCollection _seriesCollection;
        private ChartSeriesLines _seriesLines;
        /// <summary>
        /// Starts at 0. InitializeDefaultValues sets 100 for stacked 2D column and bar types, and
        /// chart type transitions between clustered and stacked types set 100 or 0.
        /// </summary>
        private int _seriesOverlap;
        private Wall _sideWall;
        private UpDownBars _upDownBars;
        private Wall _wall;

        /// <summary>
        /// Flag storage read by GetBit; starts from DefaultBitValues, so a new chart auto-scales,
        /// plots visible cells only and varies colours.
        /// </summary>
        private BitValues _bits = DefaultBitValues;
        /// <summary>
        /// A new chart is an Area chart until ChartType is assigned.
        /// </summary>
        private Charts.ChartType _chartType = Charts.ChartType.Area;
        private int _depthPercent = DefaultDepthPercent;
        private DisplayBlanksAs _displayBlanksAs = DisplayBlanksAs.Interpolated;
        private int _doughnutHoleSize = DefaultDoughnutHoleSize;
        /// <summary>
        /// -1 marks gap depth and width as unset. The public getters then return 150, and the
        /// Resolved getters return null so callers can tell unset from an explicit 150.
        /// </summary>
        private int _gapDepth = -1;
        private int _gapWidth = -1;
        private int _heightPercent = DefaultHeightPercent;
        private int _rotationX = DefaultRotationX;
        private int _rotationY = DefaultRotationY;
        private int _secondPlotSize = DefaultSecondPlotSize;
        /// <summary>
        /// When non-null, overrides the inherited Sheet. It is assigned only by
        /// BeginInitialize(sheet) and cleared by EndInitialize, so the chart can resolve a sheet
        /// and workbook during initialization.
        /// </summary>
        private Sheet _tempSheet = null;
        private ComboChartGroupCollection _comboChartGroups;

        /// <summary>
        /// Fills cached by their getters on first read and handed out to callers instead of a new
        /// fill per use.
        /// </summary>
        private ChartSolidFill _solidFill_Dark1;
        private ChartSolidFill _solidFill_Light1;
        private ChartSolidFill _solidFill_Accent1;
        private ChartEmptyFill _emptyFill;

        private BinaryData excel2003RoundTripData;    // data not visible in API surface, but needed for copying
        /// <summary>
        /// Open XML parts kept from loading. OnPropertyChanged nulls its Data and UserShape, and
        /// ShouldRoundTripChartPart requires Data, so any edit makes the chart part be generated
        /// again.
        /// </summary>
        private Excel2007ChartData excel2007RoundTripData;

        private uint shapeRecordOptionFlags;          // stored in .XLS and needed to round-trip

        private List<Formula> _braiFormulas;          // stored in .XLS, not visible in API
        private List<FontXInfo> _fontXInfos;          // stored in .XLS

        #endregion // Members

        #region Properties

        /// <summary>
        ///     Gets or sets whether the chart is scaled automatically.
        /// </summary>
        public bool AutoScaling
        {
            // Uses the shared boolean path: setting the current value still checks mutability but
            // returns without raising a change.
            get { return GetBit(BitValues.AutoScaling); }
            set { SetBooleanProperty(AutoScalingID, BitValues.AutoScaling, value); }
        }

        /// <summary>
        /// Provides access to the axes for this chart.
        /// </summary>
        public AxisCollection AxisCollection
        {
            get
            {
                // First read creates an empty collection owned by this chart, and later reads
                // return that same instance, so the property never yields null.
                if (_axisCollection == null)
                    _axisCollection = new AxisCollection(this);
                return _axisCollection;
            }
        }

        /// <summary>
        /// Returns the back <see cref="Wall"/>.
        /// </summary>
        public Wall BackWall
        {
            get
            {
                // Each wall getter builds its Wall once, tagged with its wall type, and caches it
                // for later reads.
                if (_backWall == null)
                    _backWall = new Wall(this, WallType.Back);

                return _backWall;
            }
        }

        /// <summary>
        /// Gets/sets a <see cref="Nullable{BarShape}"/> which can be set to one of the <see cref="BarShape"/> options if the chart uses cylinder/cone/pyramid bars or columns.
        /// A value of <c>null</c> specifies a default shape which is <see cref="BarShape.Cylinder"/> for cylinders; or <see cref="BarShape.ConeToMax"/> for cones; or <see cref="BarShape.PyramidToMax"/> for pyramids.
        /// </summary>
        public BarShape? BarShape
        {
            get
            {
                return _barShape;
            }
            set
            {
                // An unchanged value returns early so no change is raised. A new value, including
                // null to fall back to the type default, goes through SetProperty.
                if (value != _barShape)
                    SetProperty(BarShapeID, ref _barShape, value);
            }
        }

        /// <summary>
        /// Gets the value of <see cref="BarShape"/> or (if that value is <c>null</c>) the default value for the <see cref="ChartType"/>.
        /// </summary>
        /// <seealso cref="BarShape"/>
        public BarShape BarShapeResolved
        {
            get
            {
                // Null falls back to the chart-type default. For example, ConeBarStacked gives
                // ConeToMax, while ColumnClustered gives Box.
                return _barShape ?? DefaultBarShape;
            }
        }

        internal BarShape DefaultBarShape
        {
            get
            {
                // Evaluated against the current ChartType on each read, so the default follows
                // later type changes.
                return GetDefaultBarShape(ChartType);
            }
        }

        internal BarShape GetDefaultBarShape(ChartType chartType)
        {
            // Cone, cylinder and pyramid types map to their own shape; every other type, 2D or 3D,
            // maps to Box.
            switch (chartType)
            {
                case ChartType.ConeColClustered:
                case ChartType.ConeColStacked:
                case ChartType.ConeColStacked100:
                case ChartType.ConeBarClustered:
                case ChartType.ConeBarStacked:
                case ChartType.ConeBarStacked100:
                case ChartType.ConeCol:
                    return Charts.BarShape.ConeToMax;

                case ChartType.CylinderColClustered:
                case ChartType.CylinderColStacked:
                case ChartType.CylinderColStacked100:
                case ChartType.CylinderBarClustered:
                case ChartType.CylinderBarStacked:
                case ChartType.CylinderBarStacked100:
                case ChartType.CylinderCol:
                    return Charts.BarShape.Cylinder;

                case ChartType.PyramidColClustered:
                case ChartType.PyramidColStacked:
                case ChartType.PyramidColStacked100:
                case ChartType.PyramidBarClustered:
                case ChartType.PyramidBarStacked:
                case ChartType.PyramidBarStacked100:
                case ChartType.PyramidCol:
                    return Charts.BarShape.PyramidToMax;

                default:
                    return Charts.BarShape.Box;
            }
        }

        /// <summary>
        /// Gest the <see cref="ChartArea"/> for this chart.
        /// </summary>
        public ChartArea ChartArea
        {
            get
            {
                // Built on first read and cached, like the other lazily created parts.
                if (_chartArea == null)
                    _chartArea = new ChartArea(this);

                return _chartArea;
            }
        }

        /// <summary>
        /// Gets the <see cref="ChartTitle"/> for the chart.
        /// </summary>
        public ChartTitle ChartTitle
        {
            get
            {
                return _chartTitle;
            }
            set
            {
                // The old title is captured so it can be detached after the new one has been
                // attached.
                ChartTitle cur = _chartTitle;

                // Assigning the same title, or null when none is set, does nothing and raises no
                // change.
                if (value == cur)
                    return;

                if (value != null)
                {
                    // The incoming title must pass the owner check against this chart before it is
                    // bound; a failure throws before any field changes.
                    ChartObject.VerifyOwner(value.Owner, this);
                    value.Initialize(this);
                }
                // Initialize(null) releases the old title from this chart.
                if (cur != null)
                    cur.Initialize(null);

                // Stored through SetProperty, which also checks mutability and clears the
                // round-trip data.
                SetProperty(ChartTitleID, ref _chartTitle, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the chart.
        /// </summary>
        public ChartType ChartType
        {
            get
            {
                return _chartType;
            }
            set
            {
                // An unchanged type skips every check and all transition work.
                if (value == _chartType)
                    return;

                ChartType oldType = _chartType;
                // Transition checks run first and throw NotSupportedException when moving into or
                // out of Combo, or between ChartEx and ordinary types. Both checks are bypassed
                // while IsInitializing.
                VerifyComboChartTransition(oldType, value);
                VerifyChartExTransition(oldType, value);

                VerifyIsMutable();
                // Rejects undefined enum values, and rejects Unknown once the workbook has
                // finished loading.
                VerifyChartType(this.Sheet, value);
                SetProperty(ChartTypeID, ref _chartType, value);

                // After the new type is stored, the series, markers, overlap, stock lines and
                // ChartEx series are adjusted to it, and VerifyAxes then adds any axes it needs.
                // Example: ColumnClustered to ColumnStacked sets SeriesOverlap to 100.
                this.OnChartTypeTransition(oldType, value);
                VerifyAxes();
            }
        }

        /// <summary>
        /// Used to create and access Combo Chart definitions or enumerate those that already exist.
        /// Note:  these groups replace the Series Chart Type Groups in the XL data model.
        /// </summary>
        public ComboChartGroupCollection ComboChartGroups
        {
            get
            {
                // Created lazily. GetComboChartGroup reads the field rather than this getter, so
                // lookups alone do not create it.
                if (_comboChartGroups == null)
                    _comboChartGroups = new ComboChartGroupCollection(this);

                return _comboChartGroups;
            }
        }

        /// <summary>
        /// Specifies the depth of the chart's 3d view as a percentage.
        /// Allowable range of values is 20 -2000. Valid only for chart type of .Bar, .Column or .Line.
        /// </summary>
        public int DepthPercent
        {
            get
            {
                return _depthPercent;
            }
            set
            {
                if (value == _depthPercent)
                    return;

                // The range check runs inside SetProperty before the field is written, so an
                // out-of-range value such as 10 throws and the old value stays.
                SetProperty(DepthPercentID, ref _depthPercent, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "DepthPercent", 20, 2000);
                });
            }
        }

        /// <summary>
        /// Gets/Sets how data points with missing values are handled in a chart.
        /// </summary>
        public DisplayBlanksAs DisplayBlanksAs
        {
            get
            {
                return _displayBlanksAs;
            }
            set
            {
                if (value == _displayBlanksAs)
                    return;

                // SetEnumProperty rejects values that are not defined in DisplayBlanksAs before
                // storing.
                SetEnumProperty(DisplayBlanksAsID, ref _displayBlanksAs, value);
            }
        }

        /// <summary>
        /// Gets/sets the size of the hole in the center of the chart (as a percentage of the overall size of the chart) for doughnut charts.
        /// Valid range of values is 0 -90.
        /// </summary>
        public int DoughnutHoleSize
        {
            get
            {
                return _doughnutHoleSize;
            }
            set
            {
                if (value == _doughnutHoleSize)
                    return;

                // Accepts 0 to 90 inclusive; for example 95 throws and leaves the hole size as it
                // was.
                SetProperty(DoughnutHoleSizeID, ref _doughnutHoleSize, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "DoughnutHoleSize", 0, 90);
                });
            }
        }

        /// <summary>
        /// Represents the drop lines for this chart. Valid only for 2D line charts.
        /// </summary>
        public ChartDropLines DropLines
        {
            get
            {
                return _dropLines;
            }
            set
            {
                // Same sequence as ChartTitle: the new lines pass the owner check and are bound
                // with Initialize(this), the old lines are released with Initialize(null), then
                // SetProperty stores the value.
                ChartDropLines cur = _dropLines;

                if (value == cur)
                    return;

                if (value != null)
                {
                    ChartObject.VerifyOwner(value.Owner, this);
                    value.Initialize(this);
                }
                if (cur != null)
                    cur.Initialize(null);

                SetProperty(DropLinesID, ref _dropLines, value);
            }
        }

        /// <summary>
        /// Returns the <see cref="Wall"/> used for the floor of a 3D chart.
        /// </summary>
        public Wall Floor
        {
            get
            {
                // Created on first read and cached for later reads.
                if (_floor == null)
                    _floor = new Wall(this, WallType.Floor);

                return _floor;
            }
        }

        /// <summary>
        /// Gets/sets the gap depth on a 3-D chart. 
        ///     Expected value is an Int32 between -1 and 500 (or undefined). The actual depth is expressed
        ///     as a percent of the depth of a single data series.
        /// </summary>
        public int GapDepth
        {
            get
            {
                // A negative field means unset and reads as 150. Setting -1 stores -1 again, which
                // makes GapDepthResolved report null.
                if (_gapDepth < 0)
                    return DefaultGapDepth;

                return _gapDepth;
            }
            set
            {
                // allow this to be cleared via -1
                if (value == _gapDepth)
                    return;

                // Accepts -1 to 500, where -1 is the value that clears the setting.
                SetProperty(GapDepthID, ref _gapDepth, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "GapDepth", -1, 500);
                });
            }
        }

        /// <summary>
        /// Null while unset, otherwise the stored value, so an explicit 150 can be told apart from
        /// the default.
        /// </summary>
        internal int? GapDepthResolved
        {
            get
            {
                if (_gapDepth < 0)
                    return null;

                return _gapDepth;
            }
        }

        /// <summary>
        /// Gets/sets the width for the gap in the chart. Expected values are
        /// between -1 and 500, representing a percentage.
        /// </summary>
        public int GapWidth
        {
            get
            {
                // Reads 150 while unset; writing -1 restores the unset state.
                if (_gapWidth < 0)
                    return DefaultGapWidth;

                return _gapWidth;
            }
            set
            {
                // allow this to be cleared via -1
                if (value == _gapWidth)
                    return;

                // Accepts -1 to 500, where -1 clears the width back to unset.
                SetProperty(GapWidthID, ref _gapWidth, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "GapWidth", -1, 500);
                });
            }
        }

        /// <summary>
        /// Null while unset, otherwise the stored width.
        /// </summary>
        internal int? GapWidthResolved
        {
            get
            {
                if (_gapWidth < 0)
                    return null;

                return _gapWidth;
            }
        }

        /// <summary>
        /// Represents the first slice angle in the pie. Only valid on 2-D chart types .Pie or .Doughnut.
        /// </summary>
        public int FirstSliceAngle
        {
            get
            {
                return _firstSliceAngle;
            }
            set
            {
                if (value == _firstSliceAngle)
                    return;

                // Accepts 0 to 360 inclusive.
                SetProperty(FirstSliceAngleID, ref _firstSliceAngle, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "FirstSliceAngle", 0, 360);
                });
            }
        }

        /// <summary>
        /// Expected value is between 5 and 500, representing the percentage of the height of
        /// the base in a chart sequence.
        /// Applies only to .Bar, .Column, or .Line chart types.
        /// </summary>
        public int HeightPercent
        {
            get
            {
                return _heightPercent;
            }
            set
            {
                if (value == _heightPercent)
                    return;

                // Accepts 5 to 500 inclusive.
                SetProperty(HeightPercentID, ref _heightPercent, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "HeightPercent", 5, 500);
                });
            }
        }

        /// <summary>
        /// Represents the high/low lines for this chart.
        /// Applies only to stock charts.
        /// </summary>
        public ChartHighLowLines HighLowLines
        {
            get
            {
                return _highLowLines;
            }
            set
            {
                // Same attach-then-release order as the other owned chart parts: owner check and
                // Initialize(this) on the new lines, Initialize(null) on the old ones, then
                // SetProperty.
                ChartHighLowLines cur = _highLowLines;

                if (value == cur)
                    return;

                if (value != null)
                {
                    ChartObject.VerifyOwner(value.Owner, this);
                    value.Initialize(this);
                }
                if (cur != null)
                    cur.Initialize(null);

                SetProperty(HighLowLinesID, ref _highLowLines, value);
            }
        }

        /// <summary>
        /// Returns the <see cref="Legend"/> on the specified chart.
        /// </summary>
        public Legend Legend
        {
            get
            {
                return _legend;
            }
            set
            {
                Legend cur = _legend;

                if (value == cur)
                    return;

                // The new legend passes the owner check and is bound to this chart before the old
                // one is released.
                if (value != null)
                {
                    ChartObject.VerifyOwner(value.Owner, this);
                    value.Initialize(this);
                }

                LegendEntry[] oldLegendEntries = null;
                // The old legend is released and its entries are cleared, so none of them remain
                // attached to it.
                if (cur != null)
                {
                    cur.Initialize(null);
                    if (cur.LegendEntries.Count > 0)
                    {
                        oldLegendEntries = cur.LegendEntries.ToArray();
                        cur.LegendEntries.Clear();
                    }
                }

                // The legend is stored directly rather than through SetProperty. Replacing it
                // does not check mutability, but it does clear the round-trip data.
                _legend = value;
                ( this as IChartObject ).OnPropertyChanged();
                // Entries are rebuilt from the series only when a legend is now set and the series
                // collection already exists. A null legend or a series collection never created
                // skips this step.
                if (_legend != null && _seriesCollection != null)
                    _seriesCollection.SynchronizeLegendEntries();
            }
        }

        /// <summary>
        /// Valid range of values is 0 - 120.
        /// </summary>
        public int Perspective
        {
            get
            {
                return _perspective;
            }
            set
            {
                if (value == _perspective)
                    return;

                // Accepts 0 to MaxPerspective (120) inclusive.
                SetProperty(PerspectiveID, ref _perspective, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "Perspective", 0, MaxPerspective);
                });
            }
        }

        /// <summary>
        /// Returns the <see cref="PlotArea"/> for this chart.
        /// </summary>
        public PlotArea PlotArea
        {
            get
            {
                // Created on first read and cached for later reads.
                if (_plotArea == null)
                    _plotArea = new PlotArea(this);

                return _plotArea;
            }
        }

        /// <summary>
        /// Specifies whether the chart shall plot only visible cell data on the chart.
        /// True: Plot visible cells only.
        /// False: Plot all cells in source cell range.
        /// </summary>
        public bool PlotVisibleOnly
        {
            get
            {
                // Reads the PlotVisibleOnly bit, which is on for a new chart.
                return GetBit(BitValues.PlotVisibleOnly);
            }
            set
            {
                SetBooleanProperty(PlotVisibleOnlyID, BitValues.PlotVisibleOnly, value);
            }
        }

        /// <summary>
        /// Expected value is Boolean.
        /// True: Axes are at right angles.
        /// False: Axes are not at right angles.
        /// </summary>
        public bool RightAngleAxes
        {
            get { return GetBit(BitValues.RightAngleAxes); }
            set { SetBooleanProperty(RightAngleAxesID, BitValues.RightAngleAxes, value); }
        }

        /// <summary>
        /// Specifies the x rotation (76.4.14). [Example: If an application sets a positive value
        /// for this member, the text shall be rotated counter clockwise around the x-axis of
        /// the chart. end example]
        /// Applies only when chart is a 3D chart. File shall be ignored when chart is not a 3D chart.
        /// Valid is between -90 and 90 degrees.
        /// </summary>
        public int RotationX
        {
            get
            {
                return _rotationX;
            }
            set
            {
                if (value == _rotationX)
                    return;

                // Accepts -90 to 90 degrees inclusive.
                SetProperty(RotationXID, ref _rotationX, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "RotationX", -90, 90);
                });
            }
        }

        /// <summary>
        /// Specifies the y rotation (76.4.15). [Example: If an application sets a positive value
        /// for this element, the text shall be rotated counter clockwise around the y axis of
        /// the chart. end example]
        /// Applies only when chart is a 3D chart. Ignored when chart is not a 3D chart.
        /// Valid is between -90 and 90 degrees. (We have hard-coded it to 20 as the default rarther than removing it)
        /// </summary>
        public int RotationY
        {
            get
            {
                return _rotationY;
            }
            set
            {
                if (value == _rotationY)
                    return;

                // Accepts -90 to 90 degrees inclusive.
                SetProperty(RotationYID, ref _rotationY, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "RotationY", -90, 90);
                });
            }
        }

        /// <summary>
        /// Gets or sets the size of the secondary pie (or bar if this chart is a pie chart of pie chart or bar of pie chart) as a percentage of the primary pie.
        /// </summary>
        public int SecondPlotSize
        {
            get
            {
                return _secondPlotSize;
            }
            set
            {
                if (value == _secondPlotSize)
                    return;

                // Accepts 5 to 200 percent inclusive.
                SetProperty(SecondPlotSizeID, ref _secondPlotSize, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "SecondPlotSize", 5, 200);
                });
            }
        }

        /// <summary>
        /// Returns the <see cref="SeriesCollection"/> on the specified chart.
        /// </summary>
        public SeriesCollection SeriesCollection
        {
            get
            {
                // A new collection is synchronized with the legend immediately, so legend entries
                // exist for it from its first use.
                if (_seriesCollection == null)
                {
                    _seriesCollection = new SeriesCollection(this);
                    _seriesCollection.SynchronizeLegendEntries();
                }

                return _seriesCollection;
            }
        }

        /// <summary>
        /// Represents the lines that connect bars or columns together in a bar of pie or pie of pie chart.
        /// </summary>
        public ChartSeriesLines SeriesLines
        {
            get
            {
                return _seriesLines;
            }
            set
            {
                // Follows the same attach/release order as the other owned parts, but compares and
                // releases through the field rather than a local copy.
                if (value == _seriesLines)
                    return;

                if (value != null)
                {
                    ChartObject.VerifyOwner(value.Owner, this);
                    value.Initialize(this);
                }
                if (_seriesLines != null)
                    _seriesLines.Initialize(null);

                SetProperty(SeriesLinesID, ref _seriesLines, value);
            }
        }

        /// <summary>
        /// Specifies how the different data points on a chart shall be placed along a category axis with a
        /// given chart.
        /// Expected value: 
        /// from -100 to 100. Specifies how multiple data points shall be plotted on the chart.
        /// Default: 0.
        /// </summary>
        public int SeriesOverlap
        {
            get
            {
                return _seriesOverlap;
            }
            set
            {
                if (value == _seriesOverlap)
                    return;

                // Accepts -100 to 100. The value starts at 0; InitializeDefaultValues and a
                // clustered-to-stacked transition set it to 100.
                SetProperty(SeriesOverlapID, ref _seriesOverlap, value, (v) =>
                {
                    CoreUtilities.VerifyValueInRange<int>(v, "SeriesOverlap", -100, 100);
                });
            }
        }

        /// <summary>
        /// Returns the side <see cref="Wall"/> for a 3d chart.
        /// </summary>
        public Wall SideWall
        {
            get
            {
                if (_sideWall == null)
                    _sideWall = new Wall(this, WallType.Side);

                return _sideWall;
            }
        }

        /// <summary>
        /// Returns the <see cref="UpDownBars"/> for this chart. Valid only for stock charts.
        /// </summary>
        /// <seealso cref="Wall"/>
        public UpDownBars UpDownBars
        {
            get
            {
                return _upDownBars;
            }
            set
            {
                UpDownBars cur = _upDownBars;

                if (value == cur)
                    return;

                if (value != null)
                {
                    ChartObject.VerifyOwner(value.Owner, this);
                    value.Initialize(this);
                }
                if (cur != null)
                    cur.Initialize(null);

                SetProperty(UpDownBarsID, ref _upDownBars, value);
            }
        }

        /// <summary>
        /// Expected Value: Boolean.
        /// If true, the colors of the data points shall vary.
        /// </summary>
        public bool VaryColors
        {
            get { return GetBit(BitValues.VaryColors); }
            set { SetBooleanProperty(VaryColorsID, BitValues.VaryColors, value); }
        }

        /// <summary>
        /// Returns the <see cref="Wall"/> that applies to all walls of a 3D chart.
        /// </summary>
        public Wall WallDefault
        {
            get
            {
                // Created on first read with WallType.All and cached for later reads.
                if (_wall == null)
                    _wall = new Wall(this, WallType.All);

                return _wall;
            }
        }

        /// <summary>
        /// While _tempSheet is set, between BeginInitialize(sheet) and EndInitialize, it takes
        /// precedence over the inherited sheet. IWorkbookProvider.Workbook, VerifyIsMutable and
        /// OnPropertyChanged all resolve through it.
        /// </summary>
        public override Sheet Sheet => _tempSheet ?? base.Sheet;

        internal ChartSolidFill SolidFill_Dark1
        {
            get
            {
                // Avoid creating a new instance of this commonly-used fill because they use
                // quite a bit of memory.  See Excel Fix 8425
                if (_solidFill_Dark1 == null)
                {
                    // Created with the Dark1 theme colour and bound to this chart through
                    // Initialize on first read.
                    _solidFill_Dark1 = new ChartSolidFill(new WorkbookColorInfo(WorkbookThemeColorType.Dark1));
                    _solidFill_Dark1.Initialize(this);
                }
                return _solidFill_Dark1;
            }
        }

        internal ChartSolidFill SolidFill_Light1
        {
            get
            {
                // Avoid creating a new instance of this commonly-used fill because they use
                // quite a bit of memory.  See Excel Fix 8425
                if (_solidFill_Light1 == null)
                {
                    // Created with the Light1 theme colour and bound to this chart on first read.
                    _solidFill_Light1 = new ChartSolidFill(new WorkbookColorInfo(WorkbookThemeColorType.Light1));
                    _solidFill_Light1.Initialize(this);
                }
                return _solidFill_Light1;
            }
        }

        internal ChartSolidFill SolidFill_Accent1
        {
            get
            {
                // Avoid creating a new instance of this commonly-used fill because they use
                // quite a bit of memory.  See Excel Fix 8425
                if (_solidFill_Accent1 == null)
                {
                    // Created with the Accent1 theme colour and bound to this chart on first read.
                    _solidFill_Accent1 = new ChartSolidFill(new WorkbookColorInfo(WorkbookThemeColorType.Accent1));
                    _solidFill_Accent1.Initialize(this);
                }
                return _solidFill_Accent1;
            }
        }

        internal ChartEmptyFill EmptyFill
        {
            get
            {
                // Avoid creating a new instance of this commonly-used fill because they use
                // quite a bit of memory.  See Excel Fix 8425
                if (_emptyFill == null)
                {
                    // Created and bound to this chart on first read; the same empty fill is
                    // returned afterwards.
                    _emptyFill = new ChartEmptyFill();
                    _emptyFill.Initialize(this);
                }
                return _emptyFill;
            }
        }

        internal bool IsInitializing
        {
            get
            {
                // True only between BeginInitialize and EndInitialize. While it is set,
                // OnPropertyChanged leaves the round-trip data alone, and the ChartType transition
                // checks and VerifySeries are skipped.
                return GetBit(BitValues.IsInitializing);
            }
        }

        /// <summary>
        /// OnPropertyChanged clears this when Open XML round-trip data exists, so a pivot chart
        /// edited through the API is handled as an ordinary chart afterwards.
        /// </summary>
        internal bool IsPivotChart { get; set; }

        internal bool ShouldRoundTripChartPart
        {
            get
            {
                // The stored chart part is reused only while its Data survives; OnPropertyChanged
                // and DirtyForSerialization null it.
                Excel2007ChartData roundTripInfo = this.Excel2007RoundTripData;
                return roundTripInfo != null && roundTripInfo.Data != null;
            }
        }

        internal bool ShouldRoundTripChartStyles
        {
            get
            {
                Excel2007ChartData roundTripInfo = this.Excel2007RoundTripData;
                // Styles are written back only when both ColorStyle and Style are present.
                return roundTripInfo != null && roundTripInfo.ColorStyle != null && roundTripInfo.Style != null;
            }
        }

        internal bool ShouldAutoFillLine
        {
            get
            {
                // Only plain XYScatter opts out; the other scatter variants follow VaryColors.
                if (this.ChartType == ChartType.XYScatter)
                    return false;

                return this.VaryColors;
            }
        }

        // for a pivot chart we don't want to skip the regular worksheet cells because many of
        // them are empty (drill-down support re-using the ws cells) but that means that the chart
        // has to check that there are items in the pivot table that correspond to the cells,
        // and otherwise just render the cell values (because there are no categories or names to be examined)
        internal bool ShouldSkipHiddenCells
        {
            // The inverse of IsPivotChart; GetShouldSkipHiddenCells reads it through a chart
            // object's owning chart.
            get { return !this.IsPivotChart; }
        }

        #endregion // Properties

        #region Methods

        #region Public

        #region SetComboChartSourceData

        /// <summary>
        /// Valid only on Combo charts and throws before touching any state otherwise. A null or
        /// empty type list becomes { ColumnClustered, Line }.
        /// </summary>
        public void SetComboChartSourceData(string dataRange, ChartType[] seriesChartTypes, bool plotByRows = false, CellReferenceMode? cellReferenceMode = null)
        {
            if (this.ChartType != ChartType.Combo)
                throw new Exception(Utilities.GetString("LE_WorksheetChart_SetComboChartSourceData_NotAComboChart", this.ChartType));

            if (seriesChartTypes == null || seriesChartTypes.Length == 0)
                seriesChartTypes = new[] { ChartType.ColumnClustered, ChartType.Line };

            SetSourceDataHelper(dataRange, plotByRows, cellReferenceMode, seriesChartTypes);
        }

        #endregion // SetComboChartSourceData

        #region SetSourceData

        /// <summary>
        /// On a Combo chart the same two-type default is supplied, so this behaves like
        /// SetComboChartSourceData called without types.
        /// </summary>
        public void SetSourceData(string dataRange, bool plotByRows = false, CellReferenceMode? cellReferenceMode = null)
        {
            ChartType[] seriesChartTypes = null;
            if (this.ChartType == ChartType.Combo)
                seriesChartTypes = new[] { ChartType.ColumnClustered, ChartType.Line };

            SetSourceDataHelper(dataRange, plotByRows, cellReferenceMode, seriesChartTypes);
        }
        #endregion // SetSourceData

        #region SetSourceDataHelper
        private void SetSourceDataHelper(string dataRange, bool plotByRows, CellReferenceMode? cellReferenceMode, ChartType[] seriesChartTypes)
        {
            // Checks that the workbook allows charts before any argument is examined.
            this.VerifyIsMutable();

            ChartType chartType = this.ChartType;
            // ChartEx types always read the data as columns, so plotByRows is forced to false.
            bool isChartEx = IsChartEx(chartType);
            if (isChartEx)
                plotByRows = false;

            CoreUtilities.VerifyNotNull(dataRange, "dataRange");
            // Only a supplied mode is validated; null falls back to the workbook's own mode below.
            if (cellReferenceMode != null)
                Utilities.VerifyEnumValue(cellReferenceMode.Value, "cellReferenceMode");

            ComboChartGroupValidationResult validationResult = null;

            // Series types are allowed only for Combo charts. Each type must pass
            // IsValidForComboChart, and the validator must find an axis layout, otherwise
            // NotSupportedException. A normalized list from the validator replaces the caller's
            // list.
            if (seriesChartTypes != null && seriesChartTypes.Length > 0)
            {
                if (chartType != ChartType.Combo)
                    throw new Exception(Utilities.GetString("LE_WorksheetChart_SetComboChartSourceData_SeriesChartTypesNotSupported", chartType));

                ChartType[] invalidChartTypes;

                if (!IsValidForComboChart(seriesChartTypes, out invalidChartTypes))
                    throw new Exception(Utilities.GetString("LE_WorksheetChart_SetComboChartSourceData_InvalidChartTypes", Utilities.StringifyChartTypes(invalidChartTypes, ", ")));

                validationResult = ComboChartGroupValidator.Analyze(seriesChartTypes, true);

                if (!validationResult.IsValid)
                    throw new NotSupportedException(Utilities.GetString("LE_WorksheetChart_SetSourceData_TooManyAxes"));

                if (validationResult.Normalized != null)
                    seriesChartTypes = validationResult.Normalized;
            }

            Sheet sheet = this.Sheet;
            CellReferenceMode cellRefMode = cellReferenceMode.HasValue
                                                    ? cellReferenceMode.Value
                                                    : sheet.Workbook.CellReferenceMode;
            // seriesCount is the number of comma-separated regions, and never less than 1. It
            // divides the text thresholds below, so one region sets each threshold at half the
            // line length.
            string[] regions = dataRange.Split(',');
            int seriesCount = Math.Max(1, regions?.Length ?? 1);

            // Each split carries a worksheet, its data address and the name text passed back by
            // SplitRegions; extent arrives through the first callback. Splits without a worksheet
            // are dropped, and an empty list ends the call before anything changes.
            List<Tuple<Worksheet, WorksheetRegionAddress, string>> splits = new List<Tuple<Worksheet, WorksheetRegionAddress, string>>();
            int extent = 0;
            Utilities.SplitRegions(sheet, dataRange, plotByRows, false, null, cellRefMode, (x) => extent = x, () => { }, (Worksheet rgnWS, WorksheetRegionAddress lineLocationAddress, WorksheetRegionAddress dataAddress, string rgnName) =>
                {
                    if (rgnWS != null)
                        splits.Add(Tuple.Create(rgnWS, dataAddress, rgnName));
                });

            // If no data is split, bail
            if (splits.Count == 0)
                return;

            // Axes the current type needs are created before any series is added.
            VerifyAxes();

            bool isScatter = false;
            bool isBubble = false;

            // The scatter and bubble flags decide how AddSeriesForSplits groups splits into X
            // values, values and bubble sizes.
            switch (chartType)
            {
                case ChartType.XYScatter:
                case ChartType.XYScatterLines:
                case ChartType.XYScatterLinesNoMarkers:
                case ChartType.XYScatterSmooth:
                case ChartType.XYScatterSmoothNoMarkers:
                    isScatter = true;

                    break;
                case ChartType.Bubble:
                case ChartType.Bubble3DEffect:
                    isBubble = true;
                    break;
            }

            // These indexes are 1 based to allow for the first split to be one of the header columns.
            int categoryLineCount = 0; // line -> line, column, row
            // categoryLineCount counts leading lines inside each split (rows when not plotByRows);
            // seriesHeaderLineCount counts leading splits that hold labels rather than values.
            int seriesHeaderLineCount = 0; // line -> line, column, row

            // Header detection runs only when each split is longer than one cell; with an extent
            // of 1 both counts stay 0.
            if (extent > 1)
            {
                // Check to see if there are enough blanks in the first set to designate it as a data line.
                for (int i = 0, l = splits.Count; i < l; i++)
                {
                    var split = splits[i];
                    if (split.Item1 == null)
                        break;

                    WorksheetRegionAddress? region = split.Item2;
                    // Length of the blank run at the start of this split. Example: column splits
                    // A1:A4, B1:B4, C1:C4 with only A1 empty give 1 for A and 0 for B.
                    // categoryLineCount becomes 1, seriesHeaderLineCount 1, and the loop stops at
                    // B.
                    var count = CountBlankCellsAtStart(split.Item1, region.Value);

                    if (i == 0)
                    {
                        // If the first split has nothing blank at the beginning, neither it or any other split 
                        // could be a header column. Bail.
                        if (count == 0)
                            break;

                        // Otherwise, initialize the counters to the first split.
                        categoryLineCount = count;
                        seriesHeaderLineCount = 1;
                    }
                    else
                    {
                        // All further splits must have the same number of blanks or 
                        // Everything after that is not a data line. Bail.
                        if (count < categoryLineCount)
                            break;

                        seriesHeaderLineCount++;
                    }
                }

                // Without a blank corner, treat leading lines that hold enough text as category headers.
                if (categoryLineCount == 0)
                {
                    // Fallback when there is no blank corner: successive lines across the first
                    // cells of all splits are tested for text. Example: 3 column splits and one
                    // region give a threshold of max(1, 3.001/2) ≈ 1.5, so at least 2 of the 3
                    // cells must hold non-empty text.
                    int splitCount = splits.Count;
                    var firstSplit = splits[0];
                    WorksheetRegionAddress firstAddress = firstSplit.Item2;
                    WorksheetRegionAddress headerArea = plotByRows
                        ? firstAddress.WithLastColumnIndex(firstAddress.FirstColumnIndex).WithLastRowIndex(firstAddress.FirstRowIndex + splitCount - 1)
                        : firstAddress.WithLastRowIndex(firstAddress.FirstRowIndex).WithLastColumnIndex((short)( firstAddress.FirstColumnIndex + splitCount - 1 ));
                    // At most one fewer line than the split's length is tested, so at least one
                    // data line always remains after the category lines.
                    int maxHeaderLines = plotByRows ? firstAddress.Width - 1 : firstAddress.Height - 1;
                    // The added 0.001 makes an exact half insufficient: with 4 splits the
                    // threshold is 2.0005, so 3 text cells are needed, not 2.
                    double threshold = Math.Max(1d, ( splitCount + 0.001 ) / ( 2 * seriesCount ));

                    for (int lineIndex = 0; lineIndex < maxHeaderLines; lineIndex++)
                    {
                        WorksheetRegionAddress line = plotByRows
                            ? headerArea.WithFirstColumnIndex((short)( headerArea.FirstColumnIndex + lineIndex )).WithLastColumnIndex((short)( headerArea.FirstColumnIndex + lineIndex ))
                            : headerArea.WithFirstRowIndex(headerArea.FirstRowIndex + lineIndex).WithLastRowIndex(headerArea.FirstRowIndex + lineIndex);

                        int stringCount = CountCellsWithStrings(firstSplit.Item1, line);
                        if (!( stringCount >= threshold ))
                            break;

                        categoryLineCount++;
                    }
                }

                // Likewise, treat leading splits that hold enough text as series name headers.
                if (seriesHeaderLineCount == 0)
                {
                    // Fallback for label splits: past the category lines, each split is tested on
                    // its own for text against max(1, (length + 0.001) / (2 × regions)). At most
                    // splits.Count − 1 splits are tested, leaving one split for values.
                    var firstSplit = splits[0];
                    WorksheetRegionAddress firstAddress = firstSplit.Item2;
                    WorksheetRegionAddress dataArea = plotByRows
                        ? firstAddress.WithFirstColumnIndex((short)( firstAddress.FirstColumnIndex + categoryLineCount ))
                        : firstAddress.WithFirstRowIndex(firstAddress.FirstRowIndex + categoryLineCount);
                    // lineLength is the data length left after the category lines; zero leaves
                    // seriesHeaderLineCount at 0.
                    int lineLength = plotByRows ? dataArea.Width : dataArea.Height;

                    if (lineLength > 0)
                    {
                        double threshold = Math.Max(1d, ( lineLength + 0.001 ) / ( 2 * seriesCount ));

                        for (int splitIndex = 0; splitIndex < splits.Count - 1; splitIndex++)
                        {
                            WorksheetRegionAddress line = plotByRows
                                ? dataArea.WithFirstRowIndex(dataArea.FirstRowIndex + splitIndex).WithLastRowIndex(dataArea.FirstRowIndex + splitIndex)
                                : dataArea.WithFirstColumnIndex((short)( dataArea.FirstColumnIndex + splitIndex )).WithLastColumnIndex((short)( dataArea.FirstColumnIndex + splitIndex ));

                            int stringCount = CountCellsWithStrings(firstSplit.Item1, line);
                            if (!( stringCount >= threshold ))
                                break;

                            seriesHeaderLineCount++;
                        }
                    }
                }
            }

            // Clear the series collection first.
            this.SeriesCollection.Clear();

            //  Add the new series.
            if (categoryLineCount < extent && seriesHeaderLineCount < splits.Count)
            {
                // Series are added only when at least one data line and one non-label split
                // remain; otherwise the cleared collection stays empty. The work runs in an
                // initialization scope, and EndInitialize runs from finally even when a combo
                // check throws.
                this.BeginInitialize();
                try
                {
                    if (isChartEx)
                    {
                        // ChartEx charts get a single series shaped by AddSeriesForSplits_ChartEx;
                        // the header counts are not used for them.
                        this.AddSeriesForSplits_ChartEx(this, sheet, splits, chartType);
                    }
                    else
                    {
                        // Every series starts with the chart's own type; combo charts overwrite it
                        // per series below.
                        SeriesType seriesType = Utilities.ToSeriesType(chartType);
                        this.AddSeriesForSplits(plotByRows, sheet, isBubble, isScatter, splits, categoryLineCount, seriesHeaderLineCount, chartType, seriesType);

                        //now, finally, finish initializing combo charts (if there was a seriesChartTypes array)
                        if (seriesChartTypes != null && seriesChartTypes.Length > 0)
                        {
                            // A combo needs at least two series, and this is checked only after
                            // they have been built.
                            if (this.SeriesCollection.Count < 2)
                                throw new Exception(Utilities.GetString("LE_WorksheetChart_SetSourceData_NotEnoughSeries"));

                            // assert(validationResult != null)
                            AxisGroup[] axes = validationResult.GetAxisGroups(seriesChartTypes);

                            // but correct the arrays if we cannot implement combo chart behavior
                            // in places where we had to shift to cylindrical or some other bar shape
                            // as mentioned in the documentation
                            ComboChartGroupValidator.CorrectArrays(this.SeriesCollection, ref seriesChartTypes, ref axes);

                            // Types and axis groups are applied by index after CorrectArrays, so
                            // series i takes seriesChartTypes[i] and axes[i].
                            for (int i = 0; i < this.SeriesCollection.Count; i++)
                            {
                                Series series = this.SeriesCollection[i];
                                ChartType subChartType = seriesChartTypes[i];
                                seriesType = Utilities.ToSeriesType(subChartType);
                                AxisGroup axisGroup = axes[i];

                                // If the Chart type and Series Type don't match what we've got the chart won't be rendered correctly.
                                series.ChartType = subChartType;
                                series.Type = seriesType;
                                series.AxisGroup = axisGroup;
                            }
                        }
                    }
                }
                finally
                {
                    this.EndInitialize();
                }
            }

            // Runs whether or not any series were added, and applies per-type defaults in its own
            // initialization scope.
            this.OnAfterSetSourceData(chartType);
        }
        #endregion //SetSourceDataHelper

        /// <summary>
        /// Adds the secondary category and value axes only where missing, so a second call adds
        /// nothing new.
        /// </summary>
        internal void EnsureSecondaryAxes()
        {
            AxisCollection axisCollection = this.AxisCollection;

            if (axisCollection[AxisType.Category, AxisGroup.Secondary] == null)
                axisCollection.Add(AxisType.Category, AxisGroup.Secondary);

            if (axisCollection[AxisType.Value, AxisGroup.Secondary] == null)
                axisCollection.Add(AxisType.Value, AxisGroup.Secondary);
        }

        /// <summary>
        /// Returns a new list: the legend's own entries first, then one entry per trendline across
        /// all series. Reading SeriesCollection here creates the collection if it does not exist
        /// yet.
        /// </summary>
        internal List<LegendEntry> GetLegendEntries()
        {
            List<LegendEntry> entries = new List<LegendEntry>();
            if (this.Legend != null)
                foreach (LegendEntry item in this.Legend.LegendEntries)
                    entries.Add(item);

            foreach (Series series in this.SeriesCollection)
            {
                foreach (Trendline trendline in series.TrendlineCollection)
                    entries.Add(trendline.LegendEntry);
            }

            return entries;
        }

        /// <summary>
        /// Returns the required number of series for a given chart, or null if there is no specific required minimum
        /// </summary>
        internal static int? GetMinRequiredSeriesCount(ChartType chartType)
        {
            // Null means no minimum; VerifySeries compares the series count with the number
            // returned here.
            switch (chartType)
            {
                case ChartType.StockHLC:
                    return 3;
                case ChartType.StockOHLC:
                case ChartType.StockVHLC:
                    return 4;
                case ChartType.StockVOHLC:
                    return 5;
                default:
                    return null;
            }
        }

        /// <summary>
        /// True unless a chart is present and is a pivot chart; a missing owner or chart counts as
        /// an ordinary chart.
        /// </summary>
        internal static bool GetShouldSkipHiddenCells(ChartObject owner)
        {
            return owner == null || owner.Chart == null || owner.Chart.ShouldSkipHiddenCells;
        }


        /// <summary>
        /// A null series type returns every combo-capable chart type, and a type that fails
        /// IsSeriesTypeValidForComboChart returns an empty set. Otherwise only that family's types
        /// are returned, e.g. Radar, RadarFilled and RadarMarkers for SeriesType.Radar.
        /// </summary>
        internal static HashSet<ChartType> GetValidComboChartTypes(SeriesType? seriesType)
        {
            var validSet = new HashSet<ChartType>();
            if (seriesType != null)
            {
                if (!Series.IsSeriesTypeValidForComboChart(seriesType.Value))
                    return validSet;
            }

            if (seriesType == null || SeriesType.Area == seriesType)
            {
                validSet.Add(ChartType.Area);
                validSet.Add(ChartType.AreaStacked);
                validSet.Add(ChartType.AreaStacked100);
            }

            if (seriesType == null || SeriesType.Bar == seriesType)
            {
                validSet.Add(ChartType.ColumnClustered);
                validSet.Add(ChartType.ColumnStacked);
                validSet.Add(ChartType.ColumnStacked100);
                validSet.Add(ChartType.BarClustered);
                validSet.Add(ChartType.BarStacked);
                validSet.Add(ChartType.BarStacked100);
            }

            if (seriesType == null || SeriesType.Line == seriesType)
            {
                validSet.Add(ChartType.Line);
                validSet.Add(ChartType.LineStacked);
                validSet.Add(ChartType.LineStacked100);
                validSet.Add(ChartType.LineMarkers);
                validSet.Add(ChartType.LineMarkersStacked);
                validSet.Add(ChartType.LineMarkersStacked100);
            }

            if (seriesType == null || SeriesType.Pie == seriesType)
            {
                // (ChartType_Pie3D is invalid for combo charts)
                validSet.Add(ChartType.Pie);
                validSet.Add(ChartType.PieExploded);
                validSet.Add(ChartType.BarOfPie);
                validSet.Add(ChartType.PieOfPie);
                validSet.Add(ChartType.Doughnut);
                validSet.Add(ChartType.DoughnutExploded);
            }

            if (seriesType == null || SeriesType.Scatter == seriesType)
            {
                validSet.Add(ChartType.XYScatter);
                validSet.Add(ChartType.XYScatterLines);
                validSet.Add(ChartType.XYScatterLinesNoMarkers);
                validSet.Add(ChartType.XYScatterSmooth);
                validSet.Add(ChartType.XYScatterSmoothNoMarkers);
            }

            if (seriesType == null || SeriesType.Radar == seriesType)
            {
                validSet.Add(ChartType.Radar);
                validSet.Add(ChartType.RadarFilled);
                validSet.Add(ChartType.RadarMarkers);
            }

            return validSet;
        }

        internal static bool IsValidForComboChart(ChartType[] chartTypes)
        {
            ChartType[] notUsed;
            return IsValidForComboChart(chartTypes, out notUsed);
        }

        /// <summary>
        /// Collects each distinct rejected type. The out array is never null and is empty on
        /// success. Example: { Line, Pie3D, Pie3D } returns false with invalidChartTypes = { Pie3D
        /// }.
        /// </summary>
        internal static bool IsValidForComboChart(ChartType[] chartTypes, out ChartType[] invalidChartTypes)
        {
            invalidChartTypes = null;
            var invalidList = new HashSet<ChartType>();
            foreach (ChartType ct in chartTypes)
            {
                if (!IsValidForComboChart(ct))
                    invalidList.Add(ct);
            }

            invalidChartTypes = new ChartType[invalidList.Count];
            if (invalidList.Count > 0)
            {
                var asArray = invalidList.ToArray();
                for (int i = 0; i < asArray.Length; i++)
                    invalidChartTypes[i] = asArray[i];
            }

            return invalidChartTypes.Length == 0;
        }

        /// <summary>
        /// Accepts the 2D area, column/bar, line, pie/doughnut, scatter and radar types. 3D, stock,
        /// bubble, surface, ChartEx and Combo itself fall to the default and return false.
        /// </summary>
        internal static bool IsValidForComboChart(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Area:
                case ChartType.AreaStacked:
                case ChartType.AreaStacked100:

                case ChartType.ColumnClustered:
                case ChartType.ColumnStacked:
                case ChartType.ColumnStacked100:
                case ChartType.BarClustered:
                case ChartType.BarStacked:
                case ChartType.BarStacked100:

                case ChartType.Line:
                case ChartType.LineStacked:
                case ChartType.LineStacked100:
                case ChartType.LineMarkers:
                case ChartType.LineMarkersStacked:
                case ChartType.LineMarkersStacked100:

                // (ChartType_Pie3D is invalid for combo charts)
                case ChartType.Pie:
                case ChartType.PieExploded:
                case ChartType.PieOfPie:
                case ChartType.BarOfPie:
                case ChartType.Doughnut:
                case ChartType.DoughnutExploded:

                case ChartType.XYScatter:
                case ChartType.XYScatterLines:
                case ChartType.XYScatterLinesNoMarkers:
                case ChartType.XYScatterSmooth:
                case ChartType.XYScatterSmoothNoMarkers:

                case ChartType.Radar:
                case ChartType.RadarFilled:
                case ChartType.RadarMarkers:

                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Non-bar types return false with both outs false. Example: PyramidBarClustered returns
        /// true with isColumn false and isClustered true; Column3D returns true with isColumn true
        /// and isClustered false.
        /// </summary>
        internal static bool IsBarChart(ChartType chartType, out bool isColumn, out bool isClustered)
        {
            isColumn = false;
            isClustered = false;

            switch (chartType)
            {
                case ChartType.ColumnClustered:
                case ChartType.Column3DClustered:
                case ChartType.CylinderColClustered:
                case ChartType.ConeColClustered:
                case ChartType.PyramidColClustered:
                    isColumn = true;
                    isClustered = true;
                    break;

                case ChartType.ColumnStacked:
                case ChartType.ColumnStacked100:
                case ChartType.Column3DStacked:
                case ChartType.Column3DStacked100:
                case ChartType.CylinderColStacked:
                case ChartType.CylinderColStacked100:
                case ChartType.ConeColStacked:
                case ChartType.ConeColStacked100:
                case ChartType.PyramidColStacked:
                case ChartType.PyramidColStacked100:
                    isColumn = true;
                    isClustered = false;
                    break;

                case ChartType.ConeCol:
                case ChartType.Column3D:
                    isColumn = true;
                    isClustered = false;
                    break;

                case ChartType.BarClustered:
                case ChartType.Bar3DClustered:
                case ChartType.CylinderBarClustered:
                case ChartType.ConeBarClustered:
                case ChartType.PyramidBarClustered:
                    isColumn = false;
                    isClustered = true;
                    break;

                case ChartType.BarStacked:
                case ChartType.BarStacked100:
                case ChartType.Bar3DStacked:
                case ChartType.Bar3DStacked100:
                case ChartType.CylinderBarStacked:
                case ChartType.CylinderBarStacked100:
                case ChartType.ConeBarStacked:
                case ChartType.ConeBarStacked100:
                case ChartType.PyramidBarStacked:
                case ChartType.PyramidBarStacked100:
                    isColumn = false;
                    isClustered = false;
                    break;

                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Scatter types count as line charts in every context, and stock types only in the Series
        /// context. RadarFilled and the area types are not line charts here.
        /// </summary>
        internal static bool IsLineChart(ChartType chartType, ChartTypeContext context = ChartTypeContext.Default)
        {
            //similarly, scatter charts are also "line" charts (in terms of their series)
            if (IsScatterChart(chartType))
                return true;

            if (context == ChartTypeContext.Series)
            {
                //and stock charts are also "line" charts in terms of their series
                if (IsStockChart(chartType))
                    return true;
            }

            switch (chartType)
            {
                case ChartType.Line:
                case ChartType.LineStacked:
                case ChartType.LineStacked100:
                case ChartType.LineMarkers:
                case ChartType.LineMarkersStacked:
                case ChartType.LineMarkersStacked100:
                case ChartType.Radar:
                case ChartType.RadarMarkers:
                case ChartType.Line3D:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Includes bar-of-pie, pie-of-pie and both doughnut types along with the 2D and 3D pies.
        /// </summary>
        internal static bool IsPieOrDoughnutChart(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Pie:
                case ChartType.Pie3D:
                case ChartType.Pie3DExploded:
                case ChartType.PieExploded:
                case ChartType.PieOfPie:
                case ChartType.BarOfPie:
                case ChartType.Doughnut:
                case ChartType.DoughnutExploded:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The four stock variants; GetMinRequiredSeriesCount gives each one a minimum series
        /// count.
        /// </summary>
        internal static bool IsStockChart(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.StockHLC:
                case ChartType.StockOHLC:
                case ChartType.StockVHLC:
                case ChartType.StockVOHLC:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Both 2D and 3D area types, stacked or not.
        /// </summary>
        internal static bool IsAreaChart(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.AreaStacked:
                case ChartType.AreaStacked100:
                case ChartType.Area3DStacked:
                case ChartType.Area3DStacked100:
                case ChartType.Area:
                case ChartType.Area3D:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The four surface variants, wireframe and top view included.
        /// </summary>
        internal static bool IsSurfaceChart(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Surface:
                case ChartType.SurfaceWireframe:
                case ChartType.SurfaceTopView:
                case ChartType.SurfaceTopViewWireframe:
                    return true;

                default:
                    return false;
            }
        }
        /// <summary>
        /// All three radar variants, including RadarFilled.
        /// </summary>
        internal static bool IsRadarChart(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Radar:
                case ChartType.RadarFilled:
                case ChartType.RadarMarkers:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The five XY scatter variants; bubble types are added by IsScatterOrBubbleChart.
        /// </summary>
        internal static bool IsScatterChart(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.XYScatter:
                case ChartType.XYScatterLines:
                case ChartType.XYScatterSmooth:
                case ChartType.XYScatterLinesNoMarkers:
                case ChartType.XYScatterSmoothNoMarkers:
                    return true;

                default:
                    return false;
            }
        }

        internal static bool IsScatterOrBubbleChart(ChartType chartType)
        {
            if (IsScatterChart(chartType))
                return true;

            switch (chartType)
            {
                case ChartType.Bubble:
                case ChartType.Bubble3DEffect:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The eight types handled by the _ChartEx methods. Outside initialization, ChartType
        /// cannot move between these and the others.
        /// </summary>
        internal static bool IsChartEx(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.BoxAndWhisker:
                case ChartType.Funnel:
                case ChartType.Histogram:
                case ChartType.Pareto:
                case ChartType.RegionMap:
                case ChartType.Sunburst:
                case ChartType.Treemap:
                case ChartType.Waterfall:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Pies, doughnuts, Funnel and RegionMap have no axes; every other type, stock and Combo
        /// included, does.
        /// </summary>
        internal static bool HasAxes(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Pie:
                case ChartType.Pie3D:
                case ChartType.Pie3DExploded:
                case ChartType.PieExploded:
                case ChartType.PieOfPie:
                case ChartType.BarOfPie:
                case ChartType.Doughnut:
                case ChartType.DoughnutExploded:
                case ChartType.Funnel:
                case ChartType.RegionMap:
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Scatter and bubble charts return false, so VerifyAxes gives them a secondary value axis
        /// instead of a category axis.
        /// </summary>
        internal static bool RequiresCategoryAxis(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.XYScatter:
                case ChartType.XYScatterLines:
                case ChartType.XYScatterLinesNoMarkers:
                case ChartType.XYScatterSmooth:
                case ChartType.XYScatterSmoothNoMarkers:
                case ChartType.Bubble:
                case ChartType.Bubble3DEffect:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Types drawn with markers by default. The NoMarkers scatter types, plain
        /// XYScatterSmoothNoMarkers and plain Line return false.
        /// </summary>
        internal static bool HasMarkers(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.XYScatter:
                case ChartType.LineMarkers:
                case ChartType.LineMarkersStacked:
                case ChartType.LineMarkersStacked100:
                case ChartType.XYScatterSmooth:
                case ChartType.XYScatterLines:
                case ChartType.RadarMarkers:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Both outs start null. Only plain and smooth scatter get an empty line fill together with
        /// automatic markers; types needing nothing leave both null, so OnAfterSetSourceData leaves
        /// such series untouched.
        /// </summary>
        internal static void GetSeriesDefaultAppearance(ChartType chartType, out ChartFillBase lineFill, out MarkerStyle? markerStyle)
        {
            lineFill = null;
            markerStyle = null;

            switch (chartType)
            {
                case ChartType.XYScatter:
                case ChartType.XYScatterSmooth:
                    lineFill = new ChartEmptyFill();
                    markerStyle = MarkerStyle.Automatic;
                    break;

                case ChartType.XYScatterSmoothNoMarkers:
                case ChartType.XYScatterLinesNoMarkers:
                    markerStyle = MarkerStyle.None;
                    break;

                case ChartType.LineMarkers:
                case ChartType.LineMarkersStacked:
                case ChartType.LineMarkersStacked100:
                case ChartType.RadarMarkers:
                    markerStyle = MarkerStyle.Automatic;
                    break;

                case ChartType.Radar:
                    markerStyle = MarkerStyle.None;
                    break;

                case ChartType.PieOfPie:
                case ChartType.PieExploded:
                case ChartType.Pie3DExploded:
                case ChartType.BarOfPie:
                case ChartType.XYScatterLines:
                    break;
            }
        }

        /// <summary>
        /// Calls are not counted: EndInitialize clears the flag however many BeginInitialize calls
        /// came before, so the pairs in this class run one after another, never nested. The
        /// optional sheet becomes the Sheet override until EndInitialize.
        /// </summary>
        internal void BeginInitialize(Sheet sheet = null)
        {
            this._tempSheet = sheet;
            this.SetBit(BitValues.IsInitializing, true);
        }

        internal void EndInitialize()
        {
            this._tempSheet = null;
            this.SetBit(BitValues.IsInitializing, false);
        }

        /// <summary>
        /// Line, scatter and radar types (except RadarFilled) report no fill or border support;
        /// every other type, unknown ones included, reports true.
        /// </summary>
        internal static bool SupportsFillAndBorder(ChartType chartType)
        {
            bool chartSupportsFill = true;

            switch (chartType)
            {
                case ChartType.XYScatter:
                case ChartType.Radar:
                case ChartType.XYScatterLines:
                case ChartType.XYScatterSmooth:
                case ChartType.XYScatterLinesNoMarkers:
                case ChartType.XYScatterSmoothNoMarkers:
                case ChartType.Line:
                case ChartType.LineStacked:
                case ChartType.LineStacked100:
                case ChartType.LineMarkers:
                case ChartType.LineMarkersStacked:
                case ChartType.LineMarkersStacked100:
                case ChartType.RadarMarkers:

                    chartSupportsFill = false;
                    break;
            }

            return chartSupportsFill;
        }

        /// <summary>
        /// Applies defaults for the current chart type. Most values are written straight to fields,
        /// bypassing SetProperty's mutability check and change notification; only the chart area
        /// fill and SeriesLines go through property setters.
        /// </summary>
        internal void InitializeDefaultValues()
        {
            WorkbookColorInfo colorInfo = null;

            // Only a chart area that has no fill yet gets the Light1 theme fill.
            if (this.ChartArea.Fill == null)
            {
                colorInfo = new WorkbookColorInfo(WorkbookThemeColorType.Light1);
                this.ChartArea.Fill = new ChartSolidFill(colorInfo);
            }

            // varyColors - Path Exists and Hexadecimal Value is "1" [Non-line chart types]
            this.SetBit(BitValues.VaryColors, true);

            ChartType chartType = this.ChartType;

            // gapDepth
            switch (chartType)
            {
                case ChartType.Area3D:
                case ChartType.Area3DStacked:
                case ChartType.Area3DStacked100:
                case ChartType.Line3D:
                    // 3D area and 3D line charts get an explicit gap depth of 150.
                    this._gapDepth = DefaultGapDepth;
                    break;
            }

            // seriesOverlap
            switch (chartType)
            {
                case ChartType.ColumnStacked:
                case ChartType.ColumnStacked100:
                case ChartType.BarStacked:
                case ChartType.BarStacked100:
                    // Stacked 2D columns and bars start fully overlapped at 100.
                    this._seriesOverlap = DefaultSeriesOverlap;
                    break;
            }

            switch (chartType)
            {
                // Set a default rotation for surface charts
                case ChartType.SurfaceTopView:
                case ChartType.SurfaceTopViewWireframe:
                    // Top-view surfaces are viewed from directly above: 90° around X and 0° around
                    // Y.
                    this._rotationX = 90;
                    this._rotationY = 0;
                    break;

                case ChartType.PieOfPie:
                case ChartType.BarOfPie:

                    // Series lines are created only when none exist, filled with the Dark1 theme
                    // colour, and assigned through the setter so they are bound to this chart.
                    if (this.SeriesLines == null)
                    {
                        colorInfo = new WorkbookColorInfo(WorkbookThemeColorType.Dark1);
                        this.SeriesLines = new ChartSeriesLines
                        {
                            Fill = new ChartSolidFill(colorInfo)
                        };
                    }

                    break;

                case ChartType.StockHLC:
                case ChartType.StockOHLC:
                case ChartType.StockVHLC:
                case ChartType.StockVOHLC:

                    // Stock types always get new high-low lines, replacing any present, and the
                    // two OHLC variants also get up-down bars. These are written to the fields
                    // directly rather than through the setters.
                    this._highLowLines = new ChartHighLowLines();

                    if (this.ChartType == ChartType.StockOHLC || this.ChartType == ChartType.StockVOHLC)
                        this._upDownBars = new UpDownBars();

                    break;
            }

            // gap
            if (Is3D(chartType))
            {
                // The default gap value only applies to bar and column charts.
                bool[] columnAndClusteredResults = new bool[2];
                // The bool array only receives IsBarChart's outputs; the return value decides.
                // Example: Bar3DStacked gets gap width and depth 150, while Pie3D is 3D but not a
                // bar, so its gaps stay as they were.
                if (IsBarChart(chartType, out columnAndClusteredResults[0], out columnAndClusteredResults[1]))
                {
                    this._gapWidth = DefaultGapWidth;
                    this._gapDepth = DefaultGapDepth;
                }
            }
        }
        #endregion //Public

        #region Internal

        /// <summary>
        /// Unknown is accepted only without a sheet or workbook, or while the workbook is loading.
        /// </summary>
        internal static void VerifyChartType(Sheet sheet, ChartType chartType)
        {
            Utilities.VerifyEnumValue(chartType);

            Workbook workbook = null;
            if (sheet != null)
                workbook = sheet.Workbook;

            if (chartType == Charts.ChartType.Unknown && workbook != null && workbook.IsLoading == false)
                throw new NotSupportedException(Utilities.GetString("LE_WorksheetChart_UnknownChartNotSupported"));
        }

        /// <summary>
        /// Forwards the load-complete notice to each series; reading SeriesCollection creates an
        /// empty collection if needed.
        /// </summary>
        internal void OnWorkbookLoaded()
        {
            foreach (Series s in this.SeriesCollection)
                s.OnWorkbookLoaded();
        }
        #endregion //Internal

        #region Private

        /// <summary>
        /// Runs in its own initialization scope; the ChartEx branch returns early, but
        /// EndInitialize still runs from finally.
        /// </summary>
        private void OnAfterSetSourceData(ChartType chartType)
        {
            this.BeginInitialize();
            try
            {
                if (IsChartEx(this.ChartType))
                {
                    this.OnAfterSetSourceData_ChartEx(chartType);
                    return;
                }

                AxisCollection axes = this.AxisCollection;

                // now normalize any difference series
                if (chartType == ChartType.StockVHLC || chartType == ChartType.StockVOHLC)
                {
                    // NOTE - I have to set the value of the series ChartType and Type separately 
                    // because the Type setter affects the ChartType.
                    for (int i = 0; i < this.SeriesCollection.Count; i++)
                    {
                        // Example: with four series on StockVHLC, series 0 becomes a
                        // clustered-column bar series and series 1–3 keep the stock type as line
                        // series.
                        Series series = this.SeriesCollection[i];
                        series.ChartType = i == 0 ? ChartType.ColumnClustered : chartType;
                        series.Type = i == 0 ? SeriesType.Bar : SeriesType.Line;
                    }
                }

                if (IsStockChart(chartType))
                {
                    SeriesCollection allSeries = this.SeriesCollection;
                    // Stock series get an empty line fill, so their points are not joined by drawn
                    // lines.
                    allSeries.SetLineFill(new ChartEmptyFill());
                }

                if (chartType == ChartType.Combo)
                {
                    // A secondary axis pair is added below only if some series uses
                    // AxisGroup.Secondary.
                    bool hasSecondarySeries = false;
                    foreach (Series series in this.SeriesCollection)
                    {
                        if (series.AxisGroup == AxisGroup.Secondary)
                        {
                            hasSecondarySeries = true;
                        }
                    }

                    foreach (Series series in this.SeriesCollection)
                    {
                        // Assign line fill and marker style according to the series chart type.
                        ChartFillBase fill = null;
                        MarkerStyle? markerStyle = null;
                        // Each series gets the default line fill and marker style of its own type;
                        // a null result leaves that setting as it was.
                        WorksheetChart.GetSeriesDefaultAppearance(series.ChartType, out fill, out markerStyle);
                        if (fill != null)
                            series.Line = new ChartLine { Fill = fill };

                        if (markerStyle != null)
                            series.MarkerStyle = markerStyle.Value;
                    }

                    if (hasSecondarySeries)
                    {
                        // If there is a secondary axis then we need to make sure it exists. 
                        // Once it does exist just let it autoscale.
                        if (axes[AxisType.Value, AxisGroup.Secondary] == null)
                            axes.Add(AxisType.Value, AxisGroup.Secondary);

                        if (axes[AxisType.Category, AxisGroup.Secondary] == null)
                        {
                            // A missing secondary category axis is added hidden, with Crosses set
                            // to Maximum.
                            Axis catSecond = axes.Add(AxisType.Category, AxisGroup.Secondary);
                            catSecond.Visible = false;
                            catSecond.Crosses = AxisCrosses.Maximum;
                        }

                    }
                }
            }
            finally
            {
                this.EndInitialize();
            }
        }

        private void OnAfterSetSourceData_ChartEx(ChartType chartType)
        {
            // ChartEx charts get primary axes with no tick marks, then keep at most one series, or
            // two for Pareto.
            AxisCollection axes = this.AxisCollection;

            axes.EnsurePrimaryAxes();
            axes.SetTickmarks(TickMark.None, TickMark.None);

            bool isPareto = chartType == ChartType.Pareto;
            bool isMap = chartType == ChartType.RegionMap;

            int seriesCountMax = isPareto ? 2 : 1;
            // Trim keeps the first seriesCountMax series.
            this.SeriesCollection.Trim(seriesCountMax);

            Series series1 = this.SeriesCollection.Count > 0 ? this.SeriesCollection[0] : null;
            Series series2 = this.SeriesCollection.Count > 1 ? this.SeriesCollection[1] : null;

            if (series1 != null)
            {
                if (isPareto)
                {
                    // Pareto pairs a clustered-column series with a Pareto series on the secondary
                    // axis that is owned by the first one; a missing second series is added.
                    if (series2 == null)
                        series2 = this.SeriesCollection.Add();

                    series1.SetChartType(ChartType.ColumnClustered, false);
                    series2.SetChartType(ChartType.Pareto, false);

                    series2.OwningSeries = series1;
                    series2.AxisGroup = AxisGroup.Secondary;

                    // A column series without X values gets category binning.
                    if (series1.XValues == null)
                    {
                        series1.AxisBinning = new CategoryAxisBinning();
                    }
                }
                else if (isMap)
                {
                    series1.GeographicMapSettings = GeographicMapSettings.CreateDefault();
                }
            }

            if (isPareto)
            {
                // The secondary value axis is fixed to 0–1 and shown as percentages, with auto
                // scaling turned off at both ends.
                axes.EnsureSecondaryValueAxis();

                Axis valueAxis2 = axes[AxisType.Value, AxisGroup.Secondary];
                valueAxis2.DisplayUnit = DisplayUnit.Percentage;
                valueAxis2.MinimumScale = 0.0;
                valueAxis2.MaximumScale = 1.0;
                valueAxis2.MinimumScaleIsAuto = false;
                valueAxis2.MaximumScaleIsAuto = false;
            }

            if (series1 != null)
            {
                // Data label defaults per type: hidden for box-and-whisker, Pareto, histogram and
                // region map; category name at the inside base for sunburst and treemap; value
                // above for waterfall and centred for funnel. InitializeAllShowProperties(False)
                // first switches every label part off.
                switch (chartType)
                {
                    case ChartType.BoxAndWhisker:
                    case ChartType.Pareto:
                    case ChartType.Histogram:
                    case ChartType.RegionMap:
                        series1.ShowDataLabels = false;
                        break;

                    case ChartType.Sunburst:
                    case ChartType.Treemap:
                        series1.ShowDataLabels = true;
                        series1.DataLabels.InitializeAllShowProperties(ExcelDefaultableBoolean.False);
                        series1.DataLabels.ShowCategoryName = ExcelDefaultableBoolean.True;
                        series1.DataLabels.LabelPosition = DataLabelPosition.InsideBase;
                        break;

                    case ChartType.Waterfall:
                        series1.ShowDataLabels = true;
                        series1.DataLabels.InitializeAllShowProperties(ExcelDefaultableBoolean.False);
                        series1.DataLabels.ShowValue = ExcelDefaultableBoolean.True;
                        series1.DataLabels.LabelPosition = DataLabelPosition.Above;
                        break;

                    case ChartType.Funnel:
                        series1.ShowDataLabels = true;
                        series1.DataLabels.InitializeAllShowProperties(ExcelDefaultableBoolean.False);
                        series1.DataLabels.ShowValue = ExcelDefaultableBoolean.True;
                        series1.DataLabels.LabelPosition = DataLabelPosition.Center;
                        break;
                }
            }
        }

        internal ComboChartGroup AddComboChartGroup(Charts.ChartType chartType, AxisGroup axisGroup)
        {
            return this.ComboChartGroups.Add(chartType, axisGroup);
        }

        internal ComboChartGroup GetComboChartGroup(ChartType chartType, AxisGroup axisGroup)
        {
            // The chart type is reduced to its group before lookup, so any type of one group on
            // the same axis group finds the same entry.
            SeriesChartTypeGroup chartTypeGroup = ComboChartGroup.ToSeriesChartTypeGroup(chartType);
            return this.GetComboChartGroup(chartTypeGroup, axisGroup);
        }

        internal ComboChartGroup GetComboChartGroup(SeriesChartTypeGroup chartTypeGroup, AxisGroup axisGroup)
        {
            // Returns null without creating the collection when it was never used.
            if (_comboChartGroups == null)
                return null;

            string key = ComboChartGroup.BuildKey(chartTypeGroup, axisGroup);
            return this.ComboChartGroups[key];
        }

        internal bool RemoveComboChartGroup(ChartType chartType, AxisGroup axisGroup)
        {
            // Returns false without creating the collection when it was never used.
            if (_comboChartGroups == null)
                return false;

            return _comboChartGroups.Remove(chartType, axisGroup);
        }

        /// <summary>
        /// Resolves which edge an axis sits on. Series (depth) axes are always Automatic, and with
        /// usePropertySetting an explicit Position wins. Otherwise a default comes from the chart
        /// type and is flipped when the crossing axis crosses at its maximum.
        /// </summary>
        internal AxisPosition GetResolvedAxisPosition(Axis axis, bool usePropertySetting = false)
        {
            if (axis.Type == AxisType.SeriesAxis)
                return AxisPosition.Automatic;

            if (usePropertySetting && axis.Position != Charts.AxisPosition.Automatic)
                return axis.Position;

            ChartType chartType = this.ChartType;
            bool isComboChart = IsComboChart(chartType);
            bool isPrimaryGroup = axis.AxisGroup == Charts.AxisGroup.Primary;
            bool isSecondaryGroup = !isPrimaryGroup;
            bool isValueAxis = axis.Type == Charts.AxisType.Value;
            bool isCategoryAxis = !isValueAxis;

            AxisPosition defaultPos;

            if (!isComboChart)
            {
                bool isColumn, isClustered;
                bool isBarChart = IsBarChart(chartType, out isColumn, out isClustered);

                // Example: BarClustered puts its value axis at the bottom and its category axis at
                // the left, the reverse of ColumnClustered.
                if (isBarChart && !isColumn)
                {
                    // "Bar" axes are basically inverted.
                    defaultPos = isValueAxis ? AxisPosition.Bottom : AxisPosition.Left;
                }
                else
                {
                    bool isBubbleOrScatterChart = IsScatterOrBubbleChart(chartType);
                    // Scatter and bubble axes are placed by group rather than by kind: primary at
                    // the bottom, secondary at the left.
                    if (isBubbleOrScatterChart)
                    {
                        // scatter and bubbles are positioned by axis group
                        defaultPos = isPrimaryGroup ? AxisPosition.Bottom : AxisPosition.Left;
                    }
                    else
                    {
                        // all other charts are like line charts
                        defaultPos = isCategoryAxis ? AxisPosition.Bottom : AxisPosition.Left;
                    }
                }
            }
            else
            {
                // Combo charts, volume stock types included, look for a horizontal bar series
                // among the series reached through the value axis: the axis itself when it is a
                // value axis, else its CrossAxis.
                bool hasAtLeastOneBarAxisGroup = false;
                Axis categoryAxis = axis.Type == AxisType.Value ? axis : axis.CrossAxis;
                if (categoryAxis != null)
                {
                    var series = categoryAxis.GetSeries();
                    foreach (var s in series)
                    {
                        bool isColumn, isClustered;
                        bool isBarChart = IsBarChart(s.ChartType, out isColumn, out isClustered);

                        if (isBarChart && !isColumn)
                        {
                            hasAtLeastOneBarAxisGroup = true;
                            break;
                        }
                    }
                }

                if (hasAtLeastOneBarAxisGroup)
                {
                    // Secondary category axes should not use the left or right, because those are the primary bar axes in these cases.
                    if (isValueAxis)
                        defaultPos = isPrimaryGroup ? AxisPosition.Left : AxisPosition.Right;
                    else
                        defaultPos = isPrimaryGroup ? AxisPosition.Bottom : AxisPosition.Top;
                }
                else
                {
                    // Without horizontal bars: primary value Left, secondary value Top; primary
                    // category Bottom, secondary category Right.
                    if (isValueAxis)
                        defaultPos = isPrimaryGroup ? AxisPosition.Left : AxisPosition.Top;
                    else
                        defaultPos = isPrimaryGroup ? AxisPosition.Bottom : AxisPosition.Right;
                }
            }

            // If the opposite axis claims to cross this one at the max category/value, then flip the default position.
            Axis crossAxis = axis.CrossAxisResolved;
            // Example: a column chart's category axis defaults to Bottom, and if its resolved
            // cross axis has Crosses == Maximum it moves to Right. Top and Right defaults are
            // never flipped.
            AxisPosition newPos;

            if (crossAxis == null)
            {
                newPos = defaultPos;
            }
            else if (crossAxis.Crosses == AxisCrosses.Maximum)
            {
                // take the left edge to the top edge and the bottom edge to the right edge.
                int enumValue;
                switch (defaultPos)
                {
                    case AxisPosition.Left: enumValue = (int)AxisPosition.Top; break;
                    case AxisPosition.Bottom: enumValue = (int)AxisPosition.Right; break;

                    default: enumValue = (int)defaultPos; break;
                }
                newPos = (AxisPosition)enumValue;
            }
            else
            {
                newPos = defaultPos;
            }

            return newPos;
        }

        /// <summary>
        /// Turns the splits into ordinary series. The leading seriesNameCount splits are labels and
        /// supply X values, and the first headerLineCount lines of each split supply series names.
        /// The rest of each remaining split becomes values, grouped by separation for bubble
        /// charts.
        /// </summary>
        private void AddSeriesForSplits(bool plotByRows, Sheet sheet, bool isBubble,
                bool isScatter, List<Tuple<Worksheet, WorksheetRegionAddress, string>> splits, int headerLineCount,
                int seriesNameCount, ChartType? chartType = null, SeriesType? seriesType = null)
        {
            WorksheetRegionAddress? categoryNamesRegion = null;
            WorksheetRegionAddress? seriesNamesRegion = null;

            int pos = 0;
            // count is the number of value splits; if every split is a label split, nothing is
            // added.
            int count = splits.Count - seriesNameCount;
            if (count == 0)
                return;

            Tuple<Worksheet, WorksheetRegionAddress, string> valuesArray = null;
            Tuple<Worksheet, WorksheetRegionAddress, string> xValuesArray = null;
            Tuple<Worksheet, WorksheetRegionAddress, string> bubbleSizesArray = null;

            int start = 0;

            int onXArray = -1;
            int onBubbleArray = -1;
            int onArray = 0;
            int separation = 1;

            // When set, the first value split is taken as X values shared by every series that
            // follows.
            bool isXYScatter = false;

            // For bubble charts the value splits are consumed in groups of `separation`. Within a
            // group, slot `start` becomes the values, `onXArray` the x values and `onBubbleArray`
            // the bubble sizes. Example: with 3 splits and no name splits, split 0 is x, split 1
            // is values, split 2 is sizes, and together they form one series.
            if (isBubble)
            {
                // Feed in the arrays.
                switch (count)
                {
                    case 1:
                        // Only on value array. Leave it there.
                        break;
                    // Two value splits: values, then bubble sizes, forming one series.
                    case 2:
                        // Bump the bubble array forward.
                        onBubbleArray = 1;
                        separation = 2;
                        break;
                    case 3:
                        // Either the first values is the xValue
                        if (seriesNameCount == 0)
                        {
                            onXArray = 0;
                            start = 1;
                            onBubbleArray = 2;
                            separation = 3;
                        }
                        else
                        {
                            // With a label split present, only values and sizes are paired.
                            onBubbleArray = 1;
                            separation = 2;
                        }
                        break;
                    default:
                        {
                            // Split the bubble and the non-bubble. We should probably throw, but seems needlessly punishing.
                            isXYScatter = ( count % 2 != 0 );
                            // Example: 5 value splits make isXYScatter true, so the first becomes
                            // shared X values and the other four pair into two series of values
                            // and sizes.
                            separation = 2;
                            onBubbleArray = 1;
                        }
                        break;
                }
            }
            else if (isScatter)
            {
                // Feed things in the right place. 
                if (count != 1)
                    isXYScatter = seriesNameCount == 0;
            }
            else
            {// Initialize cyclers.
                start = 0;
            }

            for (int i = 0, l = splits.Count; i < l; i++)
            {
                Tuple<Worksheet, WorksheetRegionAddress, string> split = splits[i];
                WorksheetRegionAddress address2 = split.Item2;
                // The header regions are computed once, from the first split's address.
                if (i == 0)
                {
                    // Special address loading.
                    if (headerLineCount > 0)
                    {
                        if (plotByRows)
                        {
                            // In row mode the name block spans the first headerLineCount columns
                            // of all split rows; in column mode, the first headerLineCount rows of
                            // all split columns. Example: columns A1:A4..C1:C4 with one header
                            // line give A1:C1.
                            WorksheetRegionAddress value = address2.WithLastRowIndex(address2.FirstRowIndex + splits.Count - 1);
                            categoryNamesRegion = value.WithLastColumnIndex((short)( address2.FirstColumnIndex + headerLineCount - 1 ));
                        }
                        else
                        {
                            WorksheetRegionAddress value = address2.WithLastRowIndex(address2.FirstRowIndex + headerLineCount - 1);
                            categoryNamesRegion = value.WithLastColumnIndex((short)( address2.FirstColumnIndex + splits.Count - 1 ));
                        }
                    }

                    if (seriesNameCount > 0)
                    {
                        if (plotByRows)
                        {
                            // The label block lies below the header lines in the first
                            // seriesNameCount columns in column mode, e.g. A2:A4 for the example
                            // above. In row mode it lies past the headers in the first
                            // seriesNameCount rows.
                            WorksheetRegionAddress value = address2.WithFirstColumnIndex((short)( address2.FirstColumnIndex + headerLineCount ));
                            seriesNamesRegion = value.WithLastRowIndex(address2.FirstRowIndex + seriesNameCount - 1);
                        }
                        else
                        {
                            WorksheetRegionAddress value = address2.WithFirstRowIndex(address2.FirstRowIndex + headerLineCount);
                            seriesNamesRegion = value.WithLastColumnIndex((short)( address2.FirstColumnIndex + seriesNameCount - 1 ));
                        }
                    }
                }

                // Skip header values.
                if (seriesNameCount > 0)
                {
                    if (i < seriesNameCount)
                        continue;
                }

                // Don't add series for the empty headers.
                if (split.Item1 == null)
                    continue;

                // In the shared-X case the first value split seen is kept as X values and does not
                // start a group.
                if (isXYScatter && xValuesArray == null)
                {
                    xValuesArray = split;
                }
                else
                {
                    if (onArray == start)
                        valuesArray = split;
                    else if (onArray == onXArray)
                        xValuesArray = split;
                    else if (onArray == onBubbleArray)
                        bubbleSizesArray = split;

                    // A series is emitted when the group is full or the last split is reached, so
                    // a short trailing group still becomes a series. Non-bubble charts have
                    // separation 1, so each value split gives one series.
                    if (i >= l - 1 || onArray >= separation - 1)
                    {
                        Series series = this.SeriesCollection.Add();
                        if (chartType != null)
                            series.ChartType = chartType.Value;

                        if (seriesType != null)
                            series.Type = seriesType.Value;
                        pos++;
                        // PlotOrder counts from 1 in the order the series are added.
                        series.PlotOrder = pos;
                        XValuesDataType dataType = XValuesDataType.String;
                        string referenceString = "";

                        // X values come from the label block when there is one; its type is
                        // StringArray when it spans more than one label line.
                        if (seriesNamesRegion != null)
                        {
                            // Load categoryAxis values.
                            if (plotByRows)
                            {
                                if (seriesNamesRegion.Value.Height > 1)
                                    dataType = XValuesDataType.StringArray;
                            }
                            else
                            {
                                if (seriesNamesRegion.Value.Width > 1)
                                    dataType = XValuesDataType.StringArray;
                            }

                            referenceString = Utilities.CreateReferenceString((string)null, split.Item1.Name);
                            series.SetXValues(new XValues(split.Item1, plotByRows, dataType, referenceString + seriesNamesRegion.Value.ToString(false, false, sheet.Workbook.CurrentFormat), CellReferenceMode.A1), true);
                        }
                        else if (xValuesArray != null)
                        {
                            // Otherwise the X values are typed Number only when none of the cells
                            // tested hold text.
                            var count2 = this.CountCellsWithStrings(xValuesArray.Item1, xValuesArray.Item2);
                            dataType = count2 == 0 ? XValuesDataType.Number : XValuesDataType.String;
                            
                            referenceString = Utilities.CreateReferenceString((string)null, xValuesArray.Item1.Name);
                            series.SetXValues(new XValues(xValuesArray.Item1, plotByRows, dataType, referenceString + xValuesArray.Item2.ToString(false, false, sheet.Workbook.CurrentFormat), CellReferenceMode.A1), true);
                        }

                        // address2 is trimmed past the header lines; it is used for bubble sizes
                        // and to pick this split's header cells.
                        if (headerLineCount > 0)
                        {
                            if (plotByRows)
                                address2 = address2.WithFirstColumnIndex((short)( address2.FirstColumnIndex + headerLineCount ));
                            else
                                address2 = address2.WithFirstRowIndex(address2.FirstRowIndex + headerLineCount);
                        }

                        if (valuesArray != null)
                        {
                            // The values address skips the header lines the same way, so names and
                            // values do not overlap.
                            WorksheetRegionAddress valuesAddress = valuesArray.Item2;
                            if (headerLineCount > 0)
                            {
                                if (plotByRows)
                                    valuesAddress = valuesAddress.WithFirstColumnIndex((short)( valuesAddress.FirstColumnIndex + headerLineCount ));
                                else
                                    valuesAddress = valuesAddress.WithFirstRowIndex(valuesAddress.FirstRowIndex + headerLineCount);
                            }
                            referenceString = Utilities.CreateReferenceString((string)null, valuesArray.Item1.Name);
                            series.Values = new SeriesValues(valuesArray.Item1, (referenceString + valuesAddress.ToString(false, false, sheet.Workbook.CurrentFormat)), CellReferenceMode.A1, Charts.SeriesValuesColorBy.NumericalValue);
                        }

                        if (bubbleSizesArray != null)
                        {
                            // Bubble sizes reference the trimmed address of the split that
                            // completed the group, which is the sizes split in every bubble layout
                            // above.
                            series.BubbleSizes = new SeriesValues(bubbleSizesArray.Item1, referenceString + address2.ToString(false, false, sheet.Workbook.CurrentFormat), CellReferenceMode.A1, Charts.SeriesValuesColorBy.NumericalValue);
                        }

                        if (headerLineCount > 0)
                        {
                            WorksheetRegionAddress hlAddress;
                            // The name cell is this split's slice of the header block: column mode
                            // keeps this split's columns, e.g. B1 for split B1:B4, and row mode
                            // keeps its rows.
                            if (!plotByRows)
                                hlAddress = categoryNamesRegion.Value.WithFirstColumnIndex(address2.FirstColumnIndex).WithLastColumnIndex(address2.LastColumnIndex);
                            else
                                hlAddress = categoryNamesRegion.Value.WithFirstRowIndex(address2.FirstRowIndex).WithLastRowIndex(address2.LastRowIndex);

                            if (string.IsNullOrEmpty(referenceString))
                                referenceString = Utilities.CreateReferenceString((string)null, split.Item1.Name);
                            series.Name = new SeriesName(split.Item1, referenceString + hlAddress.ToString(false, false, sheet.Workbook.CurrentFormat), CellReferenceMode.A1);
                        }
                        else
                        {
                            // Without header lines the name is the 1-based split index as text,
                            // e.g. "2" for the second split.
                            series.Name = new SeriesName((i + 1).ToString());
                        }

                        // Shared X values carry over only in the isXYScatter case; everything else
                        // resets for the next group.
                        if (isXYScatter == false)
                            xValuesArray = null;
                        valuesArray = null;
                        bubbleSizesArray = null;

                        onArray = 0;
                    }
                    else
                    {
                        onArray++;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the single series of a ChartEx chart from column splits. Leading text splits
        /// become categories, the first split ending in a number becomes values, and a text first
        /// cell there becomes the series name.
        /// </summary>
        private void AddSeriesForSplits_ChartEx(WorksheetChart chart, Sheet sheet, List<Tuple<Worksheet, WorksheetRegionAddress, string>> splits, ChartType chartType)
        {
            SeriesValuesType[] cellTypes = new SeriesValuesType[splits.Count];
            for (int i = 0; i < splits.Count; i++)
            {
                Tuple<Worksheet, WorksheetRegionAddress, string> split = splits[i];
                WorksheetRegionAddress regionAddress = split.Item2;
                Worksheet region = split.Item1;
                // Each split is typed by its last cell, so a header on top does not make a numeric
                // column look like text.
                cellTypes[i] = Excel.WorksheetChart.GetLastCellDataType(region, regionAddress);
            }

            // 1. find contiguous string columns
            int? dateAddress_first = null, dateAddress_last = null;
            for (int i = 0; i < cellTypes.Length; i++)
            {
                SeriesValuesType cellType = cellTypes[i];
                // A numeric first split means there are no category columns.
                if (i == 0 && cellType == SeriesValuesType.Numeric)
                    break;

                if (cellType != SeriesValuesType.String)
                    break;

                if (dateAddress_first == null)
                    dateAddress_first = i;

                dateAddress_last = i;
            }

            WorksheetRegionAddress? dateAddress = null;
            Worksheet dateRegionWorksheet = null;
            string dateAddress_ref = null;

            if (dateAddress_first != null)
            {
                WorksheetRegionAddress address_first = splits[dateAddress_first.Value].Item2;

                // One category split is used as it is. Several adjacent ones merge into one region
                // from the first split's top-left to the last split's bottom-right, e.g. A1:A9 and
                // B1:B9 become A1:B9.
                if (dateAddress_first.Value == dateAddress_last.Value)
                {
                    dateAddress = address_first;
                    dateRegionWorksheet = splits[dateAddress_first.Value].Item1;
                    dateAddress_ref = splits[dateAddress_first.Value].Item3;
                }
                else
                {
                    WorksheetRegionAddress address_last = splits[dateAddress_last.Value].Item2;

                    short firstColumnIndex = address_first.FirstColumnIndex;
                    short lastColumnIndex = address_last.LastColumnIndex;
                    int firstRowIndex = address_first.FirstRowIndex;
                    int lastRowIndex = address_last.LastRowIndex;
                    dateAddress = new WorksheetRegionAddress(firstRowIndex, lastRowIndex, firstColumnIndex, lastColumnIndex);
                    dateRegionWorksheet = splits[dateAddress_first.Value].Item1;
                    dateAddress_ref = splits[dateAddress_last.Value].Item3;
                }
            }

            // 2. find first non-string column to the right of (2.a) that or (2.b) the first cell if there is no contiguous string columns
            WorksheetRegionAddress? values = null;
            Worksheet valueRegionWorksheet = null;
            string valueRegionAddress_ref = null;

            // The first split whose last cell is typed Numeric becomes the values.
            for (int i = 0; i < cellTypes.Length; i++)
            {
                SeriesValuesType cellType = cellTypes[i];
                if (cellType == SeriesValuesType.String)
                    continue;

                values = splits[i].Item2;
                valueRegionWorksheet = splits[i].Item1;
                valueRegionAddress_ref = splits[i].Item3;
                break;
            }

            // With no numeric split, the first split is used as values and the categories are
            // dropped.
            bool needToMoveValuesByOne = values == null;
            if (needToMoveValuesByOne)
            {
                values = splits[0].Item2;
                dateAddress = null;
                dateRegionWorksheet = null;
                dateAddress_ref = null;
            }

            // 3. if that column is a string, offset by the number of rows occupied by its header, until we've got a cell that contains a value (if the column is still all-strings, then we have a logic error)
            WorksheetRegionAddress? header = null; // from 3.
            Worksheet headerRegionWorksheet = null;
            string headerAddress_ref = null;

            // A text first cell in the values marks a header: values start one row lower in the
            // first column only, the header is that single cell, and the categories lose their
            // first row too. Example: values B1:B9 with text in B1 give values B2:B9, name B1 and
            // categories A2:A9.
            SeriesValuesType type = GetColumnDataType(splits[0].Item1, values.Value, true);
            if (type == SeriesValuesType.String)
            {
                int firstRowIndex = values.Value.FirstRowIndex;
                var newValue = new WorksheetRegionAddress(firstRowIndex + 1, values.Value.LastRowIndex, values.Value.FirstColumnIndex, values.Value.FirstColumnIndex);
                values = newValue;
                header = new WorksheetRegionAddress(firstRowIndex, firstRowIndex, newValue.FirstColumnIndex, newValue.FirstColumnIndex);
                headerRegionWorksheet = valueRegionWorksheet;
                headerAddress_ref = valueRegionAddress_ref;
                if (dateAddress != null)
                {
                    var newValue2 = new WorksheetRegionAddress(dateAddress.Value.FirstRowIndex + 1, dateAddress.Value.LastRowIndex, dateAddress.Value.FirstColumnIndex, dateAddress.Value.LastColumnIndex);
                    dateAddress = newValue2;
                }
            }


            // 4. use 1 as the values and the 2 as the name
            Series series = null;
            bool absoluteColumn = false;
            bool absoluteRow = false;
            // All references are built relative and A1-style in the workbook's current format,
            // each prefixed with its split's name text.
            WorkbookFormat defaultFormat = sheet.Workbook.CurrentFormat;
            CellReferenceMode cellReferenceMode = CellReferenceMode.A1;
            series = chart.SeriesCollection.Add();
            string valueRegionAddress = values.Value.ToString(absoluteColumn, absoluteRow, defaultFormat, cellReferenceMode, valueRegionAddress_ref);
            series.Values = new SeriesValues(valueRegionWorksheet, valueRegionAddress, cellReferenceMode, SeriesValuesColorBy.NumericalValue);

            if (dateAddress != null)
            {
                string dateAddressRef = dateAddress.Value.ToString(absoluteColumn, absoluteRow, defaultFormat, cellReferenceMode, dateAddress_ref);
                series.SetXValues(new XValues(dateRegionWorksheet, dateAddressRef, cellReferenceMode), true);
            }

            if (header != null)
            {
                string headerAddressReference = header.Value.ToString(absoluteColumn, absoluteRow, defaultFormat, cellReferenceMode, headerAddress_ref);
                series.Name = new SeriesName(headerRegionWorksheet, headerAddressReference, cellReferenceMode);
            }
        }

        /// <summary>
        /// Counts consecutive empty cells (null or "") from the top-left corner: along the first
        /// row when the address is wider than one column, else down the first column. Example:
        /// A1:A5 with A1 blank and A2 "Jan" returns 1.
        /// </summary>
        private int CountBlankCellsAtStart(Worksheet ws, WorksheetRegionAddress address)
        {
            int top = address.FirstRowIndex;
            int left = address.FirstColumnIndex;
            int bottom = address.LastRowIndex;
            int right = address.LastColumnIndex;

            int blankCount = 0;

            bool justCorners = address.Width > 1;

            while (top <= bottom && left <= right)
            {
                var row = ws.Rows[top];
                object cellValue = row.GetCellValue(left);

                const string empty = "";

                // Something was there, return the current count.
                if (cellValue != null && (!(cellValue is string) || !( empty.Equals(cellValue as string) )))
                    break;

                blankCount++;

                if (justCorners)
                    left++;
                else
                    top++;
            }

            return blankCount;
        }

        /// <summary>
        /// Same walk as CountBlankCellsAtStart, but it counts every non-empty string instead of
        /// stopping; numbers and blanks do not count. Only the first row, or the single column, is
        /// read.
        /// </summary>
        private int CountCellsWithStrings(Worksheet ws, WorksheetRegionAddress address)
        {
            int top = address.FirstRowIndex;
            int left = address.FirstColumnIndex;
            int bottom = address.LastRowIndex;
            int right = address.LastColumnIndex;

            int stringCount = 0;

            bool justCorners = address.Width > 1;

            while (top <= bottom && left <= right)
            {
                var row = ws.Rows[top];
                object cellValue = row.GetCellValue(left);

                const string empty = "";

                if (cellValue is string && !( empty.Equals(cellValue as string) ))
                    stringCount++;

                if (justCorners)
                    left++;
                else
                    top++;
            }

            return stringCount;
        }

        /// <summary>
        /// Reads the leftmost cell of the address's first or last row.
        /// </summary>
        private static object GetCellValue(Worksheet sheet, WorksheetRegionAddress address, bool first)
        {
            int top = address.FirstRowIndex;
            int left = address.FirstColumnIndex;
            int bottom = address.LastRowIndex;
            int right = address.LastColumnIndex;

            int useRow = first ? top : bottom;
            var row = sheet.Rows[useRow];
            return row.GetCellValue(left);
        }

        private static SeriesValuesType GetFirstCellDataType(Worksheet sheet, WorksheetRegionAddress address)
        {
            return GetColumnDataType(sheet, address, true);
        }

        private static SeriesValuesType GetLastCellDataType(Worksheet sheet, WorksheetRegionAddress address)
        {
            return GetColumnDataType(sheet, address, false);
        }

        /// <summary>
        /// Null and any value that Utilities.IsNumber rejects count as String, so a blank cell
        /// reads as String.
        /// </summary>
        private static SeriesValuesType GetColumnDataType(Worksheet sheet, WorksheetRegionAddress address, bool first)
        {
            object value = GetCellValue(sheet, address, first);
            return value == null || !Utilities.IsNumber(value) ? SeriesValuesType.String : SeriesValuesType.Numeric;
        }

        /// <summary>
        /// True only when every bit in val is set.
        /// </summary>
        private bool GetBit(BitValues val)
        {
            return ( this._bits & val ) == val;
        }

        private void SetBit(BitValues bit, bool val)
        {
            if (val)
                this._bits |= bit;
            else
                this._bits &= ~bit;
        }

        /// <summary>
        /// Checks mutability even when nothing changes, then returns early for an unchanged value
        /// so no change is raised.
        /// </summary>
        private void SetBooleanProperty(int propId, BitValues propBit, bool value)
        {
            this.VerifyIsMutable();

            var currentValue = this.GetBit(propBit);
            if (currentValue == value)
                return;

            this.SetBit(propBit, value);

            ( this as IChartObject ).OnPropertyChanged();
        }

        /// <summary>
        /// SetProperty with a validation step that rejects undefined enum values.
        /// </summary>
        private void SetEnumProperty<T>(int propId, ref T existingValue, T newValue) where T : struct
        {
            this.SetProperty(propId, ref existingValue, newValue, (v) =>
            {
                Utilities.VerifyEnumValue(v);
            });
        }

        /// <summary>
        /// Shared setter path: mutability check, optional validation, assignment, then
        /// OnPropertyChanged. Validation runs before assignment, so a rejected value leaves the
        /// field unchanged; callers test for an unchanged value themselves.
        /// </summary>
        private void SetProperty<T>(int propId, ref T existingValue, T newValue, Action<T> validate = null)
        {
            this.VerifyIsMutable();

            if (validate != null)
                validate(newValue);

            existingValue = newValue;

            ( this as IChartObject ).OnPropertyChanged();
        }

        /// <summary>
        /// Creates the axes the current chart type needs; it never removes any.
        /// </summary>
        private void VerifyAxes()
        {
            ChartType chartType = this.ChartType;

            // Stock charts with a volume series have specialized axis needs. 
            switch (chartType)
            {
                case ChartType.StockVHLC:
                case ChartType.StockVOHLC:
                    {
                        AxisCollection axes = this.AxisCollection;

                        if (axes[AxisType.Category, AxisGroup.Primary] == null)
                            axes.Add(AxisType.Category, AxisGroup.Primary);

                        if (axes[AxisType.Value, AxisGroup.Primary] == null)
                            axes.Add(AxisType.Value, AxisGroup.Primary);

                        if (axes[AxisType.Category, AxisGroup.Secondary] == null)
                            axes.Add(AxisType.Category, AxisGroup.Secondary);

                        if (axes[AxisType.Value, AxisGroup.Secondary] == null)
                            axes.Add(AxisType.Value, AxisGroup.Secondary);

                        Axis catPrime = axes[AxisType.Category, AxisGroup.Primary];
                        Axis catSecond = axes[AxisType.Category, AxisGroup.Secondary];
                        Axis valPrime = axes[AxisType.Value, AxisGroup.Primary];
                        Axis valSecond = axes[AxisType.Value, AxisGroup.Secondary];

                        // Put the labels on the primary axes next to axis.
                        catPrime.TickLabelPosition = TickLabelPosition.NextToAxis;
                        // The secondary category axis exists but is hidden, and the secondary
                        // value axis labels sit on the high side, apart from the primary's.
                        catSecond.Visible = false;
                        valPrime.TickLabelPosition = TickLabelPosition.NextToAxis;

                        // Put the labels on the secondary axis on the high side.
                        valSecond.TickLabelPosition = TickLabelPosition.High;

                        break;
                    }

                default:
                    if (HasAxes(chartType))
                    {
                        bool requiresCategoryAxis = RequiresCategoryAxis(chartType);

                        Axis valuePrimary = this.AxisCollection[AxisType.Value, AxisGroup.Primary];
                        if (valuePrimary == null)
                            valuePrimary = this.AxisCollection.Add(AxisType.Value, AxisGroup.Primary);

                        Axis catPrimary = this.AxisCollection[AxisType.Category, AxisGroup.Primary];
                        if (requiresCategoryAxis)
                        {
                            if (catPrimary == null)
                                catPrimary = this.AxisCollection.Add(AxisType.Category, AxisGroup.Primary);

                            // Cross links are set only when missing, so existing pairings are
                            // kept.
                            if (catPrimary.CrossAxis == null)
                                catPrimary.CrossAxis = valuePrimary;

                            if (valuePrimary.CrossAxis == null)
                                valuePrimary.CrossAxis = catPrimary;
                        }
                        else
                        {
                            // Scatter and bubble charts get a primary and a secondary value axis,
                            // and no category axis is created for them.
                            Axis valueSecondary = this.AxisCollection[AxisType.Value, AxisGroup.Secondary];
                            if (valueSecondary == null)
                                valueSecondary = this.AxisCollection.Add(AxisType.Value, AxisGroup.Secondary);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the volume stock types have requirements here: all four primary and secondary
        /// category and value axes must exist, otherwise it throws.
        /// </summary>
        internal void VerifyAxisRequirements()
        {
            ChartType chartType = this.ChartType;
            bool hasPrimaryCat, hasPrimaryVal, hasSecondaryCat, hasSecondaryVal, hasSeriesAxis;
            this.GetAxisContent(out hasPrimaryCat, out hasPrimaryVal, out hasSecondaryCat, out hasSecondaryVal, out hasSeriesAxis);

            bool isGood = true;

            switch (chartType)
            {
                case ChartType.StockVHLC:
                case ChartType.StockVOHLC:
                    isGood = hasPrimaryCat && hasPrimaryVal && hasSecondaryCat && hasSecondaryVal;
                    break;
            }

            if (!isGood)
                throw new Exception(Utilities.GetString("LE_WorksheetChart_MissingRequiredAxis_StockCharts", chartType));
        }

        private void GetAxisContent(out bool hasPrimaryCat, out bool hasPrimaryVal,
                out bool hasSecondaryCat, out bool hasSecondaryVal, out bool hasSeriesAxis)
        {
            hasPrimaryCat = this.AxisCollection[AxisType.Category, AxisGroup.Primary] != null;
            hasPrimaryVal = this.AxisCollection[AxisType.Value, AxisGroup.Primary] != null;
            hasSecondaryCat = this.AxisCollection[AxisType.Category, AxisGroup.Secondary] != null;
            hasSecondaryVal = this.AxisCollection[AxisType.Value, AxisGroup.Secondary] != null;
            hasSeriesAxis = this.AxisCollection[AxisType.SeriesAxis, AxisGroup.Primary] != null;
        }

        private void VerifyComboChartTransition(ChartType oldValue, ChartType newValue)
        {            
            // Skipped while initializing, so loading code can set any chart type.
            if (this.IsInitializing)
                return;

            bool wasCombo = oldValue == ChartType.Combo;
            bool isCombo = newValue == ChartType.Combo;

            // Example: Line to Combo throws, Area to Line passes; Combo to Combo never reaches
            // this check because the setter returns early.
            if (wasCombo != isCombo)
            {
                string message = isCombo
                    ? Utilities.GetString("LE_WorksheetChart_ChartType_ComboChart_To", oldValue)
                    : Utilities.GetString("LE_WorksheetChart_ChartType_ComboChart_From", newValue);
                throw new NotSupportedException(message);
            }
        }

        private void VerifyChartExTransition(ChartType oldValue, ChartType newValue)
        {
            if (this.IsInitializing)
                return;

            bool wasChartEx = IsChartEx(oldValue);
            bool isChartEx = IsChartEx(newValue);

            // Example: Histogram to Pareto passes, while Histogram to ColumnClustered throws.
            if (wasChartEx != isChartEx)
            {
                string message = Utilities.GetString("LE_WorksheetChart_ChartType_ChartEx_CannotTransition", oldValue, newValue);
                throw new NotSupportedException(message);
            }
        }

        private void VerifyIsMutable()
        {
            // A chart without a workbook has nothing to check; otherwise the workbook decides and
            // may throw.
            Workbook workbook = ( this as IWorkbookProvider ).Workbook;
            if (workbook != null)
            {
                workbook.VerifyChartSupport();
            }
        }

        internal void VerifySeries()
        {
            // Verification of validity happens here so that it happens at serialization time only for loaded charts.
            if (this.IsInitializing) return;

            // If there are any series, at least one of them must sit on the primary axis.
            if (this.SeriesCollection.Count > 0 && !this.SeriesCollection.HasSeriesOnPrimaryAxis)
                throw new NotSupportedException(Utilities.GetString("LE_Series_NoPrimaryAxis"));

            ChartType chartType = this.ChartType;

            // Some chart types require at a mini number of series.
            if (IsStockChart(chartType))
            {
                var minReqSeries = GetMinRequiredSeriesCount(chartType);
                if (minReqSeries == null)
                    return;

                int seriesCount = this.SeriesCollection.Count;
                // Example: StockVOHLC with 4 series throws, because it needs 5.
                if (seriesCount < minReqSeries.Value)
                    throw new Exception(Utilities.GetString("LE_WorksheetChart_NotEnoughSeries", chartType, minReqSeries.Value));
            }
            else if (chartType == ChartType.Combo && this.SeriesCollection.Count < 2)
            {
                throw new Exception(Utilities.GetString("LE_WorksheetChart_ComboChart_NotEnoughSeries"));
            }
        }

        /// <summary>
        /// Skipped while initializing, so loading or building series does not trigger these
        /// adjustments.
        /// </summary>
        private void OnChartTypeTransition(ChartType oldValue, ChartType newValue)
        {
            if (this.IsInitializing)
                return;

            // Pie and doughnut targets set every series' explosion to match the type; other
            // targets leave it alone.
            bool? isExploded = IsExploded(newValue);
            if (isExploded != null)
                this.SeriesCollection.SetPieExplosion(isExploded.Value, false);

            bool hadMarker = HasMarkers(oldValue);
            bool hasMarker = HasMarkers(newValue);

            // Toggle the marker style Set, to let the series know it needs to change its markerStyle.
            if (hadMarker != hasMarker)
            {
                // Moving to a marker type gives circles and moving away gives none; an explicit
                // style for the new type, if any, then overrides this.
                var markerStyle = hadMarker ? MarkerStyle.None : MarkerStyle.Circle;
                this.SeriesCollection.SetMarkerStyle(markerStyle);
            }

            var setMarkerStyle = GetExplicitMarkerStyle(newValue);
            if (setMarkerStyle != null)
                this.SeriesCollection.SetMarkerStyle(setMarkerStyle.Value);

            // Alert the individual series to the chartType change.
            this.SeriesCollection.SetChartType(oldValue, newValue);

            // Handle setting overlap due to a clustered/stacked.
            bool wasClustered = IsClustered(oldValue);
            // Example: BarClustered to BarStacked sets overlap 100, BarStacked100 to
            // ColumnClustered sets 0, and Line to Area leaves it. The assignment goes through the
            // public setter and so raises a change.
            bool nowClustered = IsClustered(newValue);

            bool wasStacked = IsStacked(oldValue);
            bool nowStacked = IsStacked(newValue);

            if (wasClustered && nowStacked)
            {
                this.SeriesOverlap = 100;
            }
            else if (wasStacked && nowClustered)
            {
                this.SeriesOverlap = 0;
            }

            bool wasStock = IsStockChart(oldValue);
            bool nowStock = IsStockChart(newValue);

            // Entering a stock type checks the series count now, before up-down bars and high-low
            // lines are added.
            if (nowStock)
                this.VerifySeries();

            // Up-down bars and high-low lines are created on entry to a stock type and set to null
            // on exit. Both go through the setters, so old objects are released from this chart.
            if (wasStock != nowStock)
            {
                UpDownBars updown = null;
                ChartHighLowLines hilo = null;

                if (nowStock)
                {
                    updown = new UpDownBars();
                    hilo = new ChartHighLowLines();
                }

                this.UpDownBars = updown;
                this.HighLowLines = hilo;
            }

            if (IsChartEx(newValue))
            {
                this.OnChartTypeTransition_ChartEx(oldValue, newValue);
            }
        }

        private void OnChartTypeTransition_ChartEx(ChartType oldValue, ChartType newValue)
        {
            // Ensure we have the needed axes for these chart types.
            switch (newValue)
            {
                case ChartType.Pareto:
                    {
                        if (this.AxisCollection[AxisType.Category, AxisGroup.Primary] == null)
                            this.AxisCollection.Add(AxisType.Category, AxisGroup.Primary);

                        if (this.AxisCollection[AxisType.Value, AxisGroup.Primary] == null)
                            this.AxisCollection.Add(AxisType.Value, AxisGroup.Primary);

                        if (this.AxisCollection[AxisType.Value, AxisGroup.Secondary] == null)
                            this.AxisCollection.Add(AxisType.Value, AxisGroup.Secondary);

                        // find any existing column and pareto series to reuse
                        Series paretoSeries = null;
                        Series barSeries = null;
                        foreach (Series series in this.SeriesCollection)
                        {
                            // Only the first Pareto series and the first clustered-column series
                            // are reused.
                            if (paretoSeries == null && series.ChartType == ChartType.Pareto)
                                paretoSeries = series;

                            if (barSeries == null && series.ChartType == ChartType.ColumnClustered)
                                barSeries = series;
                        }

                        // A lone Pareto series is turned into the primary column series, and a new
                        // Pareto series is added below to accompany it.
                        if (barSeries == null && paretoSeries != null)
                        {
                            barSeries = paretoSeries;
                            barSeries.SetChartType(ChartType.ColumnClustered, false);
                            barSeries.AxisGroup = AxisGroup.Primary;
                            paretoSeries = null;
                        }

                        // A new Pareto series goes on the secondary axis, owned by the column
                        // series found or converted above.
                        if (paretoSeries == null)
                        {
                            paretoSeries = this.SeriesCollection.Add();
                            paretoSeries.SetChartType(ChartType.Pareto, false);
                            paretoSeries.OwningSeries = barSeries;
                            paretoSeries.AxisGroup = AxisGroup.Secondary;
                        }

                        break;
                    }

                case ChartType.RegionMap:
                    {
                        // A region map keeps default geographic settings on its first series, if
                        // there is one.
                        Series series1 = this.SeriesCollection.Count > 0 ? this.SeriesCollection[0] : null;
                        if (series1 != null)
                            series1.GeographicMapSettings = Charts.GeographicMapSettings.CreateDefault();

                        break;
                    }
            }

            // If we are transitioning OUT of Pareto, keep only the first series and give it the new chart type.
            bool wasPareto = oldValue == ChartType.Pareto;
            // This method runs only for ChartEx targets, so leaving Pareto here means moving to
            // another ChartEx type: the series are cut to one, which is retyped and loses its
            // binning.
            if (wasPareto && this.SeriesCollection.Count > 0)
            {
                this.SeriesCollection.Trim(1);

                Series series1 = this.SeriesCollection[0];
                series1.SetChartType(newValue, false);
                series1.AxisBinning = null;
            }
        }

        /// <summary>
        /// Null for types without an explosion setting, so OnChartTypeTransition leaves the series
        /// alone for them.
        /// </summary>
        private static bool? IsExploded(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Pie:
                case ChartType.Pie3D:
                case ChartType.Doughnut:
                    return false;

                case ChartType.PieExploded:
                case ChartType.Pie3DExploded:
                case ChartType.DoughnutExploded:
                    return true;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Includes the surface top-view types and the cylinder, cone and pyramid types listed;
        /// Surface and SurfaceWireframe are not listed and return false.
        /// </summary>
        internal static bool Is3D(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Column3D:
                case ChartType.Column3DClustered:
                case ChartType.Column3DStacked:
                case ChartType.Column3DStacked100:

                case ChartType.Bar3DClustered:
                case ChartType.Bar3DStacked:
                case ChartType.Bar3DStacked100:

                case ChartType.Pie3D:
                case ChartType.Pie3DExploded:

                case ChartType.Area3D:
                case ChartType.Area3DStacked:
                case ChartType.Area3DStacked100:

                case ChartType.Line3D:

                case ChartType.SurfaceTopView:
                case ChartType.SurfaceTopViewWireframe:

                case ChartType.CylinderBarClustered:
                case ChartType.CylinderBarStacked:
                case ChartType.CylinderBarStacked100:
                case ChartType.CylinderColClustered:
                case ChartType.CylinderColStacked:
                case ChartType.CylinderColStacked100:

                case ChartType.ConeBarClustered:
                case ChartType.ConeBarStacked:
                case ChartType.ConeBarStacked100:
                case ChartType.ConeCol:
                case ChartType.ConeColClustered:
                case ChartType.ConeColStacked:
                case ChartType.ConeColStacked100:

                case ChartType.PyramidBarClustered:
                case ChartType.PyramidBarStacked:
                case ChartType.PyramidBarStacked100:
                case ChartType.PyramidColClustered:
                case ChartType.PyramidColStacked:
                case ChartType.PyramidColStacked100:         
               
                    return true;
                    
                default:
                    return false;
            }
        }

        internal static bool IsStacked(ChartType chartType)
        {
            bool isStacked100 = false;
            return IsStacked(chartType, out isStacked100);
        }

        /// <summary>
        /// isStacked100 is true only for the 100% stacked types in the first group.
        /// </summary>
        internal static bool IsStacked(ChartType chartType, out bool isStacked100)
        {
            isStacked100 = false;

            switch (chartType)
            {
                case ChartType.ColumnStacked100:
                case ChartType.Column3DStacked100:
                case ChartType.BarStacked100:
                case ChartType.Bar3DStacked100:
                case ChartType.LineStacked100:
                case ChartType.LineMarkersStacked100:
                case ChartType.AreaStacked100:
                case ChartType.Area3DStacked100:
                case ChartType.CylinderBarStacked100:
                case ChartType.ConeColStacked100:
                case ChartType.ConeBarStacked100:
                case ChartType.PyramidColStacked100:
                case ChartType.PyramidBarStacked100:
                    isStacked100 = true;
                    return true;

                case ChartType.ColumnStacked:
                case ChartType.Column3DStacked:
                case ChartType.BarStacked:
                case ChartType.Bar3DStacked:
                case ChartType.LineStacked:
                case ChartType.LineMarkersStacked:
                case ChartType.AreaStacked:
                case ChartType.Area3DStacked:
                case ChartType.CylinderBarStacked:
                case ChartType.ConeColStacked:
                case ChartType.ConeBarStacked:
                case ChartType.PyramidColStacked:
                case ChartType.PyramidBarStacked:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Clustered column and bar types in 2D, 3D, cylinder, cone and pyramid forms.
        /// </summary>
        internal static bool IsClustered(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.ColumnClustered:
                case ChartType.Column3DClustered:
                case ChartType.BarClustered:
                case ChartType.Bar3DClustered:
                case ChartType.CylinderColClustered:
                case ChartType.CylinderBarClustered:
                case ChartType.ConeColClustered:
                case ChartType.ConeBarClustered:
                case ChartType.PyramidColClustered:
                case ChartType.PyramidBarClustered:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The volume stock types count as combo here, matching OnAfterSetSourceData, which gives
        /// them a column series plus line series.
        /// </summary>
        internal static bool IsComboChart(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.StockVHLC:
                case ChartType.StockVOHLC:
                case ChartType.Combo:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// True for stock and combo types, whose series may carry a type different from the
        /// chart's.
        /// </summary>
        internal static bool HasSpecialSeriesType(ChartType chartType)
        {
            return IsStockChart(chartType) || IsComboChart(chartType);
        }

        /// <summary>
        /// Maps a series family to a representative chart type; Bar and any family not listed map
        /// to ColumnClustered.
        /// </summary>
        internal static ChartType ToChartType(SeriesType seriesType)
        {
            switch (seriesType)
            {
                case SeriesType.Area:
                    return ChartType.Area;

                case SeriesType.Bubble:
                    return ChartType.Bubble;

                case SeriesType.Line:
                    return ChartType.Line;

                case SeriesType.Pie:
                    return ChartType.Pie;

                case SeriesType.Radar:
                    return ChartType.Radar;

                case SeriesType.Scatter:
                    return ChartType.XYScatter;

                case SeriesType.Surface:
                    return ChartType.Surface;

                default:
                    return ChartType.ColumnClustered;
            }
        }

        /// <summary>
        /// Unknown is also reported as supporting a secondary value axis, along with combo, scatter
        /// and bubble types.
        /// </summary>
        internal static bool SupportsSecondaryValueAxis(ChartType chartType)
        {
            return chartType == ChartType.Unknown || IsComboChart(chartType) || IsScatterOrBubbleChart(chartType);
        }

        /// <summary>
        /// Marker style forced by the new type, or null when the type has none. XYScatter and Line
        /// return null, so the marker toggle in OnChartTypeTransition stays in effect for them.
        /// </summary>
        internal static MarkerStyle? GetExplicitMarkerStyle(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.LineMarkers:
                case ChartType.LineMarkersStacked:
                case ChartType.LineMarkersStacked100:

                case ChartType.XYScatterSmooth:
                case ChartType.XYScatterLines:
                case ChartType.RadarMarkers:
                    return MarkerStyle.Automatic;

                case ChartType.XYScatterSmoothNoMarkers:
                case ChartType.XYScatterLinesNoMarkers:
                case ChartType.Radar:
                    return MarkerStyle.None;
            }

            return null;
        }

        internal void DirtyForSerialization()
        {
            // this will cause XLSX the chart part to be regenerated if the info has been lost in some way (such as closing and reopening the workbook)
            if (excel2007RoundTripData != null)
                excel2007RoundTripData.Data = null;
        }

        /// <summary>
        /// Bubble charts have no per-point markers; every other type reports true.
        /// </summary>
        internal static bool SupportsDataPointMarkers(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Bubble:
                case ChartType.Bubble3DEffect:
                    return false;

                default:
                    return true;
            }
        }
        #endregion //Private

        #endregion //Methods

        #region IChartObject Members

        WorksheetChart IChartObject.Chart
        {
            get { return this; }
        }

        /// <summary>
        /// Ignored during loading, during initialization or when there is no workbook. Otherwise
        /// the chart type is re-verified, the binary round-trip bytes are dropped, and the Open XML
        /// part and user shape are cleared so the next save writes them again.
        /// </summary>
        void IChartObject.OnPropertyChanged()
        {
            Workbook workbook = ( this as IWorkbookProvider ).Workbook;
            if (workbook != null && workbook.IsLoading == false && this.IsInitializing == false)
            {
                Sheet sheet = this.Sheet;
                if (sheet != null)
                    VerifyChartType(sheet, ChartType);

                this.Excel2003RoundTripData = null;
                if (this.excel2007RoundTripData != null)
                {
                    this.IsPivotChart = false;	// reset this so the data and user shape can be re-created for serialization
                    this.excel2007RoundTripData.Data = null;
                    this.excel2007RoundTripData.UserShape = null;
                }
            }
        }

        /// <summary>
        /// Only the series, axes and title are asked; parts that were never created hold no
        /// references and are skipped.
        /// </summary>
        bool IChartObject.IsReferencingAnythingInRegion(Worksheet ws, WorksheetRegionAddress region)
        {
            if (_seriesCollection != null && _seriesCollection.IsReferencingAnythingInRegionImpl(ws, region))
                return true;

            if (_axisCollection != null && _axisCollection.IsReferencingAnythingInRegionImpl(ws, region))
                return true;

            if (_chartTitle != null && _chartTitle.IsReferencingAnythingInRegionImpl(ws, region))
                return true;

            return false;
        }

        /// <summary>
        /// Visits the same three parts in the same order: series, axes, title.
        /// </summary>
        void IChartObject.IterateFormulas(Action<Sheet, Formula> callback)
        {
            if (_seriesCollection != null)
                _seriesCollection.IterateFormulasImpl(callback);

            if (_axisCollection != null)
                _axisCollection.IterateFormulasImpl(callback);

            if (_chartTitle != null)
                _chartTitle.IterateFormulasImpl(callback);
        }

        /// <summary>
        /// Passes the shift to the series, axes and title in that order, skipping any never
        /// created.
        /// </summary>
        void IChartObject.OnShiftRegion(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (_seriesCollection != null)
                _seriesCollection.OnShiftRegionImpl(callback, shiftOperation, operationOverride);

            if (_axisCollection != null)
                _axisCollection.OnShiftRegionImpl(callback, shiftOperation, operationOverride);

            if (_chartTitle != null)
                _chartTitle.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
        }

        /// <summary>
        /// Returns no undo context.
        /// </summary>
        object IChartObject.UndoShift(object context)
        {
            return null;
        }

        /// <summary>
        /// Checks formulas in the series, axes and title against the removed worksheet, skipping
        /// parts never created.
        /// </summary>
        void IChartObject.VerifyFormulas(Worksheet removedWorksheet)
        {
            if (_seriesCollection != null)
                _seriesCollection.VerifyFormulasImpl(removedWorksheet);

            if (_axisCollection != null)
                _axisCollection.VerifyFormulasImpl(removedWorksheet);

            if (_chartTitle != null)
                _chartTitle.VerifyFormulasImpl(removedWorksheet);
        }

        #endregion

        #region IWorkbookProvider Members

        /// <summary>
        /// Resolves through Sheet, so the temporary sheet from BeginInitialize counts here as well.
        /// </summary>
        Workbook IWorkbookProvider.Workbook
        {
            get
            {
                if (this.Sheet == null)
                    return null;

                return this.Sheet.Workbook;
            }
        }

        #endregion //IWorkbookProvider Members

        #region Internal Members

        internal WorksheetChart()
        {
        }

        /// <summary>
        /// Keeps the shape record's option flags so they can be written back unchanged.
        /// </summary>
        internal WorksheetChart(UnknownShape unknownShape) : base(unknownShape)
        {
            shapeRecordOptionFlags = unknownShape.ShapeRecordOptionFlags;
        }

        /// <summary>
        /// Dispatches to the visitor's chart-specific overload.
        /// </summary>
        internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
        {
            return visitor.VisitWorksheetChart(this, argument);
        }

        /// <summary>
        /// The binary format treats the chart as a chart-object shape; there is no Open XML preset
        /// type for it.
        /// </summary>
        internal override ShapeType? Type2003
        {
            get
            {
                return ShapeType.ChartObject;
            }
        }

        internal override ST_ShapeType? Type2007
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Charts cannot be flipped or rotated: any orientation change throws.
        /// </summary>
        internal override void VerifyOrientationChange()
        {
            throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_ShapeCantChangeOrientation"));
        }

        /// <summary>
        /// Plain storage for data kept from the binary format; nothing in this class reads its
        /// contents.
        /// </summary>
        internal List<Formula> BraiFormulas
        {
            get
            {
                return this._braiFormulas;
            }
            set
            {
                this._braiFormulas = value;
            }
        }

        /// <summary>
        /// Binary round-trip bytes; OnPropertyChanged sets them to null after an edit.
        /// </summary>
        internal BinaryData Excel2003RoundTripData
        {
            get
            {
                return this.excel2003RoundTripData;
            }
            set
            {
                this.excel2003RoundTripData = value;
            }
        }

        internal Excel2007ChartData Excel2007RoundTripData
        {
            get
            {
                return this.excel2007RoundTripData;
            }
            set
            {
                this.excel2007RoundTripData = value;
            }
        }

        internal List<FontXInfo> FontXInfos
        {
            get
            {
                return this._fontXInfos;
            }
            set
            {
                this._fontXInfos = value;
            }
        }

        /// <summary>
        /// Read-only; only the UnknownShape constructor sets the flags.
        /// </summary>
        internal uint ShapeRecordOptionFlags
        {
            get { return shapeRecordOptionFlags; }
        }

        #endregion
    }
}
