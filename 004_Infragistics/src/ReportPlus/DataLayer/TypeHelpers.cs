using System;
using System.Globalization;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Formats date-time values with a .NET date format and culture.
    /// </summary>
    public static class TypeHelperDateTime
    {
        public static string ToString(DateTime value, string format, CultureInfo culture)
        {
            return value.ToString(format, culture);
        }
    }

    /// <summary>
    /// Formats date values with a .NET date format and culture.
    /// </summary>
    public static class TypeHelperDate
    {
        public static string ToString(DateTime value, string format, CultureInfo culture)
        {
            return value.ToString(format, culture);
        }
    }

    /// <summary>
    /// Formats time values (a time of day on the reference date) with a .NET format and culture.
    /// </summary>
    public static class TypeHelperTime
    {
        public static string ToString(DateTime value, string format, CultureInfo culture)
        {
            return value.ToString(format, culture);
        }
    }

    /// <summary>
    /// Formats numbers with a .NET numeric format and culture.
    /// </summary>
    public static class TypeHelperNumber
    {
        public static string ToString(double value, string format, CultureInfo culture)
        {
            return value.ToString(format, culture);
        }
    }

    public static class TypeHelperString
    {
        /// <summary>
        /// The text repeated count times (empty for 0 or less).
        /// </summary>
        public static string Replicate(string text, int count)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < count; i++)
                sb.Append(text);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Converts values read from a database to the data layer's types.
    /// </summary>
    public static class TypeHelperObject
    {
        /// <summary>
        /// A number (an ARGB colour, say) as int; values above int.MaxValue wrap as their low 32 bits.
        /// </summary>
        public static int ConvertToInt32(object value)
        {
            if (value is int)
                return (int)value;
            double d = NativeDataLayerUtility.ToDouble(value);
            return double.IsNaN(d) ? 0 : unchecked((int)(long)d);
        }

        /// <summary>
        /// Null (and DBNull) give null; numbers, booleans and numeric text give their value.
        /// </summary>
        public static double? ConvertToNullableDouble(object value)
        {
            if (value == null || value is DBNull)
                return null;
            double d = NativeDataLayerUtility.ToDouble(value);
            return double.IsNaN(d) ? (double?)null : d;
        }

        /// <summary>
        /// A value as the given data type: dates and times as DateTime (text parsed invariantly,
        /// TimeSpan on the reference date 2000-01-01), numbers as double, booleans as bool,
        /// anything else as text. Null and DBNull give null.
        /// </summary>
        public static object ConvertTo(object value, DashboardDataType type)
        {
            if (value == null || value is DBNull)
                return null;
            switch (type)
            {
                case DashboardDataType.Date:
                case DashboardDataType.DateTime:
                case DashboardDataType.Time:
                    if (value is DateTime)
                        return (DateTime)value;
                    if (value is DateTimeOffset)
                        return ((DateTimeOffset)value).UtcDateTime;
                    if (value is TimeSpan)
                        return new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc).Add((TimeSpan)value);
                    if (value is string)
                    {
                        DateTime parsed;
                        if (DateTime.TryParse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out parsed))
                            return parsed;
                        return null;
                    }
                    return null;
                case DashboardDataType.Number:
                    return ConvertToNullableDouble(value);
                case DashboardDataType.Boolean:
                    return NativeDataLayerUtility.ToBoolean(value);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
