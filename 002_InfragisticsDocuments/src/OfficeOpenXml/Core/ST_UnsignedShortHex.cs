/*
 * Wraps a 16-bit unsigned value read from hexadecimal and written as four uppercase hex digits; it
 * exposes the raw value through methods instead of implicit conversions.
 */
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    internal struct ST_UnsignedShortHex
    {
        internal static readonly ST_UnsignedShortHex Empty;

        private readonly ushort _value;
        public ST_UnsignedShortHex(ushort value)
        {
            _value = value;
        }

        /// <summary>
        /// Throws on input that is not hex or that exceeds FFFF.
        /// </summary>
        public static ushort ParseUShort(string value)
        {
            return ushort.Parse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }
        public static ST_UnsignedShortHex Parse(string value)
        {
            return new ST_UnsignedShortHex(ParseUShort(value));
        }

        public override string ToString()
        {
            // Pads to four digits, so 26 is written "001A".
            return _value.ToString(@"X4", CultureInfo.InvariantCulture);
        }

        public ushort ToUnsignedShort()
        {
            return _value;
        }
    }
}
