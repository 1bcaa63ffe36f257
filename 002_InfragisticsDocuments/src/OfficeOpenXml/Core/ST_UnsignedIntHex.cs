/*
 * Wraps a 32-bit unsigned value that is parsed from hexadecimal and always written as eight
 * uppercase hex digits, with implicit conversions to and from uint.
 */
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    internal struct ST_UnsignedIntHex
    {
        internal static readonly ST_UnsignedIntHex Empty;

        private readonly uint _value;
        public ST_UnsignedIntHex(uint value)
        {
            _value = value;
        }

        /// <summary>
        /// Throws on non-hex input or a value above FFFFFFFF; the uint result converts implicitly.
        /// </summary>
        public static ST_UnsignedIntHex Parse(string value)
        {
            return uint.Parse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            // Pads to eight digits, so 255 is written "000000FF".
            return _value.ToString(@"X8", CultureInfo.InvariantCulture);
        }

        public static implicit operator ST_UnsignedIntHex(uint value)
        {
            return new ST_UnsignedIntHex(value);
        }
        public static implicit operator uint(ST_UnsignedIntHex value)
        {
            return value._value;
        }
    }
}
