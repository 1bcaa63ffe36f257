/*
 * Wraps a boolean for an attribute type where a blank value means true: parsing treats null or
 * empty as true, and formatting writes true as an empty string and false as "False", so a true
 * value round-trips as a blank attribute.
 */
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    internal struct ST_TrueFalseBlank
    {
        public static readonly ST_TrueFalseBlank False = new ST_TrueFalseBlank(false);
        public static readonly ST_TrueFalseBlank True = new ST_TrueFalseBlank(true);

        private readonly bool _value;
        public ST_TrueFalseBlank(bool value)
        {
            _value = value;
        }

        /// <summary>
        /// Matching is case-sensitive: only "t" and "True" give true and only "f" and "False" give
        /// false; any other text, such as "true" or "1", throws a format exception.
        /// </summary>
        public static bool ParseBool(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }
            switch (value)
            {
                case @"t":
                case @"True":
                    {
                        return true;
                    }
                case @"f":
                case @"False":
                    {
                        return false;
                    }
                default:
                    {
                        throw Utilities.CreateFormatException<ST_TrueFalseBlank>(value);
                    }
            }
        }

        /// <summary>
        /// A default-constructed instance holds false and so writes "False".
        /// </summary>
        public override string ToString()
        {
            if (_value)
            {
                return string.Empty;
            }
            return @"False";
        }

        public static string ToString(ST_TrueFalseBlank value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Goes through the cached instances, so ToString(true) returns an empty string and
        /// ToString(false) returns "False".
        /// </summary>
        public static string ToString(bool value)
        {
            return (value ? True : False).ToString();
        }
    }
}
