/*
 * Translates Excel number-format strings into .NET date and time format strings and parses cell
 * text with them. Both TryParse methods run ConvertToPlatformFormat first and parse with the
 * invariant culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
    internal static class ExcelDateTimeHelper
    {
        /// <summary>
        /// Matches an m or mm that follows h or s, or that precedes s, so those letters can be
        /// marked as minutes before every other m becomes month M.
        /// </summary>
        private const string MinutesPattern = @"(([hs]{1,2}.*?)((?<!m)m{1,2}(?!m)))|(((?<!m)m{1,2}(?!m))(\s*\W*s{1,2}))";

        public static bool TryParseDate(string value, string excelFormatString, out DateTime dateTime)
        {
            // Parsed values are taken as UTC.
            return DateTime.TryParseExact(value, ConvertToPlatformFormat(excelFormatString), CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dateTime);
        }

        public static bool TryParseTime(string value, string excelFormatString, out TimeSpan dateTime)
        {
            return TimeSpan.TryParseExact(value, ToTimeSpanFormat(ConvertToPlatformFormat(excelFormatString)), CultureInfo.InvariantCulture,
                out dateTime);
        }

        /// <summary>
        /// TimeSpan patterns need literal separators escaped: 'H:mm' becomes 'h\:mm'.
        /// </summary>
        private static string ToTimeSpanFormat(string platformFormat)
        {
            return string.Concat(platformFormat.Select(c => c == 'H' ? "h" : char.IsLetter(c) ? c.ToString() : "\\" + c));
        }

        /// <summary>
        /// Example: 'm/d/yyyy h:mm' becomes 'm/d/yyyy h:nn' and then 'M/d/yyyy H:mm'. Only the
        /// first ';' section is kept, and everything up to the last ']' is dropped. With AM/PM, hh
        /// becomes h and AM/PM becomes tt; otherwise h becomes the 24-hour H.
        /// </summary>
        public static string ConvertToPlatformFormat(string excelFormatString)
        {
            string platformFormat = Regex.Replace(excelFormatString, MinutesPattern, m =>
            {
                return m.ToString().Replace('m', 'n');
            });

            platformFormat = platformFormat.Split(';').First();
            platformFormat = platformFormat.Split(']').Last();

            platformFormat = platformFormat.Contains("AM/PM")
                                 ? platformFormat.Replace("hh", "h").Replace("AM/PM", PlatformDateTime.AMPM)
                                 : platformFormat.Replace('h', 'H');

            return platformFormat.Replace(@"\", "").Replace('m', 'M').Replace('n', 'm');
        }
    }
}
