using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
namespace Infragistics.Documents.Excel.Sparklines
{
    /// <summary>
    /// An object that composites together a number of properties that apply to different Sparkline
    /// objects in a worksheet as well as providing a method to add new Sparklines of that type.
    /// </summary>
    public class SparklineGroup
    {
        #region Constants

        /// <summary>
        /// These property IDs are passed to SetBooleanProperty and SetColorProperty, but nothing in
        /// this file reads them.
        /// </summary>
        private const int ColorAxisID = 0;
        private const int ColorFirstID = 1;
        private const int ColorHighID = 2;
        private const int ColorLastID = 3;
        private const int ColorLowID = 4;
        private const int ColorMarkersID = 5;
        private const int ColorNegativeID = 6;
        private const int ColorSeriesID = 7;
        private const int DateAxisID = 8;
        private const int DateRangeID = 9;
        private const int DisplayBlanksAsID = 10;
        private const int DisplayHiddenID = 11;
        private const int DisplayXAxisID = 12;
        private const int FirstID = 13;
        private const int HighID = 14;
        private const int LastID = 15;
        private const int LineWeightID = 16;
        private const int LowID = 17;
        private const int MarkersID = 18;
        private const int NegativeID = 19;
        private const int RightToLeftID = 20;
        private const int TypeID = 21;
        private const int VerticalAxisMaxID = 22;
        private const int VerticalAxisMaxTypeID = 23;
        private const int VerticalAxisMinID = 24;
        private const int VerticalAxisMinTypeID = 25;
        /// <summary>
        /// One past the last ID, so it equals the number of IDs.
        /// </summary>
        private const int NextID = 26;

        #endregion // Constants

        #region Member Variables

        private Worksheet _worksheet;

        private SparklineCollection _sparklines;

        private WorkbookColorInfo _colorSeries;

        private WorkbookColorInfo _colorNegativePoints;

        private WorkbookColorInfo _colorAxis;

        private WorkbookColorInfo _colorMarkers;

        private WorkbookColorInfo _colorFirstPoint;

        private WorkbookColorInfo _colorLastPoint;

        private WorkbookColorInfo _colorHighPoint;

        private WorkbookColorInfo _colorLowPoint;

        private Worksheet _dateRangeWS;
        /// <summary>
        /// Starts as InvalidReference so that DateRange returns null until a date range is set.
        /// </summary>
        private WorksheetRegionAddress _dateRangeAddress = WorksheetRegionAddress.InvalidReference;

        private Formula _dateRangeFormula;

        private double _verticalAxisMax;

        private double _verticalAxisMin;

        private double _lineWeight;

        private SparklineType _type;

        private SparklineDisplayBlanksAs _displayBlanksAs;

        private SparklineAxisMinMax _verticalAxisMaxType;

        private SparklineAxisMinMax _verticalAxisMinType;

        private Guid? _guid;

        /// <summary>
        /// The boolean properties share one short bit field; the last two bits hold internal state
        /// rather than display options.
        /// </summary>
        private BitValues _bits;

        #endregion // Member Variables

        #region BitValues

        /// <summary>
        /// Sixteen bits are available and bits 0 to 11 are in use, so up to four more flags fit
        /// before the short type has to change.
        /// </summary>
        [Flags]
        private enum BitValues : short
        {
            DateAxis = 1,
            Markers = 1 << 1,
            HighPoint = 1 << 2,
            LowPoint = 1 << 3,
            FirstPoint = 1 << 4,
            LastPoint = 1 << 5,
            NegativePoints = 1 << 6,

            DisplayXAxis = 1 << 7,
            DisplayHidden = 1 << 8,

            RightToLeft = 1 << 9,

            Isinitialized = 1 << 10,
            IsRemovedFromCollection = 1 << 11,
        }

        #endregion // BitValues

        #region Constructor

        internal SparklineGroup(Worksheet worksheet)
        {
            _worksheet = worksheet;
            
            _colorSeries = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 55, 96, 146));
            // The axis color gets extra constructor arguments that the other default colors do
            // not.
            _colorAxis = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 0, 0, 0), null, null, false, true);
            // The six point colors start out as one shared WorkbookColorInfo instance; assigning a
            // new color to one property replaces only that property's reference.
            _colorFirstPoint
                = _colorHighPoint
                = _colorLastPoint
                = _colorLowPoint
                = _colorMarkers
                = _colorNegativePoints
                = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 208, 0, 0));
        }

        internal SparklineGroup(Worksheet worksheet, SparklineType type)
            : this(worksheet)
        {
            _type = type;
        }

        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the color to use for the axis of the sparklines.
        /// </summary>
        /// <value>Returns the color object or throws an exception if an attempt is made to set this color to auto.</value>
        public WorkbookColorInfo ColorAxis
        {
            get { return _colorAxis; }
            set { SetColorProperty(ColorAxisID, value, ref _colorAxis); }
        }

        /// <summary>
        /// Gets or sets the color to use for the first value point in the sparkline chart.
        /// </summary>
        /// <value>Returns the color object or throws an exception if an attempt is made to set this color to auto.</value>
        public WorkbookColorInfo ColorFirstPoint
        {
            get { return _colorFirstPoint; }
            set { SetColorProperty(ColorFirstID, value, ref _colorFirstPoint); }
        }

        /// <summary>
        /// Gets or sets the color to use for the highest value point in the sparkline chart.
        /// </summary>
        /// <value>Returns the color object or throws an exception if an attempt is made to set this color to auto.</value>
        public WorkbookColorInfo ColorHighPoint
        {
            get { return _colorHighPoint; }
            set { SetColorProperty(ColorHighID, value, ref _colorHighPoint); }
        }

        /// <summary>
        /// Gets or sets the color to use for the last value point in the sparkline chart.
        /// </summary>
        /// <value>Returns the color object or throws an exception if an attempt is made to set this color to auto.</value>
        public WorkbookColorInfo ColorLastPoint
        {
            get { return _colorLastPoint; }
            set { SetColorProperty(ColorLastID, value, ref _colorLastPoint); }
        }

        /// <summary>
        /// Gets or sets the color to use for the lowest value point in the sparkline chart.
        /// </summary>
        /// <value>Returns the color object or throws an exception if an attempt is made to set this color to auto.</value>
        public WorkbookColorInfo ColorLowPoint
        {
            get { return _colorLowPoint; }
            set { SetColorProperty(ColorLowID, value, ref _colorLowPoint); }
        }

        /// <summary>
        /// Gets or sets the color to use for the markers in the sparkline chart.
        /// </summary>
        public WorkbookColorInfo ColorMarkers
        {
            get { return _colorMarkers; }
            set { SetColorProperty(ColorMarkersID, value, ref _colorMarkers); }
        }

        /// <summary>
        /// Gets or sets the color to use for the negative value points in the sparkline chart.
        /// </summary>
        /// <value>Returns the color object or throws an exception if an attempt is made to set this color to auto.</value>
        public WorkbookColorInfo ColorNegativePoints
        {
            get { return _colorNegativePoints; }
            set { SetColorProperty(ColorNegativeID, value, ref _colorNegativePoints); }
        }

        /// <summary>
        /// Gets or sets the color to use for the sparkline chart, by default if Type = Line or Type = Column, else it is used for negative values.
        /// </summary>
        /// <value>Returns the color object or throws an exception if an attempt is made to set this color to auto.</value>
        public WorkbookColorInfo ColorSeries
        {
            get { return _colorSeries; }
            set { SetColorProperty(ColorSeriesID, value, ref _colorSeries); }
        }

        /// <summary>
        /// Gets or sets whether the date axis (x axis) should be visible or not for Stacked sparklines.
        /// </summary>
        public bool DateAxis
        {
            get { return this.GetBit(BitValues.DateAxis); }
            set { SetBooleanProperty(DateAxisID, BitValues.DateAxis, value); }
        }

        /// <summary>
        /// Gets the date region for the group.
        /// </summary>
        /// <value>Returns the worksheet region object, or null if an invalid reference is found.</value>
        public WorksheetRegion DateRange
        {
            get
            {
                if (_dateRangeWS != null && _dateRangeAddress.IsValid)
                {
                    return _dateRangeWS.GetCachedRegion(_dateRangeAddress);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the date range as a formula object.
        /// </summary>
        /// <value>Returns null if the data range is invalid.</value>
        public Formula DateRangeFormula
        {
            get { return _dateRangeFormula; }
        }

        /// <summary>
        /// Gets or sets how empty cells should be displayed in the sparklines, as zeros or disconnected if charting.
        /// </summary>
        public SparklineDisplayBlanksAs DisplayBlanksAs
        {
            get { return _displayBlanksAs; }

            set
            {
                // Validation only runs when the value actually changes, so assigning the current
                // value skips the check.
                if (value != _displayBlanksAs)
                {
                    Utilities.VerifyEnumValue(value);
                    _displayBlanksAs = value;

                    if (this.IsInitialized)
                        this.RaisePropertyChangedNotification("DisplayBlanksAs");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether charts should factor the Hidden property of the chart data in when displaying it.
        /// </summary>
        public bool DisplayHidden
        {
            get { return this.GetBit(BitValues.DisplayHidden); }
            set { SetBooleanProperty(DisplayHiddenID, BitValues.DisplayHidden, value); }
        }

        /// <summary>
        /// Gets or sets whether or not the Excel should automatically add a horizontal axis line to the sparkline so that 
        /// positive and negative values can be distinguished even if the axis line is not visible because it doesn't have a 
        /// minimum value of 0 or less.
        /// </summary>
        public bool DisplayXAxis
        {
            get { return this.GetBit(BitValues.DisplayXAxis); }

            set { SetBooleanProperty(DisplayXAxisID, BitValues.DisplayXAxis, value); }
        }

        /// <summary>
        /// Gets or sets whether the first data point should be emphasized by displaying in a different color.
        /// </summary>
        public bool FirstPoint
        {
            get { return this.GetBit(BitValues.FirstPoint); }

            set { SetBooleanProperty(FirstID, BitValues.FirstPoint, value); }
        }

        /// <summary>
        /// Gets the internal Guid object that Excel uses to keep track of the sparkline groups. The
        /// guid for a group will remain the same even if the group is removed and added back to the
        /// collection.
        /// </summary>
        public Guid? Guid
        {
            // The setter is internal; the summary states that the guid is kept when the group is
            // removed and then added back.
            get { return _guid; }
            internal set { _guid = value; }
        }

        /// <summary>
        /// Gets or sets whether the highest data point should be emphasized by displaying in a different color.
        /// </summary>
        public bool HighPoint
        {
            get { return this.GetBit(BitValues.HighPoint); }

            set { SetBooleanProperty(HighID, BitValues.HighPoint, value); }
        }

        /// <summary>
        /// Gets or sets whether the last data point should be emphasized by displaying in a different color.
        /// </summary>
        public bool LastPoint
        {
            get { return this.GetBit(BitValues.LastPoint); }

            set { SetBooleanProperty(LastID, BitValues.LastPoint, value); }
        }

        /// <summary>
        /// Gets or sets the point size of the line.
        /// </summary>
        /// <value>Returns the point value.</value>
        /// <exception cref="System.ArgumentOutOfRangeException">The number specified exceeds the range of supported points.</exception>
        public double LineWeight
        {
            get { return _lineWeight; }

            set
            {
                if (value != _lineWeight)
                {
                    // The bounds are inclusive: 0 and 1584 are accepted, while -0.1 or 1584.5
                    // throw.
                    if (value < 0 || value > 1584)
                        throw new ArgumentOutOfRangeException("LineWeight", Utilities.GetString("LE_InvalidLineWeight"));

                    _lineWeight = value;

                    if (this.IsInitialized)
                        this.RaisePropertyChangedNotification("LineWeight");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the lowest data point should be emphasized by displaying in a different color.
        /// </summary>
        public bool LowPoint
        {
            get { return this.GetBit(BitValues.LowPoint); }

            set { SetBooleanProperty(LowID, BitValues.LowPoint, value); }
        }

        /// <summary>
        /// Gets or sets whether data point markers should be displayed on each of the sparkline data values.
        /// </summary>
        public bool Markers
        {
            get { return this.GetBit(BitValues.Markers); }
            set { SetBooleanProperty(MarkersID, BitValues.Markers, value); }
        }

        /// <summary>
        /// Gets or sets whether the negative data points should be emphasized by displaying in a different color.
        /// </summary>
        public bool NegativePoints
        {
            get { return this.GetBit(BitValues.NegativePoints); }

            set { SetBooleanProperty(NegativeID, BitValues.NegativePoints, value); }
        }

        /// <summary>
        /// Gets or sets whether the sparkline should be displayed from right to left.
        /// </summary>
        public bool RightToLeft
        {
            get { return this.GetBit(BitValues.RightToLeft); }

            set { SetBooleanProperty(RightToLeftID, BitValues.RightToLeft, value); }
        }

        /// <summary>
        /// Gets the collection of Sparklines that correspond the current group.
        /// </summary>
        /// <value>Returns the collection object.</value>
        /// <remarks>Initially empty and changes can be made while a group is not part of a worksheet collection.</remarks>
        public SparklineCollection Sparklines
        {
            get
            {
                // Created lazily on first access, so a group that is never asked for its
                // sparklines holds no collection.
                if (_sparklines == null)
                    _sparklines = new SparklineCollection(this);

                return _sparklines;
            }
        }

        /// <summary>
        /// Gets or sets the type for this group, either Column, Line, or Stacked.
        /// </summary>
        public SparklineType Type
        {
            get { return _type; }

            set
            {
                if (value != _type)
                {
                    Utilities.VerifyEnumValue(value);
                    _type = value;

                    if (this.IsInitialized)
                        this.RaisePropertyChangedNotification("Type");
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value of the vertical axis.
        /// </summary>
        /// <value>This value is used only when VerticalAxisMaxType is set to Custom.</value>
        public double VerticalAxisMax
        {
            get { return _verticalAxisMax; }

            set
            {
                // There is no range check, and nothing here keeps the maximum above
                // VerticalAxisMin.
                if (value != _verticalAxisMax)
                {
                    _verticalAxisMax = value;

                    if (this.IsInitialized)
                        this.RaisePropertyChangedNotification("VerticalAxisMax");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of maximum value that Excel will use to determine the scale of the axis.
        /// </summary>
        /// <value>Set to Custom to use the VerticalAxisMax property instead of having Excel automatically determine the value.</value>
        public SparklineAxisMinMax VerticalAxisMaxType
        {
            get { return _verticalAxisMaxType; }

            set
            {
                if (value != _verticalAxisMaxType)
                {
                    Utilities.VerifyEnumValue(value);
                    _verticalAxisMaxType = value;

                    if (this.IsInitialized)
                        this.RaisePropertyChangedNotification("VerticalAxisMaxType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the minumum value of the vertical axis.
        /// </summary>
        /// <value>This value is used only when VerticalAxisMinType is set to Custom.</value>
        public double VerticalAxisMin
        {
            get { return _verticalAxisMin; }

            set
            {
                if (value != _verticalAxisMin)
                {
                    _verticalAxisMin = value;

                    if (this.IsInitialized)
                        this.RaisePropertyChangedNotification("VerticalAxisMin");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of minimum value that Excel will use to determine the scale of the axis.
        /// </summary>
        /// <value>Set to Custom to use the VerticalAxisMin property instead of having Excel automatically determine the value.</value>
        public SparklineAxisMinMax VerticalAxisMinType
        {
            get { return _verticalAxisMinType; }

            set
            {
                if (value != _verticalAxisMinType)
                {
                    Utilities.VerifyEnumValue(value);
                    _verticalAxisMinType = value;

                    if (this.IsInitialized)
                        this.RaisePropertyChangedNotification("VerticalAxisMinType");
                }
            }
        }

        /// <summary>
        /// Returns the worksheet to which this group is attached.
        /// </summary>
        /// <value>Returns null until the object is assigned to a worksheet collection.</value>
        public Worksheet Worksheet
        {
            get { return _worksheet; }
        }

        /// <summary>
        /// Returns the workbook to which the parent worksheet is attached.
        /// </summary>
        /// <value>Returns null until the object is assigned to a worksheet collection.</value>
        public Workbook Workbook
        {
            get { return _worksheet == null ? null : _worksheet.Workbook; }
        }

        #endregion // Public Properties

        #region Internal Properties

        internal WorksheetRegionAddress DateRangeAddress
        {
            get { return _dateRangeAddress; }
        }

        internal Worksheet DateRangeWorksheet
        {
            get { return _dateRangeWS; }
        }

        internal bool IsInitialized
        {
            get { return this.GetBit(BitValues.Isinitialized); }
        }

        internal bool IsRemovedFromCollection
        {
            get { return this.GetBit(BitValues.IsRemovedFromCollection); }
        }

        #endregion // Internal Properties

        #region Public Methods

        /// <summary>
        /// Sets the date range used for display in the sparklines created with this group.
        /// </summary>
        /// <param name="dateRange">The date range address.</param>
        /// <param name="cellReferenceMode">The style used when parsing the dateRange.</param>
        public void SetDateRange(string dateRange, CellReferenceMode? cellReferenceMode = null)
        {
            // With no explicit mode, the workbook's mode is used, which throws when the group is
            // not attached to a workbook.
            CellReferenceMode rcf =
                cellReferenceMode.HasValue ? cellReferenceMode.Value : this.Workbook.CellReferenceMode;

            // The undo flag only decides which branch runs, and both branches currently do the
            // same thing.
            SetDateRangeHelper(dateRange, rcf, this.IsInitialized);
        }

        private void SetDateRangeHelper(string dateRange, CellReferenceMode cellReferenceMode, bool createUndoUnit)
        {
            // Relative references in the date range are resolved against the first sparkline's
            // cell, or against A1 when the group has none.
            int firstSprkLocationRow = 0;
            short firstSprkLocationColumn = 0;
            if (this.Sparklines.Count > 0)
            {
                Sparkline firstSparkline = this.Sparklines[0];
                WorksheetRegion sprkLoc = firstSparkline.Location;
                // Location can be null when the first sparkline's location is invalid, and this
                // line then throws.
                firstSprkLocationRow = sprkLoc.FirstRow;
                firstSprkLocationColumn =  sprkLoc.FirstColumnInternal;
            }

            Formula refFormula = null;
            WorksheetRegion dateRangeWR = null;
            Worksheet dateRangeWorksheet = null;
            // A null or empty string clears the date range: the formula and region stay null and
            // fall through to the assignments below.
            if (!string.IsNullOrEmpty(dateRange))
            {
                List<Tuple<Worksheet, WorksheetRegionAddress, string>> stringToTupleList
                    = new List<Tuple<Worksheet, WorksheetRegionAddress, string>>();

                refFormula = Utilities.ParseRegionAddressAsFormula(dateRange, this.Worksheet,
                                                               firstSprkLocationRow, firstSprkLocationColumn,
                                                               cellReferenceMode, "dateRange", "LE_InvalidRegion",
                                                               stringToTupleList, null, FormulaType.Formula);

                // More than one region is rejected, while an input that parses to no region leaves
                // the current date range unchanged.
                if (refFormula == null || (stringToTupleList.Count > 1))
                {
                    throw new ArgumentException(Utilities.GetString("LE_InvalidRegion"), "dateRange");
                }
                else if (stringToTupleList.Count == 0)
                {
                    return;
                }

                //A region in a different worksheet may not have a valid address
                //so we can't just use the cachedregion key.
                dateRangeWorksheet = stringToTupleList[0].Item1;
                // The cached region is taken from the referenced worksheet; with no worksheet the
                // region is null and the address is stored as invalid.
                dateRangeWR = dateRangeWorksheet != null ? dateRangeWorksheet.GetCachedRegion(stringToTupleList[0].Item2) : null;
            }

            // A freshly parsed formula is a new object, so this early exit is hit mainly when both
            // are null, for example clearing an already empty range.
            if (object.ReferenceEquals(refFormula, _dateRangeFormula))
                return;

            if (createUndoUnit == false)
            {
                _dateRangeWS = dateRangeWR != null ? dateRangeWR.Worksheet : null;
                _dateRangeAddress = dateRangeWR != null ? dateRangeWR.Address : WorksheetRegionAddress.InvalidReference;
                _dateRangeFormula = refFormula;

                this.RaisePropertyChangedNotification("DateRange");
            }
            else
            {
                _dateRangeWS = dateRangeWR != null ? dateRangeWR.Worksheet : null;
                _dateRangeAddress = dateRangeWR != null ? dateRangeWR.Address : WorksheetRegionAddress.InvalidReference;
                _dateRangeFormula = refFormula;

                this.RaisePropertyChangedNotification("DateRange");
            }
        }

        #endregion // Public Methods

        #region Internal Methods

        /// <summary>
        /// This sets only the region; an existing formula is kept unless the region is null, in
        /// which case the formula is cleared too.
        /// </summary>
        internal void InitializeDateRegion(WorksheetRegion region)
        {
            _dateRangeWS = region != null ? region.Worksheet : null;
            _dateRangeAddress = region != null ? region.Address : WorksheetRegionAddress.InvalidReference;

            if (region == null)
                _dateRangeFormula = null;
        }

        /// <summary>
        /// There is no way to clear this bit here; once set, later edits raise notifications and
        /// use the notifying paths.
        /// </summary>
        internal void OnInitialized()
        {
            this.SetBit(BitValues.Isinitialized, true);
        }

        internal void NotifyWorkbookOnSparklineChanged()
        {
        }

        /// <summary>
        /// The address is assigned first and then overwritten by the re-parse when a formula is
        /// given; an empty formula keeps the new address and clears the formula.
        /// </summary>
        internal void ResetDateRange(string formula, WorksheetRegionAddress newAddress)
        {
            _dateRangeAddress = newAddress;
            if (string.IsNullOrEmpty(formula))
            {
                _dateRangeFormula = null;
                return;
            }

            // The formula is always parsed in A1 style, whatever the workbook's reference mode is.
            SetDateRangeHelper(formula, CellReferenceMode.A1, false);
        }

        #endregion // Internal Methods

        #region Private/Internal Methods

        private bool GetBit(BitValues val)
        {
            // Returns true only when every bit in val is set, which matters if a combined mask is
            // ever passed in.
            return (_bits & val) == val;
        }

        internal void RaisePropertyChangedNotification(string propname)
        {
        }

        private void SetBit(BitValues bit, bool val)
        {
            if (val)
                _bits |= bit;
            else
                _bits &= ~bit;
        }

        /// <summary>
        /// propId is accepted to match SetColorProperty but is not used here.
        /// </summary>
        private void SetBooleanProperty(int propId, BitValues propBit, bool value)
        {
            // return out early if no change
            if (value == GetBit(propBit))
                return;

            SetBit(propBit, value);
        }

        private void SetColorProperty(int propId, WorkbookColorInfo newColor, ref WorkbookColorInfo existingColor)
        {
            // This compares references, so an equal but distinct color object still goes through
            // validation and replaces the stored one.
            if (existingColor == newColor)
                return;

            // Null is rejected only when it differs from the current value, but the current value
            // is never null after construction.
            Infragistics.Documents.Core.Utilities.VerifyNotNull(newColor, "color");

            // Automatic colors are refused for every sparkline color property.
            if (newColor.IsAutomatic)
                throw new ArgumentException(Utilities.GetString("LE_AutoColorNotAllowed"));

            existingColor = newColor;
        }

        #endregion // Private/Internal Methods
    }
}
