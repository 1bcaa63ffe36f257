/*
 * Provides shared support for conditions that take threshold points from the values in their
 * regions. It holds an optional single-target formula that decides, per cell, whether the cell is
 * processed. GetResolvedConditionValue turns a ConditionValue into a number: percentages,
 * percentiles and lowest or highest values come from the regions through
 * Utilities.CalculatePercentile, and formulas are evaluated. Each resolved number is cached in the
 * ConditionValue's ComputedValue. Region changes and removal clear cached values through
 * DirtyCachedValues, and setting a formula widens change notification to every cell.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Abstract base that keeps the optional gating formula in _formula and leaves the matching
    /// rule to derived classes.
    /// </summary>
    public abstract class ThresholdConditionBase : ConditionBase
    {
        #region Constants
        // For serialization
        internal const string FormulaPropertyName = "Formula";

        private const int FormulaID = 0;
        #endregion //Constants

        #region Constructors
        // For serialization
        protected ThresholdConditionBase() { }

        internal ThresholdConditionBase(IList<WorksheetRegion> regions, FormatConditionType conditionType)
            : base(regions, conditionType)
        {
        }

        #endregion //Constructors

        #region Base class overrides

        #region HasCrossSheetReference
        /// <summary>
        /// Only the gating formula is checked for references to other sheets.
        /// </summary>
        internal override bool HasCrossSheetReference
        {
            get
            {
                return ConditionBase.HasCrossSheetReferenceHelper(this._formula, this.Worksheet);
            }
        }
        #endregion //HasCrossSheetReference
        #region InitializeFrom

        /// <summary>
        /// Clones the source formula so the copy owns its own formula object, then gives the clone
        /// this condition's target reference. When the source has no formula, this condition's
        /// formula is left as it is.
        /// </summary>
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);

            ThresholdConditionBase typedSource = source as ThresholdConditionBase;

            if (typedSource._formula != null)
                this._formula = this.InitializeTargetReference(typedSource._formula.Clone() as SingleTargetFormula);
        }
        #endregion //InitializeFrom
        #region IterateFormulas

        /// <summary>
        /// Before the callback runs, the formula gets a temporary reference at the first cell of
        /// the first region. Reading Regions[0] requires at least one region.
        /// </summary>
        internal override void IterateFormulas(Action<Worksheet, Formula> callback)
        {
            if (this._formula != null)
            {
                WorksheetRegion region = this.Regions[0];
                TempCellCalcReference tempRef = new TempCellCalcReference(
                    true, this.Worksheet, new WorksheetCellAddress(region.FirstRow, (short)region.FirstColumn));
                this._formula.SetTargetReference(tempRef, this.Workbook, false);
                callback(this.Worksheet, this._formula);
            }
        }
        #endregion //IterateFormulas
        #region NotificationType

        /// <summary>
        /// Without a formula, the result depends only on region values. A formula may refer to any
        /// cell, so every cell change is then reported.
        /// </summary>
        internal override FormatConditionNotificationType NotificationType
        {
            get
            {
                if (this._formula == null)
                    return FormatConditionNotificationType.WhenCellInRegionChanges;
                return FormatConditionNotificationType.WhenAnyCellChanges;
            }
        }
        #endregion //NotificationType

        #region OnCellInRegionChanged

        /// <summary>
        /// Cached thresholds are derived from region values, so any change in the regions clears
        /// them.
        /// </summary>
        internal override void OnCellInRegionChanged()
        {
            DirtyCachedValues();
        }
        #endregion //OnCellInRegionChanged
        #region OnFormulaTargetReferenceChanged

        internal override void OnFormulaTargetReferenceChanged()
        {
            InitializeTargetReference(FormulaInternal);
        }
        #endregion //OnFormulaTargetReferenceChanged
        #region OnRemoved

        /// <summary>
        /// A removed condition also drops its cached values.
        /// </summary>
        internal override void OnRemoved()
        {
            base.OnRemoved();

            DirtyCachedValues();
        }
        #endregion //OnRemoved
        #region RequiresCellReference

        internal override bool RequiresCellReference
        {
            get { return this._formula != null; }
        }
        #endregion //RequiresCellReference
        #region ShiftFormulasImpl

        internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (this._formula != null)
                ShiftFormulaHelper(callback, ThresholdConditionBase.FormulaID, ref this._formula, shiftOperation, operationOverride);

            base.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
        }
        #endregion //ShiftFormulasImpl
        #endregion //Base class overrides

        #region Properties
        #region Formula
        /// <summary>
        /// Gets the formula to use as the threshold value.
        /// </summary>
        public Formula Formula
        {
            get { return this._formula; }
        }

        internal SingleTargetFormula FormulaInternal
        {
            get { return this._formula; }
            set
            {
                if (value != this._formula)
                {
                    // A new formula gets this condition's target reference if it does not have one
                    // yet.
                    if (value != null && value.TargetReference == null)
                        InitializeTargetReference(value);

                    this._formula = value;
                }
            }
        }
        #endregion //Formula
        #endregion //Properties

        #region Methods

        #region Internal

        #region GetResolvedConditionValue
        /// <summary>
        /// Returns the cached ComputedValue when one exists. NaN marks the value as not computed,
        /// so a failed resolution, which stores NaN, is tried again on the next call.
        /// </summary>
        internal double GetResolvedConditionValue(int rowIndex, int columnIndex, ConditionValue conditionValue, RefBase cellRef)
        {
            if (!double.IsNaN(conditionValue.ComputedValue))
                return conditionValue.ComputedValue;

            SingleTargetFormula formula = conditionValue.Formula as SingleTargetFormula;
            if (formula == null)
            {
                FormatConditionValueType valueType = conditionValue.ValueType;
                switch (valueType)
                {
                    case FormatConditionValueType.Number:
                        return conditionValue.Value;
                    // Percentage places the value linearly between the lowest and highest region
                    // values. For example, lowest 10, highest 50 and value 25 give 10 + 40 × 0.25
                    // = 20.
                    case FormatConditionValueType.Percentage:
                        double lowest = this.GetPercentile(conditionValue.Value, FormatConditionValueType.LowestValue);
                        double highest = this.GetPercentile(conditionValue.Value, FormatConditionValueType.HighestValue);
                        if (!double.IsInfinity(lowest) && !double.IsNaN(lowest) && !double.IsInfinity(highest) && !double.IsNaN(highest))
                        {
                            double middle = highest - lowest;
                            double decimalPercentage = conditionValue.Value / 100;
                            double percentage = lowest + middle * decimalPercentage;
                            conditionValue.ComputedValue = percentage;
                            return percentage;
                        }
                        // An infinite or NaN result leaves the switch, and the method then stores
                        // and returns NaN.
                        break;
                    // Percentile treats Value as a percent; the lowest, highest and automatic
                    // types ignore Value and take the region's minimum or maximum.
                    case FormatConditionValueType.Percentile:
                    case FormatConditionValueType.LowestValue:
                    case FormatConditionValueType.HighestValue:
                    case FormatConditionValueType.AutomaticMinimum:
                    case FormatConditionValueType.AutomaticMaximum:
                        double percentile = this.GetPercentile(conditionValue.Value, valueType);
                        // AutomaticMinimum never goes above zero: a region minimum of 5 becomes 0,
                        // while a minimum of -3 stays -3.
                        if (percentile > 0 && valueType == FormatConditionValueType.AutomaticMinimum)
                            percentile = 0;
                        if (!double.IsInfinity(percentile) && !double.IsNaN(percentile))
                        {
                            conditionValue.ComputedValue = percentile;
                            return percentile;
                        }
                        break;
                }
            }

            if (formula != null)
            {
                // The formula value comes from GetScalarFromFormula and is cached only when it is
                // a number.
                double value = this.GetScalarFromFormula(formula, rowIndex, columnIndex, ref cellRef);
                if (!double.IsNaN(value))
                {
                    conditionValue.ComputedValue = value;
                    return value;
                }
            }

            conditionValue.ComputedValue = double.NaN;
            return conditionValue.ComputedValue;
        }
        #endregion //GetResolvedConditionValue
        #region GetPercentile
        /// <summary>
        /// Maps a value type to a fraction of the region values. Percentile uses cellValue / 100
        /// clamped to 0 to 1, so 150 becomes 1; the highest types use 1 and the lowest types use 0.
        /// Any other type returns negative infinity without reading the regions.
        /// </summary>
        internal double GetPercentile(double cellValue, FormatConditionValueType valueType)
        {
            double percentile = 0;
            switch (valueType)
            {
                case FormatConditionValueType.Percentile:
                    percentile = Math.Min(1, Math.Max(0, cellValue / 100));
                    break;
                case FormatConditionValueType.HighestValue:
                case FormatConditionValueType.AutomaticMaximum:
                    percentile = 1;
                    break;
                case FormatConditionValueType.LowestValue:
                case FormatConditionValueType.AutomaticMinimum:
                    percentile = 0;
                    break;
                default:
                    return double.NegativeInfinity;
            }

            return Utilities.CalculatePercentile(this.Workbook, percentile, this.Regions);
        }
        #endregion //GetPercentile

        #endregion //Internal

        #region Public

        #region SetFormula

        /// <summary>
        /// Sets the target formula.
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="cellReferenceMode">Determines if <see cref="Worksheet.ReferenceMode"/> should be overridden. If null,
        /// then the Worksheet's <see cref="Worksheet.ReferenceMode"/> property will be used.</param>
        public void SetFormula(string formula, CellReferenceMode? cellReferenceMode = null)
        {
            // Parses the text as a single-target formula, optionally with a forced reference mode,
            // and stores it through FormulaInternal.
            FormulaInternal = ParseSingleTargetFormula(formula, cellReferenceMode);
        }
        #endregion //SetFormula

        #endregion //Public

        #region Private

        #region ShouldProcessCell
        /// <summary>
        /// A cell is processed when there is no formula or no cell reference. Otherwise the formula
        /// is evaluated for that cell and its result must count as true under the workbook culture.
        /// </summary>
        internal bool ShouldProcessCell(RefBase cellRef)
        {
            if (this._formula != null && cellRef != null)
            {
                ExcelCalcValue value = this._formula.EvaluateHelper(this.Workbook, cellRef, false);
                return value.IsTrue(this.Workbook.CultureResolved);
            }
            return true;

        }
        #endregion //ShouldProcessCell
        #region SetFormulaInternal
        /// <summary>
        /// Stores the formula directly, without the target-reference setup that FormulaInternal
        /// performs.
        /// </summary>
        internal void SetFormulaInternal(SingleTargetFormula value)
        {
            _formula = value;
        }
        #endregion //SetFormulaInternal

        #endregion //Private

        #endregion //Methods

        #region Private Members
        /// <summary>
        /// The optional gating formula, read by ShouldProcessCell. It also decides notification
        /// type, cross-sheet checks and whether a cell reference is required.
        /// </summary>
        private SingleTargetFormula _formula;

        #endregion //Private Members
    }
}
