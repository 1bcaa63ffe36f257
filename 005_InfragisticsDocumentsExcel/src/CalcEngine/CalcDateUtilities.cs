/*
 * Computes the fraction of a year between two dates under a chosen day-count basis. YearFrac puts
 * the dates in order, then divides a day count from DateDiff by a year length from
 * CalculateAnnualBasis. DateDiff applies the NASD or European 30/360 rules or counts actual days;
 * CalculateAnnualBasis returns 365 or 360 for the fixed bases and a calendar-based length for
 * Actual. The helpers keep no shared state.
 */
using System;




namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Methods for support all the date based function aspects.
    /// </summary>
    internal static class CalcDateUtilities
    {
        /// <summary>
        /// Actual is the only basis that reaches the calendar logic below; Actual365 gives 365, and
        /// every other basis, including unlisted values, gives 360.
        /// </summary>
        private static double CalculateAnnualBasis(DateTime start, DateTime end, DayCountBasis basis)
        {
            switch (basis)
            {
                case DayCountBasis.Actual:
                    break;
                case DayCountBasis.Actual365:
                    return 365d;
                case DayCountBasis.NASD360:
                case DayCountBasis.European360:
                case DayCountBasis.Actual360:
                default:
                    return 360d;
            }

            int startDay = start.Day;
            int startMonth = start.Month;
            int startYear = start.Year;
            int endDay = end.Day;
            int endMonth = end.Month;
            int endYear = end.Year;

            // When both dates fall in one calendar year, the length of that year is used.
            if (startYear == endYear)
            {
                return IsLeapYear(startYear) ? 366 : 365;
            }

            if ((endYear - 1) == startYear)
            {
                // True when the end's month and day are on or before the start's, so the dates lie
                // no more than one year apart across two adjacent years.
                if (startMonth > endMonth ||
                    (startMonth == endMonth && startDay >= endDay))
                {
                    if (IsLeapYear(startYear))
                    {
                        // A start in a leap year on or before Feb 29 takes in that leap day,
                        // giving 366.
                        return startMonth < 2 || (startMonth == 2 && startDay <= 29) ? 366 : 365;
                    }
                    if (IsLeapYear(endYear))
                    {
                        // An end in a leap year that lies on or after Feb 29 takes in that leap
                        // day, giving 366.
                        return endMonth > 2 || (endMonth == 2 && endDay == 29) ? 366 : 365;
                    }
                    return 365;
                }
            }

            // For longer spans, the result is the average length of every calendar year from start
            // to end inclusive; three years with one leap year give (366+365+365)/3 ≈ 365.33.
            double daysCount = 0;
            for (int i = startYear; i <= endYear; ++i)
            {
                daysCount += IsLeapYear(i) ? 366 : 365;
            }
            return daysCount / (endYear - startYear + 1);
        }

        /// <summary>
        /// Each year counts as 360 days and each month as 30; from month 1 day 15 to month 3 day 10
        /// of one year gives 2*30 + (10-15) = 55.
        /// </summary>
        private static int CalculateDays360(int startYear, int endYear, int startMonth, int endMonth, int startDay, int endDay) 
        {
            return (endYear - startYear) * 360 + (endMonth - startMonth) * 30 + (endDay - startDay);
        }

        private static int DateDiff(DateTime start, DateTime end, DayCountBasis basis)
        {
            // Dropping the time of day makes the actual-day count a whole number of days.
            start = start.Date;
            end = end.Date;
            switch (basis)
            {
                case DayCountBasis.NASD360:
                    return DateDiffNasd(start, end);
                case DayCountBasis.European360:
                    return DateDiffEuro(start, end);
                default:
                    // For the actual-day bases, the elapsed days are rounded half away from zero
                    // and cast to int.
                    return (int)MathUtilities.MidpointRoundingAwayFromZero((end.Date - start.Date).TotalDays);
            }
        }

        private static int DateDiffEuro(DateTime start, DateTime end)
        {
            int startDay = start.Day;
            int startMonth = start.Month;
            int startYear = start.Year;
            int endDay = end.Day;
            int endMonth = end.Month;
            int endYear = end.Year;

            // European rule: a 31st on either end is treated as the 30th, with no special case for
            // February.
            if (startDay == 31)
                startDay = 30;
            if (endDay == 31)
                endDay = 30;

            return CalculateDays360(startYear, endYear, startMonth, endMonth, startDay, endDay);
        }

        private static int DateDiffNasd(DateTime start, DateTime end)
        {
            int startDay = start.Day;
            int startMonth = start.Month;
            int startYear = start.Year;
            int endDay = end.Day;
            int endMonth = end.Month;
            int endYear = end.Year;

            // When both dates are the last day of February, the end day is set to 30.
            if (endMonth == 2 && IsEndOfMonth(endDay, endMonth, endYear) && startMonth == 2 && IsEndOfMonth(startDay, startMonth, startYear))
                endDay = 30;
            // An end day of 31 becomes 30 only if the start day is 30 or 31; this is tested before
            // the start day itself is adjusted below.
            if (endDay == 31 && startDay >= 30)
                endDay = 30;
            if (startDay == 31)
                startDay = 30;
            // A start on the last day of February counts as the 30th, so a 28 Feb start behaves
            // like a 30th-of-month start.
            if (startMonth == 2 && IsEndOfMonth(startDay, startMonth, startYear))
                startDay = 30;
            return CalculateDays360(startYear, endYear, startMonth, endMonth, startDay, endDay);
        }

        private static bool IsEndOfMonth(int day, int month, int year)
        {
            switch (month)
            {
                case 2:
                    return IsLeapYear(year) ? day == 29 : day == 28;
                case 4:
                case 6:
                case 9:
                case 11:
                    return day == 30;
            }
            // Every month not listed above has 31 days.
            return day == 31;
        }

        private static bool IsLeapYear(int year)
        {
            // Gregorian rule: 1900 is not a leap year and 2000 is.
            return year % 4 == 0 && (year % 100 != 0 || year % 400 == 0);
        }
        /// <summary>
        /// Calculates a year fraction value.
        /// </summary>
        /// <param name="start">The start date.</param>
        /// <param name="end">The end date.</param>
        /// <param name="basis">The method to use to calc the fraction.</param>
        internal static double YearFrac(DateTime start, DateTime end, DayCountBasis basis)
        {
            // Swapping the dates makes the result the same for either argument order and keeps the
            // day count non-negative.
            if (start > end)
            {
                DateTime swap = end;
                end = start;
                start = swap;
            }

            // For example, a 30/360 count of 180 days over a 360-day basis gives 0.5.
            return DateDiff(start, end, basis) / CalculateAnnualBasis(start, end, basis);
        }
    }
}
