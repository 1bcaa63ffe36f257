/*
 * Wraps an unsigned 64-bit number that is parsed and written as a decimal string using the
 * invariant culture, with implicit conversions to and from ulong.
 */
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    internal struct ST_UnsignedDecimalNumber
    {
        internal static readonly ST_UnsignedDecimalNumber Empty;

        private readonly ulong _value;
        public ST_UnsignedDecimalNumber(ulong value)
        {
            _value = value;
        }

        #region Parsing
        /// <summary>
        /// Returns null instead of throwing, so a caller such as ST_TwipsMeasure.Parse can try
        /// another form next. Surrounding whitespace and a leading plus sign are accepted; decimal
        /// points, values below zero and values above ulong.MaxValue all yield null.
        /// </summary>
        [SuppressMessage(@"Microsoft.Naming", @"CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage(@"Microsoft.Design", @"CA1007:UseGenericsWhereAppropriate")]
        public static ST_UnsignedDecimalNumber? TryParse(string value)
        {
            ulong result;
            if (ulong.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return (ST_UnsignedDecimalNumber)result;
            }
            return null;
        }

        /// <summary>
        /// Writes plain digits with no grouping, independent of the current culture.
        /// </summary>
        public override string ToString()
        {
            return _value.ToString(CultureInfo.InvariantCulture);
        }
        #endregion Parsing

        public static implicit operator ulong(ST_UnsignedDecimalNumber value)
        {
            return value._value;
        }
        public static implicit operator ST_UnsignedDecimalNumber(ulong value)
        {
            return new ST_UnsignedDecimalNumber(value);
        }
    }
}
