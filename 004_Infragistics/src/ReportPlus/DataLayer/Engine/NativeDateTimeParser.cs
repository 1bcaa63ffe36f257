/*
 * Turns date, date-time and time strings into UTC DateTime values through the .NET parsing
 * routines. The constructor converts each pattern once into .NET custom format syntax with
 * ToNetFormat. The three parse methods share Parse, which uses exact parsing when a pattern is
 * present and general invariant-culture parsing when it is null, and then trim or reshape the
 * result.
 */
using System;
using System.Globalization;
using System.Text;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Parses date, date-time and time strings with a given pattern (Java-style letters such as
    /// SSS, Z and xxx are accepted as well) or, without a pattern, any invariant-culture date.
    /// Values without a time zone are taken as UTC; results are UTC. A time is returned on
    /// 2000-01-01. Unparsable input gives null.
    /// </summary>
    public class NativeDateTimeParser
    {
        /// <summary>
        /// A null pattern here means free-form parsing for that kind of value.
        /// </summary>
        private readonly string dateFormat;
        private readonly string dateTimeFormat;
        private readonly string timeFormat;

        public NativeDateTimeParser() : this(null, null, null)
        {
        }

        /// <summary>
        /// The same pattern is used for dates, date-times and times.
        /// </summary>
        public NativeDateTimeParser(string format) : this(format, format, format)
        {
        }

        public NativeDateTimeParser(string dateFormat, string dateTimeFormat, string timeFormat)
        {
            this.dateFormat = ToNetFormat(dateFormat);
            this.dateTimeFormat = ToNetFormat(dateTimeFormat);
            this.timeFormat = ToNetFormat(timeFormat);
        }

        public DateTime? ParseDate(string value)
        {
            DateTime? result = Parse(value, dateFormat);
            // Drops the time of day and keeps the UTC kind.
            return result == null ? null : (DateTime?)NativeDateFilterUtility.TruncateToDate(result.Value);
        }

        public DateTime? ParseDateTime(string value)
        {
            return Parse(value, dateTimeFormat);
        }

        public DateTime? ParseTime(string value)
        {
            DateTime? result = Parse(value, timeFormat);
            if (result == null)
                return null;
            DateTime t = result.Value;
            // Only the time of day is kept; ticks below one millisecond are dropped.
            return new DateTime(2000, 1, 1, t.Hour, t.Minute, t.Second, t.Millisecond, DateTimeKind.Utc);
        }

        public static DateTime ParseUnixTimestamp(long secondsSince1970)
        {
            // Seconds are counted from NativeDateUtility.unixEpoch; a negative count gives a date
            // before it.
            return NativeDateUtility.unixEpoch.AddSeconds(secondsSince1970);
        }

        private static DateTime? Parse(string value, string format)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            DateTime result;
            // Values without a zone count as UTC, values with a zone are converted to UTC, and
            // surrounding whitespace is allowed.
            var styles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AllowWhiteSpaces;
            bool ok = format == null
                ? DateTime.TryParse(value, CultureInfo.InvariantCulture, styles, out result)
                : DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, styles, out result);
            return ok ? (DateTime?)result : null;
        }

        /// <summary>
        /// Example: yyyy-MM-dd'T'HH:mm:ss.SSSXXX becomes yyyy-MM-dd'T'HH:mm:ss.fffzzz. Quoted text,
        /// quotes included, is copied unchanged.
        /// </summary>
        private static string ToNetFormat(string format)
        {
            if (string.IsNullOrEmpty(format))
                return null;
            var sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];
                if (c == '\'')
                {
                    quoted = !quoted;
                    sb.Append(c);
                    continue;
                }
                if (quoted)
                {
                    sb.Append(c);
                    continue;
                }
                int run = 1;
                while (i + run < format.Length && format[i + run] == c)
                    run++;
                switch (c)
                {
                    // S keeps its run length as f; any run of Z, X or x becomes a single zzz
                    // offset; a becomes tt.
                    case 'S': sb.Append('f', run); break;
                    case 'Z':
                    case 'X':
                    case 'x': sb.Append("zzz"); break;
                    case 'a': sb.Append("tt"); break;
                    default: sb.Append(c, run); break;
                }
                // Skips the rest of the run just handled.
                i += run - 1;
            }
            return sb.ToString();
        }
    }
}
