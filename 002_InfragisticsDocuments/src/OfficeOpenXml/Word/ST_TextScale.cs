/*
 * Wraps an ST_TextScalePercent value as the text-scale simple type and delegates parsing and
 * formatting to it, passing the conformance class through. Values convert implicitly to and from
 * ST_TextScalePercent and short. Equality compares the wrapped value, so two scales are equal
 * exactly when their percents are. The default value of the struct wraps a percent of zero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
    // --------------------------------------------------------------------------------------------------------
    //     <xsd:simpleType name="ST_TextScale">
    //         <xsd:union memberTypes="ST_TextScalePercent ST_TextScalePercentOrPxString"/>
    // --------------------------------------------------------------------------------------------------------

    [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
    internal struct ST_TextScale
    {
        #region Private Members

        /// <summary>
        /// The only state; comparisons, hash codes and text all come from it.
        /// </summary>
        private readonly ST_TextScalePercent _value;

        #endregion Private Members

        #region Constructor

        public ST_TextScale(ST_TextScalePercent value)
        {
            this._value = value;
        }

        #endregion Constructor

        #region Methods

        #region Public Methods

        #region Equals

        /// <summary>
        /// obj as ST_TextScale? is null for null or any other type, so only a boxed ST_TextScale
        /// can compare equal; a boxed ST_TextScalePercent holding the same number does not.
        /// </summary>
        public override bool Equals(object obj)
        {
            var typedObj = obj as ST_TextScale?;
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
        /// <summary>
        /// Uses the transitional rules, so a scale of 150 prints as 150 with no percent sign.
        /// </summary>
        public override string ToString()
        {
            return this.ToString(ST_ConformanceClass.@transitional);
        }

        public string ToString(ST_ConformanceClass conformance)
        {
            return this._value.ToString(conformance);
        }

        #endregion ToString

        #endregion Public Methods

        #region Internal Methods

        #region Parse

        /// <summary>
        /// Throws the format exception built by Utilities whenever TryParse returns null, e.g. for
        /// 150% under transitional or for 150 under strict.
        /// </summary>
        public static ST_TextScale Parse(string value, ST_ConformanceClass conformance)
        {
            var result = TryParse(value, conformance);
            if (result != null)
                return result.GetValueOrDefault();

            throw Utilities.CreateFormatException<ST_TextScale>(value);
        }

        #endregion Parse

        #region TryParse

        /// <summary>
        /// Accepts exactly the strings that ST_TextScalePercent.TryParse accepts and wraps the
        /// result, so both the rules and the failure cases come from that method.
        /// </summary>
        public static ST_TextScale? TryParse(string value, ST_ConformanceClass conformance)
        {
            ST_TextScalePercent? textScalePercent = ST_TextScalePercent.TryParse(value, conformance);

            if (textScalePercent == null)
                return null;
            return new ST_TextScale(textScalePercent.GetValueOrDefault());
        }

        #endregion TryParse

        #endregion Internal Methods

        #endregion Methods

        #region Operators

        #region Implicit Conversions

        #region To ST_TextScale

        public static implicit operator ST_TextScale(ST_TextScalePercent value)
        {
            return new ST_TextScale(value);
        }

        /// <summary>
        /// Converts through ST_TextScalePercent, so a plain 120 becomes a scale holding a percent
        /// of 120.
        /// </summary>
        public static implicit operator ST_TextScale(Int16 value)
        {
            return new ST_TextScale((ST_TextScalePercent)value);
        }

        #endregion To ST_TextScale

        #region From ST_TextScale

        public static implicit operator ST_TextScalePercent(ST_TextScale value)
        {
            return value._value;
        }

        /// <summary>
        /// Goes through the Int16 conversion of ST_TextScalePercent; short and Int16 are the same
        /// type.
        /// </summary>
        public static implicit operator short(ST_TextScale value)
        {
            return (short)value._value;
        }

        #endregion From ST_TextScale

        #endregion Implicit Conversions

        #region Equals

        /// <summary>
        /// Compares the wrapped percents with their own == operator, which in turn compares the
        /// stored Int16 numbers.
        /// </summary>
        public static bool operator ==(ST_TextScale a, ST_TextScale b)
        {
            return a._value == b._value;
        }

        #endregion Equals

        #region NotEquals

        public static bool operator !=(ST_TextScale a, ST_TextScale b)
        {
            return !(a == b);
        }

        #endregion NotEquals

        #endregion Operators
    }
}
