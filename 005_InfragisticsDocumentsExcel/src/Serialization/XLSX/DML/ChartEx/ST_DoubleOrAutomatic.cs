/*
 * Models numeric settings whose text form is either a number or the keyword auto, with a null
 * Value standing for auto. DoubleOrAutoBase holds the value and does the shared parsing and
 * formatting. Each derived type adds only a static Parse, which runs ParseHelper and wraps the
 * result in its own type. ToXLSX writes the value back out, so text that is neither a number nor
 * auto is read as auto and written back as auto.
 */
using System;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal class DoubleOrAutoBase
    {
        /// <summary>
        /// Matched without regard to case when parsing, and always written in this lower-case form.
        /// </summary>
        public const string AUTO = "auto";

        public DoubleOrAutoBase() { }

        public bool Auto
        {
            get
            {
                // Auto is derived rather than stored, so setting Value to null is the only way to
                // make it true.
                return !this.Value.HasValue;
            }
        }

        public double? Value { get; set; }

        internal static void ParseHelper(string attributeValue, out double? value)
        {
            value = null;
            double temp;
            // For example "Auto" gives null, and "1,250.5" gives 1250.5 because thousands
            // separators and exponents are accepted under the invariant culture. "abc" gives null
            // because TryParse fails.
            if (!string.Equals(attributeValue, AUTO, StringComparison.InvariantCultureIgnoreCase) &&
                double.TryParse(attributeValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out temp))
            {
                value = temp;
            }
        }

        internal string ToXLSX()
        {
            if (!this.Value.HasValue)
            {
                return AUTO;
            }
            else
            {
                // The invariant culture keeps a period as the decimal separator, so 0.75 becomes
                // "0.75" whatever the machine's locale.
                return this.Value.Value.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
    /// <summary>
    /// GENERATED -- DO NOT IMPLEMENT -- The generator will reapply this class
    /// </summary>
    internal class ST_DoubleOrAutomatic : DoubleOrAutoBase
    {
        #region Methods

        internal static ST_DoubleOrAutomatic Parse(string attributeValue)
        {
            double? value = null;
            // ParseHelper is inherited from DoubleOrAutoBase, so calling it through the derived
            // type name reaches the same static method.
            ST_DoubleOrAutomatic.ParseHelper(attributeValue, out value);
            return new ST_DoubleOrAutomatic()
            {
                Value = value
            };
        }

        #endregion Methods
    }

    /// <summary>
    /// GENERATED -- DO NOT IMPLEMENT -- The generator will reapply this class
    /// </summary>
    internal class ST_GapWidthRatio : DoubleOrAutoBase
    {
        #region Methods
        internal static ST_GapWidthRatio Parse(string attributeValue)
        {
            double? value = null;
            // The parsing is the same as in ST_DoubleOrAutomatic; only the returned type differs.
            ST_GapWidthRatio.ParseHelper(attributeValue, out value);
            return new ST_GapWidthRatio()
            {
                Value = value
            };
        }

        #endregion Methods
    }

    /// <summary>
    /// GENERATED -- DO NOT IMPLEMENT -- The generator will reapply this class
    /// </summary>
    internal class ST_ValueAxisUnit : DoubleOrAutoBase
    {
        #region Methods
        internal static ST_ValueAxisUnit Parse(string attributeValue)
        {
            double? value = null;
            // The parsing is the same as in the other two derived types, so an unparseable unit
            // string becomes Auto.
            ST_ValueAxisUnit.ParseHelper(attributeValue, out value);
            return new ST_ValueAxisUnit()
            {
                Value = value
            };
        }

        #endregion Methods
    }
}
