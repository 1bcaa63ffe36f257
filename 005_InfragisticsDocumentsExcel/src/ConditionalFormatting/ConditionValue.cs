using System;
using System.Text;

using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
#pragma warning disable 108, 114, 108114

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents an object that can be used to specify comarision value of a condition
    /// </summary>
    /// <value><see cref="FormatConditionValueType"/></value>
    /*
    Notes:
        This class does not implement INotifyPropertyChanged. 
            It notifies the owner which is responsible for firing the event
    */
    public sealed class ConditionValue : ISupportFormulaShifts
    {
        internal const string FormulaPropertyName = "Formula";
        internal const string ValuePropertyName = "Value";
        internal const string ValueTypePropertyName = "ValueType";

        #region Private Members

        /// <summary>
        /// NaN marks "not computed". Any property change and ClearCache reset it so a stale
        /// threshold is never reused.
        /// </summary>
        private double _computedValue = double.NaN;
        private System.Action<ConditionValue, string> _propChangeCallback;
        private System.Action<ConditionValue, double, FormatConditionValueType> _valueTypeValidationCallback;
        private ThresholdConditionBase _owner;
        private SingleTargetFormula _formula;
        /// <summary>
        /// A fresh value is Number 0 until InitializeValue or a setter replaces it.
        /// </summary>
        private ConditionValueInfo _valueInfo = new ConditionValueInfo(0, FormatConditionValueType.Number);
        #endregion //Private Members

        #region Constructor

        internal ConditionValue(ThresholdConditionBase owner, System.Action<ConditionValue, string> propChangeCallback, System.Action<ConditionValue, double, FormatConditionValueType> valueTypeValidationCallback)
        {
            _propChangeCallback = propChangeCallback;
            _valueTypeValidationCallback = valueTypeValidationCallback;
            _owner = owner;
        }

        #endregion //Constructor

        #region Internal Members

        internal double ComputedValue
        {
            get { return _computedValue; }
            set { _computedValue = value; }
        }

        internal ConditionValueInfo ValueInternal
        {
            get
            {
                return _valueInfo;
            }
            set
            {
                // The struct comparison uses ==, so a NaN value never equals itself and assigning
                // a NaN-valued info always stores it.
                if (value != _valueInfo)
                {
                    _valueInfo = value;
                }
            }
        }

        internal void ClearCache()
        {
            _computedValue = double.NaN;
        }

        /// <summary>
        /// The formula is cloned so the copy can be shifted on its own. The value info is a struct
        /// and is copied by assignment. The cached computed value is not carried over and starts as
        /// NaN.
        /// </summary>
        internal ConditionValue Clone(ThresholdConditionBase owner, System.Action<ConditionValue, string> propChangeCallback, System.Action<ConditionValue, double, FormatConditionValueType> valueTypeValidationCallback)
        {
            ConditionValue cloned = new ConditionValue(owner, propChangeCallback, valueTypeValidationCallback);
            if (_formula != null)
            {
                cloned._formula = _formula.Clone() as SingleTargetFormula;
            }

            cloned._valueInfo = _valueInfo;
            return cloned;
        }

        internal void InitializeValue(FormatConditionValueType valueType)
        {
            InitializeValue(double.NaN, valueType);
        }

        /// <summary>
        /// Initialization skips OnPropertyChanged, so no change notification fires while defaults
        /// are being set up. The owner's validation callback still runs first.
        /// </summary>
        internal void InitializeValue(double value, FormatConditionValueType valueType)
        {
            this.SetValueHelper(value, valueType, true);
        }

        private void OnPropertyChanged(string propertyName)
        {
            _computedValue = double.NaN;
            if (_propChangeCallback != null)
            {
                _propChangeCallback(this, propertyName);
            }
        }

        internal void RaisePropertyChangedNotification(string propname)
        {
            OnPropertyChanged(propname);
        }

        /// <summary>
        /// Zero is the default numeric value, so it is left out of serialization.
        /// </summary>
        internal bool ShouldSerializeValue()
        {
            return (_valueInfo._value != 0);
        }

        internal bool ShouldSerializeFormula()
        {
            return _formula != null;
        }

        internal bool ShouldSerializeValueType()
        {
            // Always true, so ShouldSerialize is always true as well.
            return true;
        }

        internal bool ShouldSerialize()
        {
            return ShouldSerializeFormula() || ShouldSerializeValue() || ShouldSerializeValueType();
        }
        #endregion //Internal Members

        /// <summary>
        /// Gets the formula used to evaluate the value of a condition.
        /// </summary>
        /// <value>A <see cref="Formula"/></value>
        /// <remarks>
        /// <para class="body">
        /// <see cref="ValueType"/> must be set to <see cref="FormatConditionValueType.Formula"/> for this property to be used.
        /// </para>
        /// </remarks>
        /// <seealso cref="Value"/>
        /// <seealso cref="ValueType"/>
        /// <seealso cref="FormatCondition.Formula"/>
        public Formula Formula
        {
            get { return _formula; }
        }

        /// <summary>
        /// Gets the numeric constant value of the condition.
        /// </summary>
        /// <value>A double.</value>
        /// <remarks>
        /// <para class="body">
        /// Property can be set using <see cref="ConditionValue.SetValue(double, FormatConditionValueType)"/> method."
        /// Property can be accessed only when <see cref="ValueType"/> is not <see cref="FormatConditionValueType.Formula"/> and not one of the other member specific values.
        /// </para>
        /// <para class="note">
        /// <b>Note: </b>Please note that unlike the <see cref="FormatCondition"/> class, property on this class does not throw exception if the property is queried when it is not applicable."
        /// </para>
        /// </remarks>
        /// <seealso cref="ValueType"/>
        /// <seealso cref="SetValue(double, FormatConditionValueType)"/>
        public double Value
        {
            get { return _valueInfo._value; }
        }

        /// <summary>
        /// Gets the value type of the condition.
        /// </summary>
        public FormatConditionValueType ValueType
        {
            get { return _valueInfo._valueType; }
        }

        /// <summary>
        /// Sets the formula to evaluate the value of a condition.
        /// </summary>
        /// <param name="formula">The formula. When formula is <b>null</b>, any existing formula is cleared.</param>
        /// <param name="cellReferenceMode">Overrides the default <see cref="Worksheet.CellReferenceMode"/> when parsing the specified formula.  If <b>null</b>, the default setting is used.</param>
        /// <param name="valueType">The <see cref="FormatConditionValueType"/></param>
        /// <remarks>
        /// <para class="body">
        /// The formula is always evaluated in context of the cell that hosts the object.
        /// </para>
        /// <para class="note">
        /// <b>Note: </b>In general you can not modify the formula, you can only clear or reset it.
        /// This is to make sure that the associated range or ranges remain in a valid ranage and 
        /// the evalulation of the formula does not throw an exception due to an invalid range reference.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentException">Thrown when the formula cannot be parsed.</exception>
        /// <exception cref="ArgumentException">Thrown when the formula contains a cell or range reference on different sheet than that of the container worksheet.</exception>
        public void SetFormula(string formula, CellReferenceMode? cellReferenceMode = null, FormatConditionValueType valueType = FormatConditionValueType.Formula)
        {
            // Parsing comes before validation, so a parse failure throws before anything else
            // changes. A validation failure throws after _formula has already been replaced, while
            // the value type is still the old one.
            Workbook workbook = _owner.Workbook;
            _formula = ConditionBase.ParseSingleTargetFormula(formula, workbook, cellReferenceMode);
            if (_valueTypeValidationCallback != null)
            {
                // NaN is passed because a formula has no constant. The callback checks only the
                // type, for example a max point rejecting LowestValue.
                _valueTypeValidationCallback(this, double.NaN, valueType);
            }


            this.ValueInternal = new ConditionValueInfo(double.NaN, valueType);
            OnPropertyChanged(ConditionValue.FormulaPropertyName);
        }

        /// <summary>
        /// Used when the formula is already built, as during loading. It skips validation and
        /// change notification.
        /// </summary>
        internal void SetFormulaInternal(SingleTargetFormula value, FormatConditionValueType valueType = FormatConditionValueType.Formula)
        {
            _formula = value;
            this.ValueInternal = new ConditionValueInfo(double.NaN, valueType);
        }

        /// <summary>
        /// Sets the value of the condition.
        /// </summary>
        /// <param name="value">The value to be set.</param>
        /// <param name="valueType">The <see cref="FormatConditionValueType"/></param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="valueType"/> is <see cref="FormatConditionValueType.Formula"/>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="valueType"/> is <see cref="FormatConditionValueType.Percentage"/> and <paramref name="value"/> is not in the range 0 to 100.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="valueType"/> is <see cref="FormatConditionValueType.Percentile"/> and <paramref name="value"/> is not in the range 0 to 100.</exception>
        /// <exception cref="ArgumentException"><paramref name="valueType"/> is <see cref="FormatConditionValueType.Number"/>, or <see cref="FormatConditionValueType.Percentage"/>, or <see cref="FormatConditionValueType.Percentile"/> and <paramref name="value"/> is <b>NaN</b>.</exception>
        /// <exception cref="ArgumentException"><paramref name="valueType"/> is <see cref="FormatConditionValueType.LowestValue"/>, or <see cref="FormatConditionValueType.HighestValue"/>, or <see cref="FormatConditionValueType.AutomaticMinimum"/> or <see cref="FormatConditionValueType.AutomaticMaximum"/> and <paramref name="value"/> is not <b>NaN</b>.</exception>
        public void SetValue(double value, FormatConditionValueType valueType)
        {
            SetValueHelper(value, valueType, false);
        }

        /// <summary>
        /// Method used to set value-less Value Type
        /// </summary>
        /// <param name="valueType"></param>
        public void SetValue(FormatConditionValueType valueType)
        {
            SetValueHelper(double.NaN, valueType, false);
        }

        /// <summary>
        /// The order is owner type check, then numeric or range checks, then the store. A throw at
        /// any step leaves _valueInfo unchanged.
        /// </summary>
        private void SetValueHelper(double value, FormatConditionValueType valueType, bool calledFromInitialize = false)
        {
            if (_valueTypeValidationCallback != null)
            {
                _valueTypeValidationCallback(this, value, valueType);
            }

            switch (valueType)
            {
                case FormatConditionValueType.Number:
                case FormatConditionValueType.Percentage:
                case FormatConditionValueType.Percentile:
                    {
                        // Infinity is rejected together with NaN, so a stored numeric value is
                        // always finite.
                        if (double.IsNaN(value) || double.IsInfinity(value))
                        {
                            throw new ArgumentException(Utilities.GetString("LE_SetValue_Numeric",
                                valueType));
                        }

                        if ((valueType == FormatConditionValueType.Percentage ||
                            valueType == FormatConditionValueType.Percentile) &&
                            !ConditionBase.IsPercentageOrPercentileValueInRange(value))
                        {
                            string key = (valueType == FormatConditionValueType.Percentage) ? "LE_PercentageValueOutOfRange" : "LE_PercentileValueOutOfRange";
                            throw new ArgumentOutOfRangeException(
                                Utilities.GetString(key, value));
                        }

                        // The initialize path writes the field directly. Both branches store the
                        // same thing, but only the public path raises a notification.
                        if (calledFromInitialize)
                        {
                            _valueInfo = new ConditionValueInfo(value, valueType);
                        }
                        else
                        {
                            this.ValueInternal = new ConditionValueInfo(value, valueType);
                            OnPropertyChanged(ConditionValue.ValuePropertyName);
                        }
                    }
                    break;
                case FormatConditionValueType.AutomaticMaximum:
                case FormatConditionValueType.AutomaticMinimum:
                case FormatConditionValueType.HighestValue:
                case FormatConditionValueType.LowestValue:
                    {
                        // Extreme and automatic types are computed from the data, so the caller
                        // must pass NaN. A stored value of this kind is always NaN.
                        if (!double.IsNaN(value))
                        {
                            throw new ArgumentException(Utilities.GetString("LE_SetValue_NonNumeric",
                                valueType));
                        }

                        if (calledFromInitialize)
                        {
                            _valueInfo = new ConditionValueInfo(double.NaN, valueType);
                        }
                        else
                        {
                            this.ValueInternal = new ConditionValueInfo(double.NaN, valueType);
                            OnPropertyChanged(ConditionValue.ValueTypePropertyName);
                        }
                    }
                    break;
                // A formula type can only be set through SetFormula, because a formula needs
                // parsed text.
                case FormatConditionValueType.Formula:
                    {
                        throw new ArgumentException(Utilities.GetString("LE_SetValue_Formula",
                                valueType));
                    }
            }
        }

        /// <summary>
        /// Returns a string representation of the object
        /// </summary>
        public override string ToString()
        {
            switch (_valueInfo._valueType)
            {
                case FormatConditionValueType.Number:
                case FormatConditionValueType.Percentage:
                case FormatConditionValueType.Percentile:
                    {
                        return string.Format("{0} ({1})", _valueInfo._valueType, Value);
                    }
                case FormatConditionValueType.Formula:
                    {
                        if (this.Formula == null)
                        {
                            return FormatConditionValueType.Formula.ToString();
                        }
                        return this.Formula.ToString();
                    }
            }

            return _valueInfo._valueType.ToString();
        }

        /// <summary>
        /// At most one output is set. Text that fits an int is reported as an int. Only text that
        /// fails int parsing but passes double parsing, such as "1.5" or "3000000000", fills
        /// doubleValue. Parsing uses the current culture.
        /// </summary>
        internal static bool TryParseNumericValue(string value, out int? intValue, out double? doubleValue)
        {
            intValue = null;
            doubleValue = null;

            int intResult = 0;
            if (TryParseInt(value, out intResult))
            {
                intValue = intResult;
                return true;
            }

            double doubleResult = 0;
            if (TryParseDouble(value, out doubleResult))
            {
                doubleValue = doubleResult;
                return true;
            }

            return false;
        }

        private static bool TryParseInt(string value, out int intValue)
        {
            intValue = 0;
            return int.TryParse(value, out intValue);
        }

        private static bool TryParseDouble(string value, out double doubleValue)
        {
            doubleValue = 0;
            return value != null && double.TryParse(value, out doubleValue);
        }

        void ISupportFormulaShifts.ShiftFormulas(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (_formula != null)
            {
                // The target reference is detached while the shift runs and restored afterwards,
                // so only the formula's own references move and the formula stays tied to the same
                // host.
                RefBase targetRef = _formula.TargetReference;
                if (targetRef != null)
                {
                    _formula.SetTargetReference(null, _owner.Workbook, false);
                }

                // The old text is captured in A1 form before shifting so the callback can record
                // what the formula was, for example for undo.
                string oldValue = _formula.ToString(CellReferenceMode.A1, _owner.Workbook.CultureResolved);
                // The callback fires only when the shift actually changed a reference.
                if (_formula.OnCellsShifted(_owner.Worksheet, shiftOperation, ReferenceShiftType.MaintainReference))
                {
                    callback(this, null, oldValue);
                }

                if (targetRef != null)
                {
                    _formula.SetTargetReference(targetRef, _owner.Workbook, false);
                }
            }
        }
    }
}
