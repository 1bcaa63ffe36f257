/*
 * Turns date and time strings in a small fixed set of formats into values. GetParserWithFormat
 * builds an instance whose fields LoadFormat sets from the format name, and Parse then reads digit
 * runs in the configured field order, converting each with a DoubleParser. Years from 1970 on come
 * back as a boxed long count of seconds since the Unix epoch unless that path is disabled. Other
 * results are UTC DateTime values, and null marks input that cannot be read. Each instance owns
 * one 30-character buffer that Parse(string) reuses on every call.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine {
    public class DateTimeParser {

        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("DateTimeParser");

        // Unix optimization stuff
        private static int[] monthDays = new int[] {
            31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31
        };

        /// <summary>
        /// Field identifiers stored in dateFieldsOrder; Parse switches on them to decide whether a
        /// number read from the input fills the year, the month or the day.
        /// </summary>
        private const int YearField = 0;
        private const int MonthField = 1;
        private const int DayField = 2;

        // Parameters under configuration
        private char[] buffer;
        /// <summary>
        /// Order in which the three date fields appear in the input, as YearField, MonthField and
        /// DayField values; LoadFormat fills all three entries for every format that has a date.
        /// </summary>
        private int[] dateFieldsOrder;
        /// <summary>
        /// Parse only tests this against '\0'. Any other value makes each date field a run of
        /// digits found by skipping non-digits, while '\0' means fixed-width fields read back to
        /// back, as in yyyyMMdd.
        /// </summary>
        private char dateSeparator;
        /// <summary>
        /// Shortest input Parse(string) accepts; anything shorter returns null before any scanning.
        /// </summary>
        private int minimumLength;
        private bool hasDate;
        private bool hasTime;
        private bool timeHasSeconds;
        /// <summary>
        /// Only used when dateSeparator is '\0': a fixed-width year then takes 4 characters instead
        /// of 2.
        /// </summary>
        private bool yearInFourDigits;
        private DoubleParser doubleParser;
        /// <summary>
        /// When true, Parse always builds a DateTime instead of returning seconds as a long.
        /// </summary>
        private bool disableUnixTimeOptimization;

        /// <summary>
        /// Returns null for any format name LoadFormat does not recognize, so callers must check
        /// the result before calling Parse.
        /// </summary>
        public static DateTimeParser GetParserWithFormat(string format, bool disableUnixTimeOptimization) {
            DateTimeParser result = new DateTimeParser();
            if(!result.LoadFormat(format)) {
                return null;
            }
            result.disableUnixTimeOptimization = disableUnixTimeOptimization;
            return result;
        }

        #region Public methods

        /// <summary>
        /// Copies at most 30 characters into the instance buffer, so longer strings are cut: a
        /// 35-character value is parsed as its first 30. Because the buffer is a field, calls on
        /// one instance overwrite the same array.
        /// </summary>
        public object Parse(string s) {
            int length = Math.Min(buffer.Length, s.Length);
            if(length < minimumLength) {
                return null;
            }
            s.CopyTo(0, buffer, 0, length);
            return Parse(buffer, 0, length);
        }

        /// <summary>
        /// Returns a boxed long, a DateTime or null. Reads each expected number in order from pos
        /// up to pos + length, moving p past it. The -1 starting values mark fields not read, and
        /// the final checks and defaults rely on them.
        /// </summary>
        public object Parse(char[] buffer, int pos, int length) {
            int p = pos;
            int limit = pos + length;

            int y = -1;
            int m = -1;
            int d = -1;

            int hh = -1;
            int mm = -1;
            int ss = -1;

            #region Parse date

            if(hasDate) {
                // Reads exactly three numbers, in the order held by dateFieldsOrder; text after
                // the third date field is left for the time scan or ignored.
                for(int df = 0; df < 3; df++) {
                    int field = dateFieldsOrder[df];
                    int fieldLen = 0;

                    if(dateSeparator != '\0') {
                        int i = p;
                        while(i < limit) {
                            char c = buffer[i];
                            if(c >= '0' && c <= '9') {
                                break;
                            }
                            i++;
                        }
                        p = i;
                        while(i < limit) {
                            char c = buffer[i];
                            if(c < '0' || c > '9') {
                                break;
                            }
                            i++;
                        }
                        // Equals i - p, the length of the digit run. It is 0 when no digit
                        // remains, and the check below turns that into null.
                        fieldLen = i - 1 - p + 1;
                    } else if(field == YearField) {
                        fieldLen = yearInFourDigits ? 4 : 2;
                    } else {
                        fieldLen = 2;
                    }
                    // In separator mode the run never passes limit, so only an empty run fails
                    // here. In fixed-width mode this rejects input too short for the field, for
                    // example 7 characters passed straight to this overload for yyyyMMdd.
                    if(fieldLen == 0 || p + fieldLen - 1 >= limit) {
                        return null;
                    }

                    // The slice holds only digits, so the double result is a whole number and the
                    // cast keeps it exactly for normal field widths.
                    int value = (int) doubleParser.Parse(buffer, p, fieldLen);

                    switch(field) {
                        case YearField:
                            // Two-digit years pivot at 50: 49 becomes 2049 and 50 becomes 1950.
                            // Values of 100 and above, as from a four-digit field, are used as
                            // they are.
                            if(value < 50) {
                                y = 2000 + value;
                            } else if(value < 100) {
                                y = 1900 + value;
                            } else {
                                y = value;
                            }
                            break;
                        case MonthField: m = value; break;
                        case DayField: d = value; break;
                    }
                    p += fieldLen;
                }
                if(y < 0 || m < 0 || d < 0) {
                    return null;
                }
            }

            #endregion
            #region Parse time

            // Hour, minute and optional second use the same skip-non-digits-then-take-digits scan
            // as separator dates, so ':' or any other non-digit text between them is accepted.
            if(hasTime) {
                int i = p;
                while(i < limit) {
                    char c = buffer[i];
                    if(c >= '0' && c <= '9') {
                        break;
                    }
                    i++;
                }
                p = i;
                while(i < limit) {
                    char c = buffer[i];
                    if(c < '0' || c > '9') {
                        break;
                    }
                    i++;
                }
                int len = i - 1 - p + 1;
                if(len == 0 || p + len - 1 >= limit) {
                    return null;
                }
                hh = (int) doubleParser.Parse(buffer, p, len);
                p += len;
                while(i < limit) {
                    char c = buffer[i];
                    if(c >= '0' && c <= '9') {
                        break;
                    }
                    i++;
                }
                p = i;
                while(i < limit) {
                    char c = buffer[i];
                    if(c < '0' || c > '9') {
                        break;
                    }
                    i++;
                }
                len = i - 1 - p + 1;
                if(len == 0 || p + len - 1 >= limit) {
                    return null;
                }
                mm = (int) doubleParser.Parse(buffer, p, len);
                p += len;

                if(timeHasSeconds) {
                    while(i < limit) {
                        char c = buffer[i];
                        if(c >= '0' && c <= '9') {
                            break;
                        }
                        i++;
                    }
                    p = i;
                    while(i < limit) {
                        char c = buffer[i];
                        if(c < '0' || c > '9') {
                            break;
                        }
                        i++;
                    }
                    len = i - 1 - p + 1;
                    if(len == 0 || p + len - 1 >= limit) {
                        return null;
                    }
                    ss = (int) doubleParser.Parse(buffer, p, len);
                    p += len;
                } else {
                    // Formats without seconds set ss to 0, so the sign check below and the result
                    // treat it as a read value.
                    ss = 0;
                }


                if(hh < 0 || mm < 0 || ss < 0) {
                    return null;
                }

            }

            #endregion

            // From year 1970 on, the result is a long count of seconds since the Unix epoch, built
            // by arithmetic instead of a DateTime. Time-only formats leave y at -1 and fall to the
            // DateTime branch.
            if(y >= 1970 && !disableUnixTimeOptimization) {
                // Gregorian leap rule: divisible by 4, except centuries not divisible by 400, so
                // 2000 is a leap year and 2100 is not.
                bool isLeapYear = ((y % 4) == 0 && ((y % 100) != 0 || (y % 400) == 0));
                y -= 1900;
                // Days before the given date within its year: d - 1 plus the lengths of all
                // earlier months, with February counted as 29 in leap years.
                int monthDays = d - 1;
                for(int i = 0; i < m - 1; i++) {
                    if(isLeapYear && i == 1) {
                        monthDays += 29;
                    } else {
                        // A month above 12 drives i past the 12-entry table, and the parse returns
                        // null.
                        if(i < DateTimeParser.monthDays.Length) {
                            monthDays += DateTimeParser.monthDays[i];
                        } else {
                            return null;
                        }
                    }
                }
                // y now counts years since 1900, and the last three terms add the leap days before
                // that year. Trace y=2000, m=3, d=1 at midnight: y becomes 100 and monthDays =
                // 0+31+29 = 60. The sum is 60*86400 + 30*31536000 + (31/4=7)*86400 - (99/100=0) +
                // (399/400=0) = 5184000 + 946080000 + 604800 = 951868800.
                return
                      (ss < 0 ? 0 : ss)
                    + (mm < 0 ? 0 : mm) * 60L
                    + (hh < 0 ? 0 : hh) * 3600L
                    + monthDays * 86400L
                    + (y - 70L) * 31536000L
                    + (((y - 69) / 4) * 86400L)
                    - (((y - 1) / 100) * 86400L)
                    + (((y + 299) / 400) * 86400L);
            } else {
                // Years before 1970, time-only formats and parsers with the optimization disabled
                // build a UTC DateTime here.
                try {

                    // Fields not read take defaults: year 2000, month 1, day 1, and zero for the
                    // time parts. HH:mm input therefore yields that time on a fixed day.
                    return new DateTime(y < 0 ? 2000 : y, m < 0 ? 1 : m, d < 0 ? 1 : d, hh < 0 ? 0 : hh, mm < 0 ? 0 : mm, ss < 0 ? 0 : ss, DateTimeKind.Utc);
                }
                catch (ArgumentOutOfRangeException ex) {
                    // Impossible values such as month 13 or day 31 in April make the constructor
                    // throw, and the parse result is then null.
                    logger.Debug("Failed to create date with given parameters, {}", ex);
                    return null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Buffer size 30 caps how much of a string Parse(string) reads.
        /// </summary>
        private DateTimeParser() {
            this.buffer = new char[30];
            this.dateFieldsOrder = new int[3];
            this.dateSeparator = '\0';
            this.doubleParser = new DoubleParser();
        }

        #region Load

        /// <summary>
        /// Returns false for an unknown format, and GetParserWithFormat turns that into null. The
        /// first three assignments reset the flags, so each branch only sets what differs.
        /// </summary>
        private bool LoadFormat(string format) {
            this.hasDate = true;
            this.hasTime = false;
            this.timeHasSeconds = false;
            if(format == "yyyy/MM/dd" || format == "yyyy-MM-dd") {
                this.dateSeparator = format == "yyyy/MM/dd" ? '-' : '/';
                this.dateFieldsOrder[0] = DateTimeParser.YearField;
                this.dateFieldsOrder[1] = DateTimeParser.MonthField;
                this.dateFieldsOrder[2] = DateTimeParser.DayField;
                this.minimumLength = 6;
                this.yearInFourDigits = true;
            } else if(format == "MM/dd/yyyy") {
                this.dateSeparator = '/';
                this.dateFieldsOrder[0] = DateTimeParser.MonthField;
                this.dateFieldsOrder[1] = DateTimeParser.DayField;
                this.dateFieldsOrder[2] = DateTimeParser.YearField;
                this.minimumLength = 6;
                this.yearInFourDigits = true;
            } else if(format == "dd/MM/yyyy") {
                this.dateSeparator = '/';
                this.dateFieldsOrder[0] = DateTimeParser.DayField;
                this.dateFieldsOrder[1] = DateTimeParser.MonthField;
                this.dateFieldsOrder[2] = DateTimeParser.YearField;
                this.minimumLength = 6;
                this.yearInFourDigits = true;
            } else if(format == "yyyyMMdd") {
                this.dateSeparator = '\0';
                this.dateFieldsOrder[0] = DateTimeParser.YearField;
                this.dateFieldsOrder[1] = DateTimeParser.MonthField;
                this.dateFieldsOrder[2] = DateTimeParser.DayField;
                this.minimumLength = 8;
                this.yearInFourDigits = true;
            }
                // backwards compatibility
            else if(format == "yyyy/MM/dd") {
                this.dateSeparator = '-';
                this.dateFieldsOrder[0] = DateTimeParser.YearField;
                this.dateFieldsOrder[1] = DateTimeParser.MonthField;
                this.dateFieldsOrder[2] = DateTimeParser.DayField;
                this.minimumLength = 6;
                this.yearInFourDigits = true;
            } else if(format == "MM/dd/yy") {
                this.dateSeparator = '/';
                this.dateFieldsOrder[0] = DateTimeParser.MonthField;
                this.dateFieldsOrder[1] = DateTimeParser.DayField;
                this.dateFieldsOrder[2] = DateTimeParser.YearField;
                this.minimumLength = 6;
                this.yearInFourDigits = false;
            } else if(format == "MM/dd/yyyy") {
                this.dateSeparator = '/';
                this.dateFieldsOrder[0] = DateTimeParser.MonthField;
                this.dateFieldsOrder[1] = DateTimeParser.DayField;
                this.dateFieldsOrder[2] = DateTimeParser.YearField;
                this.minimumLength = 6;
                this.yearInFourDigits = true;
            } else if(format == "MM/dd/yy HH:mm") {
                this.dateSeparator = '/';
                this.dateFieldsOrder[0] = DateTimeParser.MonthField;
                this.dateFieldsOrder[1] = DateTimeParser.DayField;
                this.dateFieldsOrder[2] = DateTimeParser.YearField;
                this.minimumLength = 9;
                this.yearInFourDigits = false;
                this.hasTime = true;
            } else if(format == "MM/dd/yyyy HH:mm") {
                this.dateSeparator = '/';
                this.dateFieldsOrder[0] = DateTimeParser.MonthField;
                this.dateFieldsOrder[1] = DateTimeParser.DayField;
                this.dateFieldsOrder[2] = DateTimeParser.YearField;
                this.minimumLength = 9;
                this.yearInFourDigits = true;
                this.hasTime = true;
            } else if(format == "dd/MM/yyyy HH:mm") {
                this.dateSeparator = '/';
                this.dateFieldsOrder[0] = DateTimeParser.DayField;
                this.dateFieldsOrder[1] = DateTimeParser.MonthField;
                this.dateFieldsOrder[2] = DateTimeParser.YearField;
                this.minimumLength = 9;
                this.yearInFourDigits = true;
                this.hasTime = true;
            } else if(format == "yyyy-MM-dd HH:mm:ss") {
                this.dateSeparator = '/';
                this.dateFieldsOrder[0] = DateTimeParser.YearField;
                this.dateFieldsOrder[1] = DateTimeParser.MonthField;
                this.dateFieldsOrder[2] = DateTimeParser.DayField;
                this.minimumLength = 9;
                this.yearInFourDigits = true;
                this.hasTime = true;
                this.timeHasSeconds = true;
            } else if(format == "HH:mm") {
                // Time-only formats leave the date fields unset; hasDate false makes Parse skip
                // them.
                minimumLength = 3;
                hasDate = false;
                hasTime = true;
            } else if(format == "HH:mm:ss") {
                minimumLength = 5;
                hasDate = false;
                hasTime = true;
                timeHasSeconds = true;
            }

            else {
                return false;
            }
            return true;
        }

        #endregion
    }
}
