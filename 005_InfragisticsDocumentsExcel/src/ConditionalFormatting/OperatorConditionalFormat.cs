/*
 * Compares each cell value against one or two operand formulas using a relational operator.
 * Callers set the operands through SetOperand1 and SetOperand2, which turn numbers, text and dates
 * into formula text via PrependEqualsSign and parse it into SingleTargetFormula objects held in
 * _operandFormula1 and _operandFormula2. On first use, MeetsCriteria resolves the operator into
 * one or two calc-engine operator functions and evaluates the operand formulas, caching all of
 * these in fields. Changing the operator or either operand calls DirtyCachedValues, which clears
 * those caches so the next evaluation rebuilds them.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Shared;
using System.Globalization;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents a conditional formatting object that applies differential formatting to cells
    /// that match a specific relational operator (such as between, greater then, less then, etc.) to a formula or a constant,
    /// and which by default tests for standard comparisons, but which can also be set to test for date comparisons if desired.
    /// </summary>
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.IConditionalFormattingObject" />
    /// <seealso cref="Infragistics.Documents.Excel.ConditionalFormatting.ConditionalFormatBase" />
    public sealed class OperatorConditionalFormat : ConditionalFormatBase
    {
        #region Constants
        
        // For serialization
        private const int OperatorID = 0;
        /// <summary>
        /// Identifiers passed to ShiftFormulaHelper so the shift callback can tell which operand
        /// formula it is handling.
        /// </summary>
        private const int Operand1ID = 1;
        private const int Operand2ID = 2;
        #endregion //Constants

        #region Constructors

        /// <summary>
        /// Called by CreateInstance to make an empty instance that InitializeFrom then fills.
        /// </summary>
        private OperatorConditionalFormat()
        {
        }

        /// <summary>
        /// Conditions built here are CellValue conditions whose operator defaults to Equal. Both
        /// operands start out null, so MeetsCriteria returns NoMatch until a first operand is set.
        /// </summary>
        internal OperatorConditionalFormat(IList<WorksheetRegion> regions,
            FormatConditionOperator conditionOperator = FormatConditionOperator.Equal)
            : base(regions, FormatConditionType.CellValue)
        {
            _operator = conditionOperator;
        }
        #endregion //Constructors

        #region Base Class Overrides
        /// <summary>
        /// Returns true, telling the base that blank cells can satisfy this condition.
        /// </summary>
        internal override bool CanMatchOnBlanks
        {
            get { return true; }
        }

        #region CreateInstance

        internal override ConditionBase CreateInstance()
        {
            return new OperatorConditionalFormat();
        }
        #endregion //CreateInstance

        #region DirtyCachedValues

        /// <summary>
        /// Clears the resolved operator functions and the evaluated operand values. MeetsCriteria
        /// rebuilds the functions when _operatorFunction1 is null and re-evaluates the operands
        /// when _operandValue1 is null.
        /// </summary>
        internal override void DirtyCachedValues()
        {
            base.DirtyCachedValues();
            this._operatorFunction1 = null;
            this._operatorFunction2 = null;
            this._operandValue1 = null;
            this._operandValue2 = null;
        }
        #endregion //DirtyCachedValues

        #region InitializeFrom

        /// <summary>
        /// Copies the operator and clones each non-null operand formula, so the copy does not share
        /// formula objects with the source; each clone then gets this condition's target reference.
        /// The cached functions and values are not copied and are rebuilt on first evaluation. The
        /// cast result is used without a null check, so source must be an
        /// OperatorConditionalFormat.
        /// </summary>
        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);

            OperatorConditionalFormat typedSource = source as OperatorConditionalFormat;

            this._operator = typedSource._operator;
            if (typedSource._operandFormula1 != null)
                this._operandFormula1 = InitializeTargetReference(typedSource._operandFormula1.Clone() as SingleTargetFormula);
            if (typedSource._operandFormula2 != null)
                this._operandFormula2 = InitializeTargetReference(typedSource._operandFormula2.Clone() as SingleTargetFormula);
        }
        #endregion //InitializeFrom

        #region IterateFormulas

        /// <summary>
        /// Passes each operand formula that is set to the callback, together with this condition's
        /// worksheet, first operand first.
        /// </summary>
        internal override void IterateFormulas(Action<Worksheet, Formula> callback)
        {
            if (this._operandFormula1 != null)
                callback(this.Worksheet, this._operandFormula1);
            if (this._operandFormula2 != null)
                callback(this.Worksheet, this._operandFormula2);
        }
        #endregion //IterateFormulas

        #region MeetsCriteria

        /// <summary>
        /// Without a first operand formula, no cell matches.
        /// </summary>
        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            if (this._operandFormula1 == null)
                return ConditionMatchResult.NoMatch;

            // Maps the public operator to calc operators: Between becomes cell >= op1 and cell <=
            // op2, NotBetween becomes cell < op1 or cell > op2, and every other operator uses a
            // single comparison. An unrecognized operator returns NoMatch before anything is
            // cached, so the switch runs again on the next call.
            if (this._operatorFunction1 == null)
            {
                UltraCalcOperatorFunction o1;
                UltraCalcOperatorFunction? o2 = null;
                switch (this._operator)
                {
                    case FormatConditionOperator.Between:
                        o1 = UltraCalcOperatorFunction.GreaterThanOrEqual;
                        o2 = UltraCalcOperatorFunction.LessThanOrEqual;
                        break;
                    case FormatConditionOperator.NotBetween:
                        o1 = UltraCalcOperatorFunction.LessThan;
                        o2 = UltraCalcOperatorFunction.GreaterThan;
                        break;
                    case FormatConditionOperator.Equal:
                        o1 = UltraCalcOperatorFunction.Equal;
                        break;
                    case FormatConditionOperator.NotEqual:
                        o1 = UltraCalcOperatorFunction.NotEqual;
                        break;
                    case FormatConditionOperator.Greater:
                        o1 = UltraCalcOperatorFunction.GreaterThan;
                        break;
                    case FormatConditionOperator.GreaterEqual:
                        o1 = UltraCalcOperatorFunction.GreaterThanOrEqual;
                        break;
                    case FormatConditionOperator.Less:
                        o1 = UltraCalcOperatorFunction.LessThan;
                        break;
                    case FormatConditionOperator.LessEqual:
                        o1 = UltraCalcOperatorFunction.LessThanOrEqual;
                        break;
                    default:
                        return ConditionMatchResult.NoMatch;
                }
                // The functions come from the workbook's calc engine, so Workbook must be
                // available here. Resetting the operand values forces them to be evaluated again
                // for the new functions.
                this._operatorFunction1 = this.Workbook.CalcEngine.FunctionFactory.GetOperator(o1);
                this._operatorFunction2 = o2.HasValue ? this.Workbook.CalcEngine.FunctionFactory.GetOperator(o2.Value) : null;
                this._operandValue1 = null;
                this._operandValue2 = null;
            }
            // The operands are evaluated on the first call after the caches are cleared, using
            // that call's cellRef. The results are reused for later cells until DirtyCachedValues
            // runs.
            if (this._operandValue1 == null)
            {
                if (this._operatorFunction1 != null)
                    this._operandValue1 = this._operandFormula1.EvaluateHelper(this.Workbook, cellRef, false);
                // The second operand is evaluated only when a second operator function exists,
                // which means Between or NotBetween.
                if (this._operatorFunction2 != null)
                {
                    if (this._operandFormula2 == null)
                        return ConditionMatchResult.NoMatch;
                    this._operandValue2 = this._operandFormula2.EvaluateHelper(this.Workbook, cellRef, false);
                }
            }
            // A missing or error first operand makes every cell fail to match.
            if (this._operandValue1 == null || this._operandValue1.IsError)
                return ConditionMatchResult.NoMatch;

            // The cell value is pushed before the operand, so the operator evaluates cell op
            // operand. For example, Greater with operand 10 and cell 15 evaluates 15 > 10, which
            // is true.
            ExcelCalcNumberStack arguments = new ExcelCalcNumberStack(cellRef, this._operandFormula1);
            ExcelCalcValue value = new ExcelCalcValue(cellValue);
            arguments.Push(value);
            arguments.Push(this._operandValue1);
            _operatorFunction1.PerformEvaluationInternal(arguments, 2);
            var result =arguments.Pop();
            // Any result that is not a boolean falls through to NoMatch.
            if (result.IsBoolean)
            {
                bool b = result.ToBoolean();
                // True only when a second operand formula exists and its value was evaluated.
                bool useOperator2 = _operandFormula2 != null && _operandValue2 != null;
                if (b == true)
                {
                    // A true first test settles single-operator rules, and it settles NotBetween
                    // because the cell is below operand 1. A false first test settles
                    // single-operator rules, and it fails Between because the cell is below
                    // operand 1. Two cases are left for the second comparison: Between after a
                    // true first test and NotBetween after a false one.
                    if (!useOperator2 || _operator == FormatConditionOperator.NotBetween)
                        return ConditionMatchResult.Match;
                }
                else
                {
                    if (!useOperator2 || _operator == FormatConditionOperator.Between)
                        return ConditionMatchResult.NoMatch;
                }
                if (!useOperator2)
                {
                    if (b == false)
                        return ConditionMatchResult.NoMatch;
                    else
                        return ConditionMatchResult.Match;
                }

                // The second comparison reuses the same stack. Between 10 and 20 with cell 15 has
                // passed 15 >= 10 and now checks 15 <= 20, giving Match. NotBetween 10 and 20 with
                // cell 25 failed 25 < 10 and now checks 25 > 20, also giving Match.
                arguments.Push(value);
                arguments.Push(this._operandValue2);
                this._operatorFunction2.PerformEvaluationInternal(arguments, 2);

                ExcelCalcValue retVal = arguments.Pop();
                if (retVal.IsBoolean && retVal.ToBoolean() == true)
                    return ConditionMatchResult.Match;
            }
            return ConditionMatchResult.NoMatch;
        }
        #endregion //MeetsCriteria

        #region OnFormulaTargetReferenceChanged

        /// <summary>
        /// Points both operand formulas at this condition's target reference again after that
        /// reference changes.
        /// </summary>
        internal override void OnFormulaTargetReferenceChanged()
        {
            InitializeTargetReference(Operand1Internal);
            InitializeTargetReference(Operand2Internal);
        }
        #endregion //OnFormulaTargetReferenceChanged

        #region RequiresCellReference

        /// <summary>
        /// A cell reference is needed only when a first operand exists to evaluate for the cell.
        /// </summary>
        internal override bool RequiresCellReference
        {
            get { return this._operandFormula1 != null; }
        }
        #endregion //RequiresCellReference

        #region ShiftFormulasImpl

        /// <summary>
        /// Shifts each operand formula that is set under its own ID, then lets the base shift its
        /// own formulas.
        /// </summary>
        internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (this._operandFormula1 != null)
                ShiftFormulaHelper(callback, OperatorConditionalFormat.Operand1ID, ref this._operandFormula1, shiftOperation, operationOverride);
            if (this._operandFormula2 != null)
                ShiftFormulaHelper(callback, OperatorConditionalFormat.Operand2ID, ref this._operandFormula2, shiftOperation, operationOverride);

            base.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
        }
        #endregion //ShiftFormulasImpl
        #endregion //Base Class Overrides
        #region Properties

        #region Operator
        /// <summary>
        /// Gets/sets the operator.
        /// </summary>
        /// <remarks>Get this property to determine what type of comparison should be performed</remarks>
        public FormatConditionOperator Operator
        {
            get { return this._operator; }
            set
            {
                // Changing the operator clears the cached operator functions, so the new
                // operator takes effect at the next evaluation.
                if (value != this._operator)
                {
                    this._operator = value;
                    this.DirtyCachedValues();
                }
            }
        }
        #endregion //Operator
        #region Operand1
        /// <summary>
        /// Gets the first operand formula.
        /// </summary>
        public Formula Operand1
        {
            get { return this._operandFormula1; }
        }

        /// <summary>
        /// A new formula gets this condition's target reference if it has none. The cached operator
        /// functions and operand values are then cleared, so the next MeetsCriteria call evaluates
        /// the new formula.
        /// </summary>
        internal SingleTargetFormula Operand1Internal
        {
            get { return this._operandFormula1; }
            set
            {
                if (value != this._operandFormula1)
                {
                    if (value != null && value.TargetReference == null)
                        InitializeTargetReference(value);

                    this._operandFormula1 = value;
                    this.DirtyCachedValues();
                }
            }
        }
        #endregion //Operand1
        #region Operand2
        /// <summary>
        /// Gets the second operand formula to be used with the <see cref="Operator"/> value of <see cref="FormatConditionOperator.Between"/> and <see cref="FormatConditionOperator.NotBetween"/>
        /// </summary>
        public Formula Operand2
        {
            get { return this._operandFormula2; }
        }

        /// <summary>
        /// Follows the same rules as Operand1Internal; only Between and NotBetween read this
        /// operand.
        /// </summary>
        internal SingleTargetFormula Operand2Internal
        {
            get { return this._operandFormula2; }
            set
            {
                if (value != this._operandFormula2)
                {
                    if (value != null && value.TargetReference == null)
                        InitializeTargetReference(value);

                    this._operandFormula2 = value;
                    this.DirtyCachedValues();
                }
            }
        }
        #endregion //Operand2
        #endregion //Properties

        #region Methods 

        #region Public

        #region DateTimeToExcelDateString
        /// <summary>
        /// Converts the date to an Excel serial number through ExcelCalcValue.DateTimeToExcelDate,
        /// formats it in the workbook culture and passes it through PrependEqualsSign. If no serial
        /// number can be produced, it throws ArgumentOutOfRangeException.
        /// </summary>
        private static string DateTimeToExcelDateString(DateTime value, Workbook wb)
        {
            double? excelDate = ExcelCalcValue.DateTimeToExcelDate(wb, value);
            if (excelDate == null)
                throw new ArgumentOutOfRangeException("value");

            string retVal = excelDate.Value.ToString(GetCulture(wb));

            retVal = FormulaConditionalFormat.PrependEqualsSign(retVal);
            return retVal;
        }
        #endregion //DateTimeToExcelDateString

        #region GetCulture
        /// <summary>
        /// Uses the current culture when the condition has no workbook.
        /// </summary>
        private static CultureInfo GetCulture(Workbook wb)
        {
            if (wb == null)
                return Utilities.CurrentCulture;

            return wb.CultureResolved;
        }
        #endregion //GetCulture

        #region SetOperand1Formula
        /// <summary/>
        public void SetOperand1Formula(string formula, CellReferenceMode? cellReferenceMode = null)
        {
            // Parses the text as a single-target formula, optionally with a forced reference mode,
            // and stores it through Operand1Internal, which clears the caches.
            Operand1Internal = ParseSingleTargetFormula(formula, cellReferenceMode);
        }
        #endregion //SetOperand1Formula

        #region SetOperand2Formula
        /// <summary/>
        public void SetOperand2Formula(string formula, CellReferenceMode? cellReferenceMode = null)
        {
            Operand2Internal = ParseSingleTargetFormula(formula, cellReferenceMode);
        }
        #endregion //SetOperand2Formula

        #region SetOperand1(double)
        /// <summary/>
        public void SetOperand1(Double value)
        {
            // The number is written in the workbook culture before parsing. For example, 2.5 is
            // written as 2,5 under a culture whose decimal separator is a comma.
            string valueString = value.ToString(GetCulture(this.Workbook));
            valueString = FormulaConditionalFormat.PrependEqualsSign(valueString);
            SetOperand1Formula(valueString);
        }
        #endregion //SetOperand1(double)

        #region SetOperand1(string)
        /// <summary/>
        public void SetOperand1(string value)
        {
            // The string goes through PrependEqualsSign and is then parsed as formula text.
            string valueString = FormulaConditionalFormat.PrependEqualsSign(value);
            SetOperand1Formula(valueString);
        }
        #endregion //SetOperand1(string)

        #region SetOperand1(DateTime)
        /// <summary/>
        public void SetOperand1(DateTime value)
        {
            // The date is stored as a formula holding its serial number, so the operand evaluates
            // to a number.
            string valueString = DateTimeToExcelDateString(value, this.Workbook);
            SetOperand1Formula(valueString);
        }
        #endregion //SetOperand1(DateTime)

        #region SetOperand2(double)
        /// <summary/>
        public void SetOperand2(Double value)
        {
            // Same as SetOperand1(double), but stores the second operand.
            string valueString = value.ToString(GetCulture(this.Workbook));
            valueString = FormulaConditionalFormat.PrependEqualsSign(valueString);
            SetOperand2Formula(valueString);
        }
        #endregion //SetOperand2(double)

        #region SetOperand2(string)
        /// <summary/>
        public void SetOperand2(string value)
        {
            // Same as SetOperand1(string), but stores the second operand.
            string valueString = FormulaConditionalFormat.PrependEqualsSign(value);
            SetOperand2Formula(valueString);
        }
        #endregion //SetOperand2(string)

        #region SetOperand2(DateTime)
        /// <summary/>
        public void SetOperand2(DateTime value)
        {
            // Same as SetOperand1(DateTime), but stores the second operand.
            string valueString = DateTimeToExcelDateString(value, this.Workbook);
            SetOperand2Formula(valueString);
        }
        #endregion //SetOperand2(DateTime)
        #endregion //Public

        #endregion //Methods

        #region Internal Methods

        #region HasCrossSheetReference
        /// <summary>
        /// Combines HasCrossSheetReferenceHelper results for both operands; if either is true, the
        /// property is true.
        /// </summary>
        internal override bool HasCrossSheetReference
        {
            get
            {
                return ConditionBase.HasCrossSheetReferenceHelper(this.Operand1, this.Worksheet)
                    || ConditionBase.HasCrossSheetReferenceHelper(this.Operand2, this.Worksheet);
            }
        }
        #endregion //HasCrossSheetReference

        #endregion //Internal Methods

        #region Private Members
        private FormatConditionOperator _operator;
        /// <summary>
        /// The operand formulas are the lasting state that gets copied, shifted and iterated.
        /// </summary>
        private SingleTargetFormula _operandFormula1;
        private SingleTargetFormula _operandFormula2;
        /// <summary>
        /// Caches filled by MeetsCriteria and cleared by DirtyCachedValues. The second function and
        /// value stay null for single-comparison operators.
        /// </summary>
        private ExcelCalcFunction _operatorFunction1;
        private ExcelCalcFunction _operatorFunction2;
        private ExcelCalcValue _operandValue1;
        private ExcelCalcValue _operandValue2;
        #endregion //Private Members
    }
}
