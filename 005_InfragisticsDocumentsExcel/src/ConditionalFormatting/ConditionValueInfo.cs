/*
 * Holds a condition value and its value type as one immutable pair, which ConditionValue replaces
 * whole rather than edits. Equality compares both fields with ==, and the == operator goes through
 * Equals(object), so each comparison boxes its right-hand operand. Because NaN never equals NaN, a
 * pair holding NaN is unequal even to itself, so ConditionValue.ValueInternal always stores such a
 * pair.
 */
using System;
#pragma warning disable 108, 114, 108114

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    internal struct ConditionValueInfo : IEquatable<ConditionValueInfo>
    {
        internal readonly double _value;
        internal readonly FormatConditionValueType _valueType;

        internal ConditionValueInfo(double value, FormatConditionValueType valueType)
        {
            _value = value;
            _valueType = valueType;
        }

        #region Public Members

        public override bool Equals(object obj)
        {
            return (obj is ConditionValueInfo && ((ConditionValueInfo)obj)._value == this._value && ((ConditionValueInfo)obj)._valueType == this._valueType);
        }

        public override int GetHashCode()
        {
            // Pairs that compare equal hash alike, because both field hashes come straight from
            // the stored values.
            return _value.GetHashCode() ^ _valueType.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Value: {0}, ValueType: {1}", _value, _valueType);
        }

        #endregion //Public Members

        #region Static Methods

        public static bool operator ==(ConditionValueInfo d1, ConditionValueInfo d2)
        {
            return d1.Equals(d2);
        }

        public static bool operator !=(ConditionValueInfo d1, ConditionValueInfo d2)
        {
            return !(d1 == d2);
        }

        #endregion //Static methods

        #region IEquatable<ConditionValueInfo> Members

        bool IEquatable<ConditionValueInfo>.Equals(ConditionValueInfo other)
        {
            // Uses the same field-by-field test as Equals(object), so both paths give the same
            // answer, including false for NaN values.
            return _value == other._value && _valueType == other._valueType;
        }

        #endregion
    }
}
