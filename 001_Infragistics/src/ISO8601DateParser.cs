using System.Globalization;
using System.Text.RegularExpressions;

namespace Infragistics
{
    /// <summary>
    /// Recognizes ISO 8601 text in its extended forms: a date (2024-03-05), a date and time
    /// (2024-03-05T10:30, seconds and fraction optional, 'T' or a space between) and a time
    /// (10:30:15). A zone of Z, +hh, +hhmm or +hh:mm may follow a time; without one the time is
    /// taken as UTC. Dates come back as UTC values; a time alone falls on 1970-01-01.
    /// </summary>
    public class ISO8601DateParser
    {
        /// <summary>
        /// Format constants returned for ISO 8601 text; they stand for a kind of value, not for a
        /// pattern.
        /// </summary>
        public static readonly string DATE_TIME_TYPE = "ISO8601DateTime";
        public static readonly string DATE_TYPE = "ISO8601Date";
        public static readonly string TIME_TYPE = "ISO8601Time";

        private const string TimePart = @"(\d{2}):(\d{2})(?::(\d{2})(?:[.,](\d+))?)?(Z|[+-]\d{2}(?::?\d{2})?)?";

        private static readonly Regex DateRegex = new Regex(@"^(\d{4})-(\d{2})-(\d{2})(?:[T ]" + TimePart + ")?$", RegexOptions.CultureInvariant);
        private static readonly Regex TimeRegex = new Regex("^" + TimePart + "$", RegexOptions.CultureInvariant);

        /// <summary>
        /// Returns the UTC date for ISO 8601 text, or null.
        /// </summary>
        public static object TryParse(string value)
        {
            return TryParse(value, ISO8601ParseReturnType.DATE);
        }

        /// <summary>
        /// For DATE returns the UTC date, for FORMAT one of the type constants; null when the text
        /// is not ISO 8601 or names no real date.
        /// </summary>
        public static object TryParse(string value, ISO8601ParseReturnType returnType)
        {
            if (value == null)
            {
                return null;
            }

            int year = 1970, month = 1, day = 1;
            int timeGroup;
            string type;
            Match match = DateRegex.Match(value);
            if (match.Success)
            {
                year = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
                month = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
                day = int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
                timeGroup = 4;
                type = match.Groups[4].Success ? DATE_TIME_TYPE : DATE_TYPE;
            }
            else
            {
                match = TimeRegex.Match(value);
                if (!match.Success)
                {
                    return null;
                }
                timeGroup = 1;
                type = TIME_TYPE;
            }

            int hour = GroupInt(match, timeGroup);
            int minute = GroupInt(match, timeGroup + 1);
            int second = GroupInt(match, timeGroup + 2);
            double fraction = match.Groups[timeGroup + 3].Success
                ? double.Parse("0." + match.Groups[timeGroup + 3].Value, CultureInfo.InvariantCulture)
                : 0;
            int offsetSeconds = ParseOffset(match.Groups[timeGroup + 4].Value);

            DateTime? date = NativeDateUtility.CreateUTCDateForYear(year, month, day, hour, minute, second, fraction, offsetSeconds);
            if (date == null)
            {
                return null;
            }

            if (returnType == ISO8601ParseReturnType.FORMAT)
            {
                return type;
            }
            return date.Value;
        }

        private static int GroupInt(Match match, int group)
        {
            return match.Groups[group].Success ? int.Parse(match.Groups[group].Value, CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// "+05:30", "+0530" and "+05" give 19800 seconds east of UTC; "Z" and "" give 0.
        /// </summary>
        private static int ParseOffset(string zone)
        {
            if (zone.Length == 0 || zone == "Z")
            {
                return 0;
            }

            string digits = zone.Substring(1).Replace(":", "");
            int hours = int.Parse(digits.Substring(0, 2), CultureInfo.InvariantCulture);
            int minutes = digits.Length > 2 ? int.Parse(digits.Substring(2, 2), CultureInfo.InvariantCulture) : 0;
            int seconds = hours * 3600 + minutes * 60;
            return zone[0] == '-' ? -seconds : seconds;
        }
    }
}
