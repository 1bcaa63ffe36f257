using System;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

#pragma warning disable 108, 114, 108114


namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Contains the types and properties used for comparing threshold conditions on a set of data.
    /// </summary>
    public abstract class CriterionBase : ISupportFormulaShifts
    {
        #region Constants

        internal const string ValuePropertyName = "Value";
        internal const string FormulaPropertyName = "Formula";
        internal const string ValueTypePropertyName = "ValueType";

        #endregion //Constants

        #region Member Variables

        private ConditionValue _value;

        #endregion //Member Variables

        #region Constructor

        internal CriterionBase() { }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// Gets the numeric constant value of the condition.
        /// </summary>
        /// <value>A double.</value>
        /// <seealso cref="ValueType"/>
        /// <seealso cref="Formula"/>
        public double Value
        {
            get
            {
                this.CreateConditionValue();
                return _value.Value; 
            }
        }

        internal ConditionValue InternalConditionValue
        {
            get 
            {
                this.CreateConditionValue();
                return _value; 
            }
        }

        /// <summary>
        /// Gets the value type of the condition.
        /// </summary>
        /// <seealso cref="Value"/>
        /// <seealso cref="Formula"/>
        public FormatConditionValueType ValueType
        {
            get
            {
                this.CreateConditionValue();
                return _value.ValueType; 
            }
            
        }

        /// <summary>
        /// Gets the formula used to evaluate the value of a condition.
        /// </summary>
        /// <value>A <see cref="CalcEngine.Formula"/></value>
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
            get
            {
                CreateConditionValue();
                return _value.Formula;
            }
        } 

        #endregion //Properties

        #region Methods

        internal abstract ThresholdConditionBase Owner { get; }

        /// <summary>
        /// Only the condition value is copied, cloned and rebound to this instance's owner and
        /// hooks. When the source has none, the current value is left as is.
        /// </summary>
        internal virtual void InitializeFrom(CriterionBase source, bool keepSourceFormatting)
        {
            if (source._value != null)
            {
                _value = source._value.Clone(this.Owner, OnConditionValuePropertyChanged, ValidateValueType);
            }
        }

        /// <summary>
        /// Reports the formula only when one exists, and it is always paired with the owner's
        /// worksheet.
        /// </summary>
        internal void IterateFormulas(Action<Worksheet, Formula> callback)
        {
            if (_value != null && _value.Formula != null)
            {
                callback(this.Owner.Worksheet, _value.Formula);
            }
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
            CreateConditionValue();
            _value.SetFormula(formula, cellReferenceMode, valueType);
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
            // The CreateConditionValue call is redundant with InternalConditionValue, which
            // creates the value anyway.
            CreateConditionValue();
            this.InternalConditionValue.SetValue(value, valueType);
        }

        /// <summary>
        /// Method used to set value-less Value Type
        /// </summary>
        /// <param name="valueType"></param>
        public void SetValue(FormatConditionValueType valueType)
        {
            CreateConditionValue();
            this.InternalConditionValue.SetValue(valueType);
        }

        internal virtual void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (_value != null)
            {
                ((ISupportFormulaShifts)_value).ShiftFormulas(callback, shiftOperation, operationOverride);
            }
        }

        #endregion //Methods

        #region Helpers

        private void CreateConditionValue()
        {
            if (_value == null)
            {
                _value = new ConditionValue(this.Owner, OnConditionValuePropertyChanged, ValidateValueType);
            }
        }

        internal void ClearCache()
        {
            if (_value != null)
            {
                _value.ClearCache();
            }
        }

        /// <summary>
        /// Passes the possibly null _value as the sender, so implementations must allow a null
        /// sender.
        /// </summary>
        internal void RaisePropertyChangedNotification(string propname)
        {
            this.OnConditionValuePropertyChanged(_value, propname);
        }

        /// <summary>
        /// Is false until a value has been created, since accessing any property creates one, and
        /// then is always true because the value type is always serialized.
        /// </summary>
        internal bool ShouldSerializeValue()
        {
            return _value != null && _value.ShouldSerialize();
        }

        internal virtual bool ShouldSerialize()
        {
            return _value != null && _value.ShouldSerialize();
        }
        #endregion //Helpers

        #region Abstract / Virtual Members

        internal abstract void OnConditionValuePropertyChanged(ConditionValue sender, string propertyName);

        internal abstract void ValidateValueType(ConditionValue sender, double value, FormatConditionValueType valueType);
        #endregion //Abstract / Virtual Members

        void ISupportFormulaShifts.ShiftFormulas(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            this.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
        }
    }
}
