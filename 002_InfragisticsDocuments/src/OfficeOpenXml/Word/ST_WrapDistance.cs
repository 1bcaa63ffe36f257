/*
 * Stores a wrap distance as an unsigned 32-bit number and converts it to and from
 * invariant-culture text. Implicit conversions to and from uint let callers treat it as a plain
 * number.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
    // --------------------------------------------------------------------------------------------------------
    //     <xsd:simpleType name="ST_WrapDistance">
    //         <xsd:restriction base="ST_PositiveCoordinate"/>
    // --------------------------------------------------------------------------------------------------------

    internal struct ST_WrapDistance
    {
        #region Private Members

        /// <summary>
        /// Unsigned, so values run from 0 to 4294967295 and a negative distance cannot be stored.
        /// </summary>
        private readonly uint _value;

        #endregion Private Members

        #region Constructor

        public ST_WrapDistance(uint value)
        {
            this._value = value;
        }

        #endregion Constructor

        #region Methods

        #region Public Methods

        #region Parse

        /// <summary>
        /// Unlike TryParse, this lets uint.Parse throw on bad input, so -5 or 5000000000 raises an
        /// exception. The result reaches the return type through the implicit conversion from uint.
        /// </summary>
        public static ST_WrapDistance Parse(string value)
        {
            return uint.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        #endregion Parse

        #region TryParse

        /// <summary>
        /// Returns null instead of throwing for null, empty, non-numeric or out-of-range text.
        /// </summary>
        public static ST_WrapDistance? TryParse(string value)
        {
            uint result;
            if (uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return new ST_WrapDistance(result);

            return null;
        }

        #endregion TryParse

        #region ToString

        /// <summary>
        /// Writes invariant digits with no unit, so 12700 prints as 12700.
        /// </summary>
        public override string ToString()
        {
            return this._value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion ToString

        #endregion Public Methods

        #endregion Methods

        #region Operators

        #region Implicit Conversions

        #region To ST_WrapDistance

        public static implicit operator ST_WrapDistance(uint value)
        {
            return new ST_WrapDistance(value);
        }

        #endregion To ST_WrapDistance

        #region From ST_WrapDistance

        public static implicit operator uint(ST_WrapDistance value)
        {
            return value._value;
        }

        #endregion From ST_WrapDistance

        #endregion Implicit Conversions

        #endregion Operators
    }
}
