/*
 * Holds a text-scale percentage as a 16-bit integer and converts it to and from the text form each
 * conformance class uses. Transitional uses a bare integer, while strict and any other value use
 * an integer followed by a percent sign. Implicit conversions to and from Int16 let it act as a
 * number, and equality and hashing go by that number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
    // --------------------------------------------------------------------------------------------------------
    //    <xsd:simpleType name="ST_TextScalePercent">
    //        <xsd:union memberTypes="ST_TextScalePercentOrEmpty ST_TextScalePercentOrPxString"/>
    // --------------------------------------------------------------------------------------------------------

    [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
    internal struct ST_TextScalePercent
    {
        #region Private Members

        /// <summary>
        /// The range is that of Int16, -32768 to 32767; no narrower range is checked anywhere in
        /// this type.
        /// </summary>
        private readonly Int16 _value;

        #endregion Private Members

        #region Constructor

        public ST_TextScalePercent(Int16 value)
        {
            this._value = value;
        }

        #endregion Constructor

        #region Methods

        #region Public Methods

        #region Equals

        public override bool Equals(object obj)
        {
            var typedObj = obj as ST_TextScalePercent?;
            return typedObj != null && this == typedObj.GetValueOrDefault();
        }

        #endregion Equals

        #region GetHashCode

        public override int GetHashCode()
        {
            return this._value.GetHashCode();
        }

        #endregion GetHashCode

        #region ToString
        public override string ToString()
        {
            return this.ToString(ST_ConformanceClass.@transitional);
        }

        /// <summary>
        /// Any conformance that is not transitional reaches the default label, which shares the
        /// strict branch. For example, 90 gives 90 under transitional and 90% otherwise, always
        /// with invariant-culture digits.
        /// </summary>
        public string ToString(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    return this._value.ToString(CultureInfo.InvariantCulture);

                default:
                case ST_ConformanceClass.strict:
                    return this._value.ToString(CultureInfo.InvariantCulture) + "%";
            }
        }

        #endregion ToString

        #endregion Public Methods

        #region Internal Methods

        #region TryParse

        /// <summary>
        /// Parses with NumberStyles.Integer, so surrounding whitespace and a leading sign are
        /// accepted, and an out-of-range number such as 40000 returns null.
        /// </summary>
        public static ST_TextScalePercent? TryParse(string value, ST_ConformanceClass conformance)
        {
            Int16 percent;

            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    // Parses the whole string, so a trailing percent sign makes the parse fail and
                    // 90% is rejected under transitional.
                    if (!Int16.TryParse(value.Substring(0, value.Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out percent))
                        return null;
                    break;

                default:
                case ST_ConformanceClass.strict:
                    // Null or empty input, or input not ending in %, is rejected before parsing;
                    // then only the text before the last character is parsed, so 90% gives 90 and
                    // %% fails.
                    if (string.IsNullOrEmpty(value) || value[value.Length - 1] != '%')
                        return null;

                    if (!Int16.TryParse(value.Substring(0, value.Length - 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out percent))
                        return null;
                    break;
            }

            return new ST_TextScalePercent(percent);
        }

        #endregion TryParse

        #endregion Internal Methods

        #endregion Methods

        #region Operators

        #region Implicit Conversions

        #region To ST_TextScalePercent

        /// <summary>
        /// Any Int16 converts, including negatives, because no range check is made.
        /// </summary>
        public static implicit operator ST_TextScalePercent(Int16 value)
        {
            return new ST_TextScalePercent(value);
        }

        #endregion To ST_TextScalePercent

        #region From ST_TextScalePercent

        public static implicit operator Int16(ST_TextScalePercent value)
        {
            return value._value;
        }

        #endregion From ST_TextScalePercent

        #endregion Implicit Conversions

        #region Equals

        /// <summary>
        /// Plain comparison of the stored numbers.
        /// </summary>
        public static bool operator ==(ST_TextScalePercent a, ST_TextScalePercent b)
        {
            return a._value == b._value;
        }

        #endregion Equals

        #region NotEquals

        public static bool operator !=(ST_TextScalePercent a, ST_TextScalePercent b)
        {
            return !(a == b);
        }

        #endregion NotEquals

        #endregion Operators
    }
}
