using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Linq;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public class NativeExprUtility
    {
        private static DateTime referenceDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static CultureInfo defaultLocale = new CultureInfo("en");
        private static Random random = new Random();

        /// <summary>
        /// A null year means "now" in UTC, and the other parts are then ignored. Missing parts
        /// default to 1 for month and day and to 0 for the time. Fractions are truncated, and
        /// out-of-range values make the DateTime constructor throw.
        /// </summary>
        public static DateTime CreateDateTime(double? year, double? month, double? day,
            double? hour, double? minute, double? second)
        {
            if (year == null)
            {
                return DateTime.UtcNow;
            }

            return new DateTime((int)year.Value, (int)(month ?? 1), (int)(day ?? 1),
                (int)(hour ?? 0), (int)(minute ?? 0), (int)(second ?? 0), DateTimeKind.Utc);
        }
        /// <summary>
        /// Dates travel as seconds from 2000-01-01 UTC so that arithmetic on them is plain double
        /// math. For example, 2000-01-02 gives 86400.
        /// </summary>
        public static double GetSecondsSinceReferenceTime(DateTime d)
        {
            return d.Subtract(referenceDate).TotalSeconds;
        }

        public static DateTime GetDateFromSecondsSinceReferenceTime(double seconds)
        {
            return referenceDate.AddSeconds(seconds);
        }

        public static int GetMillisecond(DateTime d)
        {
            return d.Millisecond;
        }

        public static int GetSecond(DateTime d)
        {
            return d.Second;
        }

        public static int GetMinute(DateTime d)
        {
            return d.Minute;
        }

        public static int GetHour(DateTime d)
        {
            return d.Hour;
        }

        public static int GetDay(DateTime d)
        {
            return d.Day;
        }

        public static int GetMonth(DateTime d)
        {
            return d.Month;
        }

        public static int GetYear(DateTime d)
        {
            return d.Year;
        }

        public static int GetQuarter(DateTime date)
        {
            if ((date.Month >= 1) && (date.Month <= 3))
                return 1;
            if ((date.Month >= 4) && (date.Month <= 6))
                return 2;
            if ((date.Month >= 7) && (date.Month <= 9))
                return 3;
            return 4;
        }

        /// <summary>
        /// Returns 1 for Sunday through 7 for Saturday, because DayOfWeek counts Sunday as 0.
        /// </summary>
        public static int GetWeekday(DateTime d)
        {
            return (int)d.DayOfWeek + 1;
        }
        /// <summary>
        /// Shifts Monday to Wednesday forward 3 days before asking for the FirstFourDayWeek/Monday
        /// week. This keeps late-December days that start a new week from being counted in week 52
        /// or 53 of the old year.
        /// </summary>
        public static int GetWeeknum(DateTime d)
        {
            Calendar cal = CultureInfo.InvariantCulture.Calendar;
            DayOfWeek day = cal.GetDayOfWeek(d);
            if ((day >= DayOfWeek.Monday) && (day <= DayOfWeek.Wednesday))
                d = d.AddDays(3);
            return cal.GetWeekOfYear(d, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>
        /// Calculates the fiscal year for date with starting month fmonth.
        /// If date month is lower than the fiscal month starting date
        /// belongs to the fiscal year of its calendar year, otherwise to the next one.
        /// I.e. if fmonth=7 and date = 2016/04/16 fiscal year is 2016.
        /// </summary>
        /// <param name="d">date</param>
        /// <param name="fmonth">fiscal month start</param>
        /// <returns>fyear for the date</returns>
        public static int GetFiscalYear(DateTime d, int fmonth)
        {
            // For example, with fmonth=7, a date in 2016-04 gives 2016 and a date in 2016-07 gives
            // 2017.
            if (d.Month < fmonth)
            {
                return d.Year;
            }

            return d.Year + 1;
        }

        /// <summary>
        /// Calculates the fiscal quarter for date with starting month fmonth.
        /// If date month is lower than the fiscal month starting date
        /// fiscal quarter starts from zero for fmonth. I.e. if fmonth=7
        /// and date = 2017/04/16 fiscal quarter is 4.
        /// </summary>
        /// <param name="d">date</param>
        /// <param name="fmonth">fiscal month start</param>
        /// <returns>fquarter for the date</returns>
        public static int GetFiscalQuarter(DateTime d, int fmonth)
        {

            if (d.Month < fmonth)
            {
                // Wraps into the previous fiscal year. For example, with fmonth=7 and month 4:
                // (12+4-7)/3+1 = 4. Integer division groups the months in threes.
                return ((12 + d.Month - fmonth) / 3) + 1;
            }

            // For example, with fmonth=7 and month 9: (9-7)/3+1 = 1.
            return ((d.Month - fmonth) / 3) + 1;
        }

        /// <summary>
        /// Calculates the fiscal semester for date with starting month fmonth.
        /// If date month is lower than the fiscal month starting date
        /// fiscal semester starts from zero for fmonth. I.e. if fmonth=7
        /// and date = 2017/04/16 fiscal semester is 2.
        /// </summary>
        /// <param name="d">date</param>
        /// <param name="fmonth">fiscal month start</param>
        /// <returns>fsemester for the date</returns>
        public static int GetFiscalSemester(DateTime d, int fmonth)
        {
            if (d.Month < fmonth)
            {
                // For example, with fmonth=7 and month 4: (12+4-7)/6+1 = 2.
                return ((12 + d.Month - fmonth) / 6) + 1;
            }

            return ((d.Month - fmonth) / 6) + 1;
        }

        /// <summary>
        /// Formats fiscal year localized in fy {fyear}
        /// </summary>
        public static string FormatFiscalYearResult(int fyear)
        {
            // The localized "FYExpression" resource must contain placeholder {0}, or string.Format
            // drops or rejects the year.
            return string.Format(NativeDataLayerLocalizeUtil.Localize("FYExpression"), fyear);
        }

        /// <summary>
        /// Formats fiscal semester localized in fy {fyear} {fsemester}H
        /// where 1H or 2H.
        /// </summary>
        public static string FormatFiscalSemesterResult(int fyear, int fsemester)
        {
            return string.Format(NativeDataLayerLocalizeUtil.Localize("FYSemesterExpression"),
                fyear, fsemester);
        }

        /// <summary>
        /// Formats fiscal quarter localized in fy {fyear} {fquarter}Q
        /// where1Q, 2Q, 3Q or 4Q.
        /// </summary>
        public static string FormatFiscalQuarterResult(int fyear, int fquarter)
        {
            return string.Format(NativeDataLayerLocalizeUtil.Localize("FYQuarterExpression"), fyear, fquarter);
        }

        /// <summary>
        /// A null locale falls back to English. Any other name goes to the CultureInfo constructor,
        /// which throws on an unknown culture.
        /// </summary>
        public static string FormatDate(DateTime d, string format, string locale)
        {
            CultureInfo cultureInfo = locale != null ? new CultureInfo(locale) : defaultLocale;
            return d.ToString(format, cultureInfo);
        }

        public static string GetMonthname(DateTime d, string locale)
        {
            return FormatDate(d, "MMMM", locale);
        }

        public static string GetMonthshortname(DateTime d, string locale)
        {
            return FormatDate(d, "MMM", locale);
        }
        /// <summary>
        /// Returns null instead of throwing when the text doesn't parse. With a format the text
        /// must match it exactly. Results are adjusted to UTC.
        /// </summary>
        public static DateTime? ParseStringDate(string text, string format, string locale)
        {
            CultureInfo cultureInfo = locale != null ? new CultureInfo(locale) : defaultLocale;
            DateTime d;
            if (format != null)
            {
                if (DateTime.TryParseExact(text, format, cultureInfo, DateTimeStyles.AdjustToUniversal, out d))
                {
                    return d;
                }
            }
            else
            {
                if (DateTime.TryParse(text, cultureInfo, DateTimeStyles.AdjustToUniversal, out d))
                {
                    return d;
                }
            }
            return null;

        }

        /// <summary>
        /// Used to build type names from formula names. For example, "sum" becomes "Sum". A string
        /// shorter than 2 characters is just uppercased. A null string throws.
        /// </summary>
        public static string ToUpperFirst(string s)
        {
            if (s.Length < 2)
            {
                return s.ToUpperInvariant();
            }

            return s.Substring(0, 1).ToUpperInvariant() + s.Substring(1).ToLowerInvariant();
        }
        /// <summary>
        /// Resolves a function node by reflection, as Namespace.Category.ExprFunctionNodeName, from
        /// this assembly. For example, ("math", "abs") looks for ...Math.ExprFunctionNodeAbs. If no
        /// type has that name, CreateInstance returns null.
        /// </summary>
        public static ExprFunctionNode CreateFunction(string categoryName, string functionName)
        {
            Type t = typeof(ExprFunctionNode);
            string nameSpace = t.Namespace;
            string className = nameSpace + "." + ToUpperFirst(categoryName) + ".ExprFunctionNode" + ToUpperFirst(functionName);
            return (ExprFunctionNode)t.Assembly.CreateInstance(className);
        }

        /// <summary>
        /// Checks if a value is number or a number in string
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static bool IsNonNegativeNumber(object o)
        {
            // A numeric string also counts, so "3" passes and "-1" fails.
            return (NativeDataLayerUtility.IsNumber(o) || (o is string && NativeStringUtility.IsNumeric((string)o))) &&
                NativeDataLayerUtility.ToDouble(o) >= 0;
        }

        public static double GetLog(double number, double logBase)
        {
            return Math.Log(number, logBase);
        }

        public static double GetTrunc(double number)
        {
            return Math.Truncate(number);
        }

        public static double GetRandom()
        {
            return random.NextDouble();
        }
        /// <summary>
        /// The bounds are swapped if reversed, so the result always lies in [min, max).
        /// </summary>
        public static double GetRandomBetween(double bottom, double top)
        {
            if (bottom > top)
            {
                double temp = bottom;
                bottom = top;
                top = temp;
            }
            return random.NextDouble() * (top - bottom) + bottom;
        }
    }
}
