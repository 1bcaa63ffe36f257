/*
 * Lays out a data bar for one cell and holds the settings that shape it. MeetsCriteria reads the
 * cell's number, resolves the min and max points for that cell, clamps the number into their span
 * and converts it to an axis position and two bar edges as fractions of cell width, chosen by
 * AxisPosition and the fill-percent limits. The points are ConditionValue objects created on first
 * read and wired back through OnConditionValuePropertyChanged and ValidateValueType, which keeps
 * the max point off the lowest and minimum types and the min point off the highest and maximum
 * ones. Within this class, only point and negative-format changes raise notifications, and not
 * while the workbook loads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

using Infragistics.Documents.Excel.Serialization;
#pragma warning disable 108, 114, 108114

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents a condition which displays a bar, based on cell value.
    /// </summary>
    /*
     *  Constraints:
     *      Max Value Type must not be LowestValue or AutomaticMinimum
     *      Min value Type must not be HighestValue or AutomaticMaximum
     */
    public sealed class DataBarConditionalFormat : ThresholdConditionBase
    {
        #region Private Member Variables

        private WorkbookColorInfo _axisColor;
        private DataBarAxisPosition _axisPosition;
        private WorkbookColorInfo _barBorderColor;
        private WorkbookColorInfo _barColor;
        private DataBarFillType _barFillType;
        private DataBarDirection _direction;
        /// <summary>
        /// Both points stay null until their getters or InitializeFrom create them, so code that
        /// must not create them reads these fields directly, as SerializeAsX14,
        /// HasCrossSheetReference and IterateFormulas do.
        /// </summary>
        private ConditionValue _maxPoint;
        private ConditionValue _minPoint;
        /// <summary>
        /// Created by the NegativeBarFormat getter or copied in InitializeFrom; while null,
        /// SerializeAsX14 treats the negative settings as absent.
        /// </summary>
        private NegativeBarFormat _negativeBarFormat;
        /// <summary>
        /// Stored as given; MeetsCriteria clamps both fill percents to 0..100 and swaps them when
        /// the minimum exceeds the maximum.
        /// </summary>
        private int _fillPercentMax;
        private int _fillPercentMin;
        private bool _showValue;
        private bool _showBorder;

        #endregion //Member Variables

        #region Constants
        internal const string AxisColorPropertyName = @"AxisColor";
        internal const string AxisPositionPropertyName = @"AxisPosition";
        internal const string BarBorderColorPropertyName = @"BarBorderColor";
        internal const string BarColorPropertyName = @"BarColor";
        internal const string BarFillTypePropertyName = @"BarFillType";
        internal const string DirectionPropertyName = @"Direction";
        internal const string MinPointPropertyName = @"MinPoint";
        internal const string MaxPointPropertyName = @"MaxPoint";
        internal const string NegativeBarFormatPropertyName = @"NegativeBarFormat";
        internal const string FillPercentMaxPropertyName = @"FillPercentMax";
        internal const string FillPercentMinPropertyName = @"FillPercentMin";
        internal const string ShowValuePropertyName = @"ShowValue";
        internal const string ShowBorderPropertyName = @"ShowBorder";

        internal const int FillPercentMinDefaultValue = 0;
        /// <summary>
        /// This constant is also the 100 in MeetsCriteria's layout arithmetic, so changing it moves
        /// the clamp and the Midpoint margins as well.
        /// </summary>
        internal const int FillPercentMaxDefaultValue = 100;

        /// <summary>
        /// Shared by every instance and returned by BarColorResolved when BarColor is null.
        /// </summary>
        private static readonly WorkbookColorInfo _defaultBarColor = new WorkbookColorInfo(Utilities.ColorFromArgb(99, 142, 198));
        private static readonly WorkbookColorInfo _defaultBarBorderColor = new WorkbookColorInfo(Utilities.ColorFromArgb(0, 0, 0), true);

        #endregion //Constants

        #region Constructor

        /// <summary>
        /// Used only by CreateInstance; the fields keep type defaults here, so both fill percents
        /// are 0 and ShowValue is false until values are copied in.
        /// </summary>
        private DataBarConditionalFormat() { }

        /// <summary>
        /// Sets the documented defaults: fill from 0 to 100 percent, value text shown and no
        /// border.
        /// </summary>
        internal DataBarConditionalFormat(IList<WorksheetRegion> regions)
            : base(regions, FormatConditionType.DataBar)
        {
            this._fillPercentMin = FillPercentMinDefaultValue;
            this._fillPercentMax = FillPercentMaxDefaultValue;
            this._showValue = true;
            this._showBorder = false;
        }

        #endregion //Constructor

        #region Base class overrides

        internal override ConditionBase CreateInstance()
        {
            return new DataBarConditionalFormat();
        }

        internal override void DirtyCachedValues()
        {
            // Resets each existing point's ComputedValue to NaN; points that were never created
            // are not created here.
            this.ClearCache();
        }

        /// <summary>
        /// A missing or non-data-bar source gives a null reference here. The min and max points and
        /// the negative format are cloned, so the copy owns its own.
        /// With keepSourceFormatting set, colours are resolved against this workbook so they
        /// survive a move between workbooks.
        /// </summary>
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);
            DataBarConditionalFormat s = source as DataBarConditionalFormat;

            this._axisColor = keepSourceFormatting && s._axisColor != null ? s._axisColor.ToResolved(this.Workbook) : s._axisColor;
            this._axisPosition = s._axisPosition;
            this._barBorderColor = keepSourceFormatting && s._barBorderColor != null ? s._barBorderColor.ToResolved(this.Workbook) : s._barBorderColor;
            this._barColor = keepSourceFormatting && s._barColor != null ? s._barColor.ToResolved(this.Workbook) : s._barColor;
            this._barFillType = s._barFillType;
            this._direction = s._direction;
            this._fillPercentMax = s._fillPercentMax;
            this._fillPercentMin = s._fillPercentMin;
            // Clone copies the formula and value info without running ValidateValueType, and binds
            // the callbacks to this instance, so later changes to the copy report here and not to
            // the source.
            this._maxPoint = s._maxPoint != null ? s._maxPoint.Clone(this, OnConditionValuePropertyChanged, ValidateValueType) : null;
            this._minPoint = s._minPoint != null ? s._minPoint.Clone(this, OnConditionValuePropertyChanged, ValidateValueType) : null;
            this._showBorder = s._showBorder;
            this._showValue = s._showValue;
            // When the source has no negative format, any format this object already holds is
            // kept.
            if (s._negativeBarFormat != null)
            {
                this._negativeBarFormat = s._negativeBarFormat.Clone(this, keepSourceFormatting);
            }
        }

        internal override void IterateFormulas(Action<Worksheet, Formula> callback)
        {
            // Visits the base formulas first, then the max point, then the min point; a point
            // without a formula, or never created, is skipped.
            base.IterateFormulas(callback);
            if (_maxPoint != null && _maxPoint.Formula != null)
            {
                callback(this.Worksheet, _maxPoint.Formula);
            }
            if (_minPoint != null && _minPoint.Formula != null)
            {
                callback(this.Worksheet, _minPoint.Formula);
            }
        }

        internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            // Each point shifts its own formula in place and reports a change to callback with the
            // formula's previous A1 text; the base formulas are shifted last.
            if (_maxPoint != null)
            {
                ((ISupportFormulaShifts)_maxPoint).ShiftFormulas(callback, shiftOperation, operationOverride);
            }

            if (_minPoint != null)
            {
                ((ISupportFormulaShifts)_minPoint).ShiftFormulas(callback, shiftOperation, operationOverride);
            }
            base.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
        }

        #endregion //Base class overrides

        #region Public Properties

        /// <summary>
        /// Gets or sets the color of the axis.
        /// </summary>
        /// <value>A <see cref="WorkbookColorInfo"/>.</value>
        public WorkbookColorInfo AxisColor
        {
            get { return _axisColor; }
            // Like the other plain setters in this class, this only stores the value: nothing is
            // validated and no notification is raised, and the next call to MeetsCriteria reads
            // the new value.
            set
            {
                if (value != _axisColor)
                {
                    _axisColor = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the position of the axis.
        /// </summary>
        /// <value>The position value comes from the <see cref="DataBarAxisPosition"/> enumeration.</value>
        public DataBarAxisPosition AxisPosition
        {
            get { return _axisPosition; }
            set
            {
                if (value != _axisPosition)
                {
                    _axisPosition = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the bar.
        /// </summary>
        /// <value>A <see cref="WorkbookColorInfo"/>.</value>
        public WorkbookColorInfo BarColor
        {
            get { return _barColor; }
            set
            {
                if (value != _barColor)
                {
                    _barColor = value;
                }
            }
        }

        /// <summary>
        /// MeetsCriteria uses this colour for bars of cells whose own value is not negative.
        /// </summary>
        internal WorkbookColorInfo BarColorResolved
        {
            get
            {
                if (_barColor != null)
                {
                    return _barColor;
                }
                else
                {
                    return DataBarConditionalFormat._defaultBarColor;
                }
            }
        }

        /// <summary>
        /// Gets or sets the border color of the bar.
        /// </summary>
        /// <value>A <see cref="WorkbookColorInfo"/>.</value>
        public WorkbookColorInfo BarBorderColor
        {
            get { return _barBorderColor; }
            set
            {
                if (value != _barBorderColor)
                {
                    _barBorderColor = value;
                }
            }
        }

        /// <summary>
        /// Read by MeetsCriteria only when ShowBorder is true and the cell value is not negative.
        /// </summary>
        internal WorkbookColorInfo BarBorderColorResolved
        {
            get
            {
                if (_barBorderColor != null)
                {
                    return _barBorderColor;
                }
                else
                {
                    return DataBarConditionalFormat.DefaultBarBorderColor;
                }
            }
        }

        internal static WorkbookColorInfo DefaultBarBorderColor
        {
            get
            {
                return DataBarConditionalFormat._defaultBarBorderColor;
            }
        }

        /// <summary>
        /// Gets or sets the fill of the bar.
        /// </summary>
        /// <value>The fill value comes from the <see cref="DataBarFillType"/> enumeration.</value>
        public DataBarFillType BarFillType
        {
            get { return _barFillType; }
            set
            {
                if (value != _barFillType)
                {
                    _barFillType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the direction of the bar.
        /// </summary>
        /// <value>The direction value comes from the <see cref="DataBarDirection"/> enumeration.</value>
        public DataBarDirection Direction
        {
            get { return _direction; }
            set
            {
                if (value != _direction)
                {
                    _direction = value;
                }
            }
        }

        /// <summary>
        /// Gets the maximum point used to calculate the length of the bar.
        /// </summary>
        /// <value>A <see cref="ConditionValue"/> that represents the maximum point.</value>
        public ConditionValue MaxPoint
        {
            get
            {
                if (_maxPoint == null)
                {
                    // The field must be assigned before InitializeValue runs, because the
                    // validation callback identifies the max point by comparing the sender with
                    // _maxPoint; without that, AutomaticMaximum would be checked under the
                    // min-point rules and rejected.
                    _maxPoint = new ConditionValue(this, OnConditionValuePropertyChanged, ValidateValueType);
                    // InitializeValue stores the type without raising a notification, so creating
                    // the point on first read reports no change.
                    _maxPoint.InitializeValue(FormatConditionValueType.AutomaticMaximum);
                }

                return _maxPoint;
            }
        }

        /// <summary>
        /// Gets the minimum point used to calculate the length of the bar.
        /// </summary>
        /// <value>A <see cref="ConditionValue"/> that represents the minimum point.</value>
        public ConditionValue MinPoint
        {
            get
            {
                if (_minPoint == null)
                {
                    _minPoint = new ConditionValue(this, OnConditionValuePropertyChanged, ValidateValueType);
                    // AutomaticMinimum passes validation because any sender other than _maxPoint
                    // is checked under the min-point rules.
                    _minPoint.InitializeValue(FormatConditionValueType.AutomaticMinimum);
                }

                return _minPoint;
            }
        }

        /// <summary>
        /// Gets a <see cref="NegativeBarFormat"/> object used to configure formatting options of the databar when a negative value is evaluated.
        /// </summary>
        /// <value>A <see cref="NegativeBarFormat"/>.</value>
        public NegativeBarFormat NegativeBarFormat
        {
            get
            {
                if (_negativeBarFormat == null)
                {
                    // Its changes come back through OnNegativeBarFormatPropertyChanged, which
                    // prefixes them with this property's name.
                    _negativeBarFormat = new NegativeBarFormat(this, OnNegativeBarFormatPropertyChanged);
                }

                return _negativeBarFormat;
            }
        }

        /// <summary>
        /// Gets or sets the maximum percent of available bar length (cell width) to fill. Default value is <b>100</b>.
        /// </summary>
        /// <value>A <see cref="System.Int32"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">Value is not in the range 0 to 100.</exception>
        public int FillPercentMax
        {
            get { return _fillPercentMax; }
            set
            {
                if (value != _fillPercentMax)
                {
                    // The range check runs only when the value changes, and nothing here compares
                    // it with FillPercentMin; a minimum above the maximum is accepted and swapped
                    // during evaluation.
                    ValidatePercentValue(value, FillPercentMaxPropertyName);

                    _fillPercentMax = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum percent of available bar length (cell width) to fill. Default value is <b>0</b>.
        /// </summary>
        /// <value>A <see cref="System.Int32"/>.</value>
        /// <exception cref="ArgumentOutOfRangeException">Value is not in the range 0 to 100.</exception>
        public int FillPercentMin
        {
            get { return _fillPercentMin; }
            set
            {
                if (value != _fillPercentMin)
                {
                    // As with FillPercentMax, only the 0..100 range is checked here, not the order
                    // of the two values.
                    ValidatePercentValue(value, FillPercentMinPropertyName);

                    _fillPercentMin = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the border of the bar.
        /// </summary>
        /// <value>A <see cref="System.Boolean"/>.</value>
        public bool ShowBorder
        {
            get { return _showBorder; }
            set
            {
                if (value != _showBorder)
                {
                    // When this is false, MeetsCriteria passes a null outline colour whatever the
                    // border colours are.
                    _showBorder = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the cell's value and bar, or just the value. Default value is <b>true</b>.
        /// </summary>
        /// <value>A <see cref="System.Boolean"/>.</value>
        public bool ShowValue
        {
            get { return _showValue; }
            set
            {
                if (value != _showValue)
                {
                    // Passed unchanged into each CellDataBarInfo that MeetsCriteria builds.
                    _showValue = value;
                }
            }
        } 

        #endregion //Public Properties

        #region Methods

        /// <summary>
        /// Reads the point fields rather than the getters, so a point that does not exist yet
        /// counts as having no formula and is not created.
        /// </summary>
        internal override bool HasCrossSheetReference
        {
            get
            {
                if (base.HasCrossSheetReference)
                {
                    return true;
                }

                Formula minPointFormula = _minPoint != null ? _minPoint.Formula : null;
                Formula maxPointFormula = _maxPoint != null ? _maxPoint.Formula : null;

                return HasCrossSheetReferenceHelper(minPointFormula, this.Worksheet) ||
                       HasCrossSheetReferenceHelper(maxPointFormula, this.Worksheet);
            }
        }

        internal bool SerializeAsX14
        {
            // Returns true as soon as any setting differs from the defaults in the checks below. A
            // point created through its getter starts as AutomaticMinimum or AutomaticMaximum, so
            // once MinPoint or MaxPoint has been read, which MeetsCriteria also does, this returns
            // true.
            get
            {
                if (this.HasCrossSheetReference || this.Formula != null)
                {
                    return true;
                }

                // A min point that was never created passes this check; only an existing point of
                // another type forces true.
                if (_minPoint != null && _minPoint.ValueType != FormatConditionValueType.LowestValue)
                {
                    return true;
                }

                if (_maxPoint != null && _maxPoint.ValueType != FormatConditionValueType.HighestValue)
                {
                    return true;
                }

                if (this._barFillType != DataBarFillType.Gradient)
                {
                    return true;
                }

                if (this._barBorderColor != null)
                {
                    return true;
                }

                if (this._axisPosition != DataBarAxisPosition.Automatic)
                {
                    return true;
                }

                // Read from the field so that this check does not create a negative format.
                var negativeBarFormat = this._negativeBarFormat;
                if (negativeBarFormat != null && negativeBarFormat.ShouldSerialize())
                {
                    return true;
                }

                return false;
            }
        }

        internal void ClearCache()
        {
            if (_minPoint != null)
            {
                _minPoint.ClearCache();
            }

            if (_maxPoint != null)
            {
                _maxPoint.ClearCache();
            }
        }

        internal void OnNegativeBarFormatPropertyChanged(string propertyName)
        {
            Workbook wb = this.Workbook;
            // Changes are dropped while there is no workbook or it is loading; otherwise the name
            // becomes NegativeBarFormat, a dot and the inner property name.
            if (wb != null && !wb.IsLoading)
            {
                string propname = string.Format("{0}.{1}", NegativeBarFormatPropertyName, propertyName);
                this.RaisePropertyChangedNotification(propname);
            }
        }

        internal void OnConditionValuePropertyChanged(ConditionValue sender, string propertyName)
        {
            Workbook wb = this.Workbook;
            if (wb != null && !wb.IsLoading)
            {
                string prefix = null;
                // The sender is matched by reference to choose the prefix, giving names such as
                // MaxPoint.Value or MinPoint.ValueType; a sender that is neither point leaves the
                // prefix empty, so the name starts with the dot.
                if (sender == this._maxPoint)
                {
                    prefix = MaxPointPropertyName;
                }
                else if (sender == this._minPoint)
                {
                    prefix = MinPointPropertyName;
                }

                string propname = string.Format("{0}.{1}", prefix, propertyName);
                this.RaisePropertyChangedNotification(propname);                
            }
        }

        /// <summary>
        /// SetValueHelper calls this before storing anything, so a type rejected through SetValue
        /// leaves the point's stored value and type as they were. Number, Percentage, Percentile
        /// and Formula pass for either point.
        /// </summary>
        private void ValidateValueType(ConditionValue sender, double value, FormatConditionValueType valueType)
        {
            bool isMaxPoint = sender == _maxPoint;

            bool isInvalid = false;
            if (isMaxPoint && (valueType == FormatConditionValueType.LowestValue || valueType == FormatConditionValueType.AutomaticMinimum))
            {
                isInvalid = true;
            }
            else if (!isMaxPoint && (valueType == FormatConditionValueType.HighestValue || valueType == FormatConditionValueType.AutomaticMaximum))
            {
                isInvalid = true;
            }

            if (isInvalid)
            {
                throw new ArgumentException(Utilities.GetString("LE_InvalidValueType", valueType));
            }
        }

        /// <summary>
        /// Returns NoMatch when the cell is skipped or when its value or either endpoint resolves
        /// to NaN; every other path returns a match carrying a CellDataBarInfo.
        /// </summary>
        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            // Cells that ShouldProcessCell rejects get NoMatch before any value is read or any
            // point is created.
            if (!ShouldProcessCell(cellRef))
            {
                return ConditionMatchResult.NoMatch;
            }

            // Step 1- Get the value of the cell to test
            double val = ConditionBase.GetCellValueForComparison(this.Workbook, cellValue, cellRef, null);

            // A cell whose comparison value is NaN gets no bar at all.
            if (double.IsNaN(val))
            {
                return ConditionMatchResult.NoMatch;
            }

            // Endpoints are resolved for each cell through the points' getters, which create the
            // points with Automatic types if they do not exist yet.
            double minValueResolved = GetResolvedConditionValue(rowIndex, columnIndex, this.MinPoint, cellRef);
            double maxValueResolved = GetResolvedConditionValue(rowIndex, columnIndex, this.MaxPoint, cellRef);

            if (double.IsNaN(minValueResolved) || double.IsNaN(maxValueResolved))
            {
                return ConditionMatchResult.NoMatch;
            }

            // Both fill percents are clamped to 0..100; a minimum of 80 and a maximum of 30, which
            // the setters allow, become 30 and 80 after the swap below.
            int fillPercentMinAdjusted = Math.Max(0, Math.Min(FillPercentMaxDefaultValue, this.FillPercentMin));
            int fillPercentMaxAdjusted = Math.Min(FillPercentMaxDefaultValue, Math.Max(0, this.FillPercentMax));

            // Check that max and min.. if they are invalid then flip them
            if (fillPercentMinAdjusted > fillPercentMaxAdjusted)
            {
                int temp = fillPercentMinAdjusted;
                fillPercentMinAdjusted = fillPercentMaxAdjusted;
                fillPercentMaxAdjusted = temp;
            }

            // The sign is taken before clamping, so colours follow the cell's own value: with a
            // min of 0, a value of -3 is drawn at 0 but still uses the negative colours. The
            // branches below test the clamped value.
            bool isNegative = val < 0;

            WorkbookColorInfo fillColor = isNegative ? this.NegativeBarFormat.BarColorResolved : this.BarColorResolved;
            WorkbookColorInfo outlineColor = (this.ShowBorder == false) ? null : isNegative ? this.NegativeBarFormat.BarBorderColorResolved : this.BarBorderColorResolved;

            // With a min of 0 and a max of 10, a value of 15 is drawn as 10 and -2 as 0, so the
            // layout below never exceeds the span.
            if (val < minValueResolved)
            {
                // treat it as at the min.
                val = minValueResolved;
            }
            else if (val > maxValueResolved)
            {
                // treat it as at the max.
                val = maxValueResolved;
            }

            // barActual is the axis position as a fraction of cell width, or NaN when no axis is
            // drawn; barLeft and barWidth are the bar's two edges in the same units.
            double barActual;
            double barLeft;
            double barWidth;

            // After clamping, the value equals both endpoints, so only the axis choice and the
            // sign of the endpoints decide the layout.
            if (minValueResolved == maxValueResolved)
            {
                if (this.AxisPosition == DataBarAxisPosition.None ||
                    (this.AxisPosition == DataBarAxisPosition.Automatic && minValueResolved > 0))
                {
                    // a special case... if min and max are equal (and equal val) then the bar is drawn
                    // halfway between the min and max fill if the min is >  0 and the axis is not specified
                    barActual = double.NaN;
                    barLeft = 0;
                    // The halving is integer division: fill 0..100 gives 0.5 and fill 10..90 gives
                    // 0.5, but fill 0..99 gives 49 / 100 = 0.49.
                    barWidth = ((fillPercentMaxAdjusted - fillPercentMinAdjusted) / 2 + fillPercentMinAdjusted) / 100.0;
                }
                // if the min and max and val are 0 then render the middle-d axis
                else if (minValueResolved == 0)
                {
                    //force it to be displayed; on the axis line with a width != 0;
                    barActual = .5;
                    barLeft = barActual;
                    // With FillPercentMin 20 the bar runs from 0.5 to 0.6, so a zero value still
                    // shows a sliver beside the axis.
                    barWidth = barLeft + (fillPercentMinAdjusted / 100.0 / 2);
                }
                else if (this.AxisPosition == DataBarAxisPosition.Midpoint)
                {
                    // if the min and max and val are != 0 then render the middle-d axis
                    barActual = .5;
                    if (val < 0)
                    {
                        // With FillPercentMax 80 the margin is 0.1, so a negative bar runs from
                        // 0.1 to the axis at 0.5.
                        barLeft = (FillPercentMaxDefaultValue - fillPercentMaxAdjusted) / 200.0;
                        barWidth = barActual;
                    }
                    else
                    {
                        barLeft = barActual;
                        // With the same FillPercentMax of 80, a positive bar runs from the axis at
                        // 0.5 to 0.9.
                        barWidth = 1 - ((FillPercentMaxDefaultValue - fillPercentMaxAdjusted) / 200.0);
                    }
                }
                else // DataBarAxisPosition.Automatic and minValueResolved < 0
                {
                    // With fill 0..100 the axis sits at 1.0 and the bar runs from 0.5 to 1.0; with
                    // fill 20..100 it starts at 0.4.
                    barActual = fillPercentMaxAdjusted / 100.0;
                    barLeft = (fillPercentMaxAdjusted - fillPercentMinAdjusted) / 200.0;
                    barWidth = barActual;
                }
            }
            else
            {
                switch (this.AxisPosition)
                {
                    case DataBarAxisPosition.Automatic:
                        {
                            if (minValueResolved < 0)
                            {
                                // Half of the share unused above FillPercentMax and half of
                                // FillPercentMin are kept as margins on each side; with fill
                                // 20..80 both are 0.1, leaving 0.6 of the width to divide by the
                                // value span.
                                double fillPercentAvailable = (FillPercentMaxDefaultValue - fillPercentMaxAdjusted) / 200.0;
                                double fillPercentMinMod = fillPercentMinAdjusted / 200.0;
                                // barTotal is the negative part of the span scaled to the usable
                                // width; with min -10, max 30 and fill 0..100 it is 10 / 40 =
                                // 0.25, which also becomes the axis position.
                                double barTotal = (-minValueResolved / (maxValueResolved - minValueResolved)) * (1 - (fillPercentAvailable + fillPercentMinMod) * 2);

                                barActual = barTotal + fillPercentAvailable + fillPercentMinMod;

                                if (val < 0)
                                {
                                    // Continuing that example, a value of -5 is half of the
                                    // negative range, so barLeft is 0.25 - 0.125 = 0.125 and the
                                    // bar runs from 0.125 to the axis at 0.25.
                                    double barLeftPercent = -val / -minValueResolved;
                                    barLeft = barActual - (barLeftPercent * barTotal + fillPercentMinMod);
                                    barWidth = barActual;

                                }
                                else
                                {
                                    // Continuing that example, a value of 15 is half of the max
                                    // and the positive share is 30 / 40 = 0.75, so the bar runs
                                    // from 0.25 to 0.25 + 0.375 = 0.625.
                                    double barWidthPercent = (val / maxValueResolved);
                                    double maxPercent = (maxValueResolved / (maxValueResolved - minValueResolved)) * (1 - (fillPercentAvailable + fillPercentMinMod) * 2);
                                    barLeft = barActual;
                                    barWidth = barActual + (barWidthPercent * maxPercent + fillPercentMinMod);
                                }
                            }
                            else
                            {
                                // A NaN axis position makes the axis colour null below, so no axis
                                // is drawn for an all-positive span.
                                barActual = double.NaN;
                                barLeft = 0;
                                // The min fill is added whole here, as the None axis does. With
                                // min 0, max 10, val 5 and fill 20..100, this gives
                                // 0.4 + 0.2 = 0.6.
                                barWidth = ((val - minValueResolved) / (maxValueResolved - minValueResolved) * ((fillPercentMaxAdjusted - fillPercentMinAdjusted) / 100.0)) + fillPercentMinAdjusted / 100.0;
                            }
                        }
                        break;
                    case DataBarAxisPosition.Midpoint:
                        {
                            // Both sides are scaled by the larger endpoint magnitude, so equal
                            // distances from zero give equal bar lengths on either side of the
                            // centre.
                            barActual = .5;
                            if (val < 0)
                            {
                                // With min -10, max 20 and fill 0..100, a value of -5 gives 5 / 20
                                // = 0.25, so the bar runs from 0.375 to the centre at 0.5.
                                double barLeftPercent = -val / (Math.Max(Math.Abs(minValueResolved), maxValueResolved));
                                barLeft = barActual - (barLeftPercent * barActual * ((fillPercentMaxAdjusted - fillPercentMinAdjusted) / 100.0) +
                                    ((fillPercentMinAdjusted / 100.0) * barActual));
                                barWidth = barActual;

                            }
                            else
                            {
                                // With the same endpoints, a value of 10 gives 10 / 20 = 0.5, so
                                // the bar runs from the centre at 0.5 to 0.75.
                                double barWidthPercent = (val / Math.Max(Math.Max(Math.Abs(minValueResolved), maxValueResolved), 0));
                                barLeft = barActual;
                                barWidth = barActual + (barWidthPercent * barActual * ((fillPercentMaxAdjusted - fillPercentMinAdjusted) / 100.0) +
                                    ((fillPercentMinAdjusted / 100.0) * barActual));
                            }
                        }
                        break;
                    case DataBarAxisPosition.None:
                    default:
                        {
                            // With no axis the bar always starts at the left edge, and its length
                            // grows linearly from FillPercentMin to FillPercentMax across the
                            // span.
                            barActual = double.NaN;
                            barLeft = 0;
                            if (minValueResolved == maxValueResolved)
                            {
                                barWidth = ((fillPercentMaxAdjusted - fillPercentMinAdjusted) / 2 + fillPercentMinAdjusted) / 100.0;
                            }
                            else
                            {
                                // With min 10, max 30, value 25 and fill 10..90, this gives 15 /
                                // 20 × 0.8 + 0.1 = 0.7.
                                barWidth = ((val - minValueResolved) / (maxValueResolved - minValueResolved) * ((fillPercentMaxAdjusted - fillPercentMinAdjusted) / 100.0)) + fillPercentMinAdjusted / 100.0;
                            }
                        }
                        break;
                }
            }

            // AxisColor is passed only when an axis position was computed, so a null colour here
            // means no axis line.
            WorkbookColorInfo axisColor = double.IsNaN(barActual) ? null : this.AxisColor;

            // ShowValue, Direction and BarFillType are passed through unchanged; only the geometry
            // and colours depend on the cell.
            CellDataBarInfo dataBarInfo = new CellDataBarInfo(barActual, barLeft, barWidth, isNegative, this.ShowValue, this.Direction, this.BarFillType, axisColor, fillColor, outlineColor);

            return new ConditionMatchResult(dataBarInfo);
        }

        #endregion //Methods

        #region Helpers

        /// <summary>
        /// Takes a double so that the int fill percents share ConditionBase's range check for
        /// percentage values, which the exception documents as 0 to 100.
        /// </summary>
        private static void ValidatePercentValue(double value, string propertyName)
        {
            if (!ConditionBase.IsPercentageOrPercentileValueInRange(value))
            {
                throw new ArgumentOutOfRangeException(
                    Utilities.GetString("LE_FillPercentInvalid", value, propertyName));
            }
        }

        private void ValidatePercentRange()
        {
            if (this.FillPercentMax <= this.FillPercentMin)
            {
                throw new ArgumentOutOfRangeException(
                    Utilities.GetString("LE_FillPercentRangeInvalid", FillPercentMinPropertyName, FillPercentMaxPropertyName));
            }
        }

       

        #endregion //Helpers
    }
}
