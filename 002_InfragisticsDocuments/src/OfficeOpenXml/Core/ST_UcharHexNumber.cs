/*
 * Wraps a byte that is read from and written as two hexadecimal digits, with implicit conversions
 * to and from byte.
 */
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    internal struct ST_UcharHexNumber
    {
        internal static readonly ST_UcharHexNumber Empty;

        private readonly byte _value;
        public ST_UcharHexNumber(byte value)
        {
            _value = value;
        }

        #region Parse
        /// <summary>
        /// Accepts hex digits without a 0x prefix; a value above FF makes byte.Parse throw an
        /// overflow exception. The byte result converts implicitly to this type.
        /// </summary>
        public static ST_UcharHexNumber Parse(string value)
        {
            return byte.Parse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            // Always two uppercase digits, so 10 is written "0A".
            return _value.ToString(@"X2", CultureInfo.InvariantCulture);
        }
        #endregion Parse

        public static implicit operator ST_UcharHexNumber(byte value)
        {
            return new ST_UcharHexNumber(value);
        }
        public static implicit operator byte(ST_UcharHexNumber value)
        {
            return value._value;
        }
    }
}
