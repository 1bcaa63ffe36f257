/*
 * Holds a twips measure in one of two forms, a plain unsigned integer or a positive universal
 * measure, and keeps whichever form it was given so ToString writes it back unchanged. Parse tries
 * the integer form first, and GetTwips converts either form to a twips count.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    internal struct ST_TwipsMeasure
    {
        /// <summary>
        /// At most one of these is set; a default instance has neither.
        /// </summary>
        private readonly ST_UnsignedDecimalNumber? _value1;
        private readonly ST_PositiveUniversalMeasure? _value2;

        /// <summary>
        /// Rounds halves away from zero before storing, so 720.5 becomes 721 and 720.4 becomes 720.
        /// </summary>
        public ST_TwipsMeasure(double value)
            : this((ST_UnsignedDecimalNumber)(ulong)Utilities.MidpointRoundingAwayFromZero(value))
        {
        }

        public ST_TwipsMeasure(ST_UnsignedDecimalNumber value)
        {
            _value1 = value;
            _value2 = null;
        }

        public ST_TwipsMeasure(ST_PositiveUniversalMeasure value)
        {
            _value1 = null;
            _value2 = value;
        }

        public override string ToString()
        {
            if (_value1 != null)
            {
                return _value1.ToString();
            }
            if (_value2 != null)
            {
                return _value2.ToString();
            }
            // Reached only by a default instance, which has neither form set.
            return string.Empty;
        }

        /// <summary>
        /// The integer form is already a twips count and is returned as is; the universal measure
        /// converts itself, and a default instance yields 0.
        /// </summary>
        public double GetTwips()
        {
            if (_value1 != null)
            {
                return (int)(ulong)_value1.Value;
            }
            if (_value2 != null)
            {
                return _value2.Value.GetTwips();
            }
            return 0;
        }

        /// <summary>
        /// A string such as "1440" is taken by the unsigned parser and kept in integer form; only
        /// when that fails is the universal measure parser tried, and a format exception is thrown
        /// when both fail.
        /// </summary>
        public static ST_TwipsMeasure Parse(string value)
        {
            var decimalNumber = ST_UnsignedDecimalNumber.TryParse(value);
            if (decimalNumber != null)
            {
                return new ST_TwipsMeasure(decimalNumber.Value);
            }
            var universalMeasure = ST_PositiveUniversalMeasure.TryParse(value);
            if (universalMeasure != null)
            {
                return new ST_TwipsMeasure(universalMeasure.Value);
            }
            throw Utilities.CreateFormatException<ST_TwipsMeasure>(value);
        }
    }
}
