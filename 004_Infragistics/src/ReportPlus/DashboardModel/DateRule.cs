/*
 * Describes a relative date window and turns it into a concrete DateRange for a given current
 * date. The window is a relation such as Last, Previous, This, ToDate or Next, plus a period unit
 * and a count. A fiscal year start month shifts quarter, semester and year boundaries.
 * EvaluateDateRange picks a start and an end for each relation, using AddTime to step whole
 * periods and FirstDayOf/LastDayOf to snap to period boundaries, and then pushes the end one day
 * forward so that it marks the first excluded day. Rules can be built directly, copied, read from
 * or written to JSON dictionaries, and converted to and from legacy DashboardDateRuleType values.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public class DateRule : IDashboardModelObject, IJSONSerializable
    {
        public PeriodRelation Relation { get; private set; }
        public PeriodType Period { get; private set; }
        /// <summary>
        /// Number of periods the window spans; Initialize rejects negative values, and rejects any
        /// value other than 1 when the relation is ToDate or This.
        /// </summary>
        public int Count { get; private set; }
        /// <summary>
        /// Null means not set. Only an explicit false changes evaluation, by moving the reference
        /// date back one day; null and true both use the given date as is.
        /// </summary>
        public bool? IncludeToday { get; private set; }

        public DateRange GetRange(System.DateTime nowDate)
        {
            // January is used as the fiscal year start, so quarters, semesters and years follow
            // the calendar.
            return EvaluateDateRange(nowDate, 1);
        }
        public DateRange GetRange(System.DateTime nowDate, int fiscalYearStartMonth)
        {
            return EvaluateDateRange(nowDate, fiscalYearStartMonth);
        }

        public DateRule()
        {
            // Period keeps its enum default, Count is 0 and IncludeToday is null.
            Relation = PeriodRelation.All;
        }

        public DateRule(DateRule other)
        {
            Relation = other.Relation;
            Period = other.Period;
            Count = other.Count;
            IncludeToday = other.IncludeToday;
        }

        public DateRule(System.Collections.Generic.IReadOnlyDictionary<string, object> json)
        {
            // Values are read straight into the properties without going through Initialize, so
            // the Count and IncludeToday combinations checked there are not enforced for loaded
            // rules.
            Relation = DashboardEnumDeserialization.ReadPeriodRelation(Infragistics.ReportPlus.DataLayer.JsonUtility.LoadObject(json, "Relation").ToString());
            Period = DashboardEnumDeserialization.ReadPeriodType(Infragistics.ReportPlus.DataLayer.JsonUtility.LoadObject(json, "Period").ToString());
            Count = Infragistics.ReportPlus.DataLayer.JsonUtility.LoadInt(json, "Count");
            IncludeToday = Infragistics.ReportPlus.DataLayer.JsonUtility.LoadOptionalBool(json, "IncludeToday");
        }

        /// <summary>
        /// Shorthand for a single-period rule, such as This + Month.
        /// </summary>
        public DateRule(PeriodRelation relation, PeriodType period) : this(relation, 1, period)
        {
        }

        public DateRule(PeriodRelation relation, int periodCount, PeriodType period)
        {
            Initialize(relation, periodCount, period, null);
        }

        private DateRule(PeriodRelation relation, int periodCount, PeriodType period, bool? includeToday)
        {
            Initialize(relation, periodCount, period, includeToday);
        }

        private void Initialize(PeriodRelation relation, int periodCount, PeriodType period, bool? includeToday)
        {
            // Zero passes this check; only negative counts throw.
            if (periodCount < 0)
            {
                throw new System.Exception("periodCount must be > 0.");
            }

            // ToDate and This always cover the single current period and never read Count during
            // evaluation, so only 1 is accepted for them.
            if (periodCount != 1)
            {
                if (relation == PeriodRelation.ToDate || relation == PeriodRelation.This)
                {
                    throw new System.Exception("periodCount cannot be specified when Relation = ToDate or This.");
                }
            }

            // A non-null includeToday is accepted only for Last and ToDate.
            if (!NativeNullableUtility.IsNullBool(includeToday) && relation != PeriodRelation.Last && relation != PeriodRelation.ToDate)
            {
                throw new System.Exception("IncludeToday can only be specified when Relation = Last or ToDate.");
            }

            this.Relation = relation;
            this.Period = period;
            this.Count = periodCount;
            this.IncludeToday = includeToday;
        }

        private DateRange EvaluateDateRange(System.DateTime nowDate, int fiscalYearStartMonth)
        {
            // The result is a half-open range: the start is included and the end is the first
            // excluded day, except for All, where both ends equal nowDate. fiscalYearStartMonth
            // must be 0..12, and only Quarter, Semester and Year boundaries use it.
            if (fiscalYearStartMonth < 0 || fiscalYearStartMonth > 12)
            {
                throw new System.Exception("Invalid value for fiscalYearStartMonth (" + fiscalYearStartMonth + ").");
            }

            if (fiscalYearStartMonth == 0)
            {
                fiscalYearStartMonth = 1;
            }

            // The shift happens before both switches, so every relation is measured from
            // yesterday. For example, Last 7 days on Mar 10 with IncludeToday false covers Mar 3
            // through Mar 9.
            if (!NativeNullableUtility.IsNullBool(IncludeToday) && !(NativeNullableUtility.UnwrapBool(IncludeToday)))
            {
                nowDate = NativeDateUtility.AddToDate(nowDate, 0, 0, -1, 0, 0);
            }

            System.DateTime dfrom = nowDate;
            System.DateTime dto = nowDate;

            switch (Relation)
            {
                case PeriodRelation.All:
                    dfrom = nowDate;
                    break;
                case PeriodRelation.Last:
                    // Steps back Count whole periods. For Day and Week one day is added back, so
                    // Last 7 days on Mar 10 starts at Mar 3 + 1 = Mar 4, which with the end of Mar
                    // 11 covers exactly Mar 4..Mar 10. Longer periods get no such adjustment, so
                    // Last 1 month on Mar 10 starts at Feb 10.
                    dfrom = AddTime(nowDate, Period, -Count);
                    if (Period == Infragistics.ReportPlus.DashboardModel.PeriodType.Day || Period == Infragistics.ReportPlus.DashboardModel.PeriodType.Week)
                    {
                        dfrom = AddDays(dfrom, 1);
                    }
                    break;
                case PeriodRelation.Previous:
                    // Start of the period Count periods back; Previous 3 months on Mar 10 starts
                    // at FirstDayOf(Month, Dec 10) = Dec 1.
                    System.DateTime tmpNowS = AddTime(nowDate, Period, -Count);
                    dfrom = FirstDayOf(Period, tmpNowS, fiscalYearStartMonth);
                    break;
                case PeriodRelation.ToDate:
                case PeriodRelation.This:
                    // ToDate and This share the start of the current period and differ only in the
                    // end chosen below.
                    dfrom = FirstDayOf(Period, nowDate, fiscalYearStartMonth);
                    break;
                case PeriodRelation.Next:
                    // Next always starts at the first day of the period after the current one,
                    // whatever Count is.
                    dfrom = FirstDayOfNext(Period, nowDate, fiscalYearStartMonth);
                    break;
            }

            switch (Relation)
            {
                case PeriodRelation.All:
                    dto = nowDate;
                    break;
                case PeriodRelation.Last:
                case PeriodRelation.ToDate:
                    dto = nowDate;
                    break;
                case PeriodRelation.Previous:
                    // Previous always ends with the period just before the current one, regardless
                    // of Count. Continuing the example, LastDayOf(Month, Feb 10) is Feb 28 or 29,
                    // so the window runs from Dec 1 up to Mar 1, excluded.
                    System.DateTime tmpPrev = AddTime(nowDate, Period, -1);
                    dto = LastDayOf(Period, tmpPrev, fiscalYearStartMonth);
                    break;
                case PeriodRelation.This:
                    dto = LastDayOf(Period, nowDate, fiscalYearStartMonth);
                    break;
                case PeriodRelation.Next:
                    // Next ends at the last day of the period Count steps ahead, so Next 2 months
                    // on Mar 10 spans Apr 1 through May 31 before the one-day push.
                    System.DateTime tmpNext = AddTime(nowDate, Period, Count);
                    dto = LastDayOf(Period, tmpNext, fiscalYearStartMonth);
                    break;
            }

            // This step is skipped for All, so that range stays [nowDate, nowDate]. Day and Week
            // ends keep nowDate's time of day, because FirstDayOf returns those without resetting
            // the time.
            if (Relation != PeriodRelation.All && !NativeNullableUtility.IsNullDateTime(dto))
            {
                // dto is special, meaning, it's the time right at 00:00, meaning it's the point in time which should be excluded from it!
                dto = AddDays(NativeNullableUtility.UnwrapDateTime(dto), 1);
            }

            return new DateRange(dfrom, dto);
        }

        private static System.DateTime AddTime(System.DateTime start, PeriodType period, int count)
        {
            System.DateTime rv = start;
            // A negative count moves back. Week steps 7 days, Quarter 3 months and Semester 6
            // months; Semester is handled here, so any other unlisted value throws.
            switch (period)
            {
                case PeriodType.Day:
                    rv = AddDays(start, count);
                    break;
                case PeriodType.Week:
                    rv = AddDays(start, 7 * count);
                    break;
                case PeriodType.Quarter:
                    rv = AddMonths(start, count * 3);
                    break;
                case PeriodType.Month:
                    rv = AddMonths(start, count);
                    break;
                case PeriodType.Semester:
                    rv = AddMonths(start, count * 6);
                    break;
                case PeriodType.Year:
                    rv = AddYears(start, count);
                    break;
                default:
                    throw new System.Exception("Unhandled PeriodType.");

            }
            return rv;
        }

        private static System.DateTime FirstDayOfNext(PeriodType period, System.DateTime nowDate, int fiscalYearStartMonth)
        {
            // Steps one period forward and snaps to its start; for Month on Mar 10 this gives Apr
            // 10, which snaps to Apr 1.
            System.DateTime dateInNextPeriod = AddTime(nowDate, period, 1);
            return FirstDayOf(period, dateInNextPeriod, fiscalYearStartMonth);
        }

        private static System.DateTime FirstDayOf(PeriodType period, System.DateTime start, int fiscalYearStartMonth)
        {
            System.DateTime rv;

            // Day and Week keep the input's time of day. Month, Quarter, Semester and Year are
            // built as UTC midnight on the 1st.
            switch (period)
            {
                case PeriodType.Day:
                    rv = start;
                    break;
                case PeriodType.Week:
                    // DayOfWeek counts Monday as 1, so this moves back to the Monday of the same
                    // week; a Thursday (4) moves back 3 days.
                    rv = AddDays(start, -(DayOfWeek(start) - 1));
                    break;
                case PeriodType.Month:
                    int mm = Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetMonth(start);
                    int yy = Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetYear(start);
                    rv = NativeDateUtility.CreateUtcDateForMonth(mm, 1, yy, 0, 0);
                    break;
                case PeriodType.Quarter:
                case PeriodType.Semester:
                    int x = (period == PeriodType.Quarter) ? 3 : 6;
                    int mm1 = Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetMonth(start);
                    int yy1 = Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetYear(start);
                    // yystart is the calendar year in which the current fiscal year began; a month
                    // earlier than the fiscal start month belongs to the fiscal year that started
                    // in the previous calendar year.
                    int yystart = yy1;
                    if (mm1 < fiscalYearStartMonth)
                    {
                        yystart--;
                    }
                    // t counts whole quarters or semesters since the fiscal year began. With the
                    // fiscal start in April and a date in Feb 2024, yystart is 2023 and t = (2 - 4
                    // + 12) / 3 = 3, so the quarter begins at Apr 1 2023 + 9 months = Jan 1 2024.
                    // For Semester, t = 10 / 6 = 1, giving Oct 1 2023.
                    int t = (mm1 - fiscalYearStartMonth + ((yy1 - yystart) * 12)) / x;
                    rv = NativeDateUtility.AddToDate(NativeDateUtility.CreateUtcDateForMonth(fiscalYearStartMonth, 1, yystart, 0, 0), 0, t * x, 0, 0, 0);
                    break;
                case PeriodType.Year:
                    int yy2 = Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetYear(start);
                    // With the fiscal start in July, a date in Mar 2024 gives Jul 1 2023.
                    if (Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetMonth(start) < fiscalYearStartMonth)
                    {
                        yy2--;
                    }
                    rv = NativeDateUtility.CreateUtcDateForMonth(fiscalYearStartMonth, 1, yy2, 0, 0);
                    break;
                default:
                    throw new System.Exception("Unhandled PeriodType.");
            }

            return rv;
        }

        private static System.DateTime LastDayOf(PeriodType period, System.DateTime start, int fiscalYearStartMonth)
        {
            // Finds the start of the following period and steps back one day. For Month on Feb 10
            // 2024, Mar 10 snaps to Mar 1, and one day earlier is Feb 29.
            System.DateTime tmpF = AddTime(start, period, 1);
            return AddDays(FirstDayOf(period, tmpF, fiscalYearStartMonth), -1);
        }

        // This function is necessary as there isn't a way to get the days count in a month from the day, month and year specified (only the first day of that month)
        public static int DaysInMonth(int year, int month)
        {
            int nextMonth;
            int nextYear;
            // December rolls over to January of the next year. Stepping back one day from the 1st
            // of the next month gives the month's last day: for year 2024 and month 2, Mar 1 minus
            // one day is Feb 29, so the result is 29.
            if (month < 12)
            {
                nextMonth = month + 1;
                nextYear = year;
            }
            else
            {
                nextMonth = 1;
                nextYear = year + 1;
            }

            System.DateTime firstDayOfNextMonth = NativeDateUtility.CreateUtcDateForMonth(nextMonth, 1, nextYear, 0, 0);
            System.DateTime lastDayOfMonth = NativeDateUtility.AddToUTCDate(firstDayOfNextMonth, 0, 0, -1, 0, 0, 0);

            return Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetDay(lastDayOfMonth);
        }

        public static int DayOfWeek(System.DateTime date)
        {
            // Uses Zeller's congruence on the year, month and day fields, then remaps the result
            // so Monday is 1 and Sunday is 7.
            int year = Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetYear(date);
            int month = Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetMonth(date);
            int day = Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetDay(date);

            // January and February count as months 13 and 14 of the previous year, as the formula
            // requires.
            if (month < 3)
            {
                month += 12;
                year--;
            }

            int yearLowDigits = year % 100;
            int yearHighDigits = year / 100;

            // Worked example for Jan 1 2024: it becomes month 13 of 2023, so yearLowDigits is 23
            // and yearHighDigits is 20. The sum is 1 + 36 + 28 + 5 - 40 = 30, and 30 % 7 = 2.
            int dayValue = (day + ((13 * (month + 1)) / 5) + (yearLowDigits + (yearLowDigits / 4)) + (yearHighDigits / 4) - (2 * yearHighDigits)) % 7;
            // The -2 * yearHighDigits term can make the sum negative, and % in C# keeps the sign,
            // so adding 7 brings the value back into 0..6.
            if (dayValue < 0)
            {
                dayValue += 7;
            }

            // Monday is '1' 
            dayValue = ((dayValue + 5) % 7) + 1;
            // Zeller's 0 (Saturday) becomes 6 and 1 (Sunday) becomes 7; the example's 2 becomes 1,
            // Monday.
            return dayValue;
        }

        public override string ToString()
        {
            // Single-day This, Last/Previous and Next rules get day words. ToDate prints the
            // Period name unchanged, as in "Month to date". Other rules read like "Previous 3
            // months", or "This month" when Count is 1 or less, with no number or plural s.
            if (Relation == PeriodRelation.All)
            {
                return "All time";
            }
            else if (Relation == PeriodRelation.This && Count == 1 && Period == PeriodType.Day)
            {
                return "Today";
            }
            else if ((Relation == PeriodRelation.Last || Relation == PeriodRelation.Previous) && Count == 1 && Period == PeriodType.Day)
            {
                return "Yesterday";
            }
            else if (Relation == PeriodRelation.Next && Count == 1 && Period == PeriodType.Day)
            {
                return "Tomorrow";
            }
            if (Relation == PeriodRelation.ToDate)
            {
                return Period.ToString() + " to date";
            }
            return $"{Relation} {(Count > 1 ? Count.ToString() + " " : "")}{Period.ToString().ToLower()}{(Count > 1 ? "s" : "")}";
        }

        public virtual object Clone()
        {
            return new DateRule(this);
        }

        public virtual System.Collections.Generic.Dictionary<string, object> ToJson()
        {
            System.Collections.Generic.Dictionary<string, object> json = new System.Collections.Generic.Dictionary<string, object>();
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(json, "_type", Infragistics.ReportPlus.DataLayer.JsonUtility.GetClassTypeName(this));
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(json, "Relation", DashboardEnumSerialization.WritePeriodRelation(Relation));
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveInt(json, "Count", Count);
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(json, "Period", DashboardEnumSerialization.WritePeriodType(Period));
            // IncludeToday uses the optional-bool helper, matching LoadOptionalBool in the JSON
            // constructor.
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveOptionalBool(json, "IncludeToday", IncludeToday);
            return json;
        }

        public bool IsEqual(DateRule other)
        {
            if (NativeNullableUtility.IsNull(other))
            {
                return false;
            }

            if (Relation != other.Relation)
            {
                return false;
            }

            // Two All rules count as equal whatever their other fields hold.
            if (Relation == PeriodRelation.All)
            {
                return true;
            }

            // Nullable comparison: a null IncludeToday equals only another null.
            return Period == other.Period && Count == other.Count && IncludeToday == other.IncludeToday;
        }

        // Below: Legacy conversion utility functions.
        public static DateRule FromLegacyRule(DashboardDateRuleType oldRule)
        {
            return FromLegacyRule(oldRule, true);
        }

        public static DateRule FromLegacyRule(DashboardDateRuleType oldRule, bool includeToday)
        {
            // Each legacy value maps to a single-period rule, except TrailingTwelveMonths, which
            // becomes Previous 12 months. CustomRule throws, and any value not listed leaves the
            // result null.
            DateRule rv = null;

            switch (oldRule)
            {
                case DashboardDateRuleType.None:
                case DashboardDateRuleType.AllTime:
                    rv = new DateRule();
                    break;
                case DashboardDateRuleType.Today:
                    rv = new DateRule(PeriodRelation.This, PeriodType.Day);
                    break;
                case DashboardDateRuleType.Yesterday:
                    rv = new DateRule(PeriodRelation.Previous, PeriodType.Day);
                    break;
                case DashboardDateRuleType.LastWeek:
                    rv = new DateRule(PeriodRelation.Last, PeriodType.Week);
                    break;
                case DashboardDateRuleType.LastMonth:
                    rv = new DateRule(PeriodRelation.Last, PeriodType.Month);
                    break;
                case DashboardDateRuleType.LastYear:
                    rv = new DateRule(PeriodRelation.Last, PeriodType.Year);
                    break;
                case DashboardDateRuleType.ThisMonth:
                    rv = new DateRule(PeriodRelation.This, PeriodType.Month);
                    break;
                case DashboardDateRuleType.NextMonth:
                    rv = new DateRule(PeriodRelation.Next, PeriodType.Month);
                    break;
                case DashboardDateRuleType.PreviousMonth:
                    rv = new DateRule(PeriodRelation.Previous, PeriodType.Month);
                    break;
                case DashboardDateRuleType.MonthToDate:
                    rv = new DateRule(PeriodRelation.ToDate, PeriodType.Month);
                    break;
                case DashboardDateRuleType.ThisQuarter:
                    rv = new DateRule(PeriodRelation.This, PeriodType.Quarter);
                    break;
                case DashboardDateRuleType.NextQuarter:
                    rv = new DateRule(PeriodRelation.Next, PeriodType.Quarter);
                    break;
                case DashboardDateRuleType.PreviousQuarter:
                    rv = new DateRule(PeriodRelation.Previous, PeriodType.Quarter);
                    break;
                case DashboardDateRuleType.QuarterToDate:
                    rv = new DateRule(PeriodRelation.ToDate, PeriodType.Quarter);
                    break;
                case DashboardDateRuleType.ThisYear:
                    rv = new DateRule(PeriodRelation.This, PeriodType.Year);
                    break;
                case DashboardDateRuleType.NextYear:
                    rv = new DateRule(PeriodRelation.Next, PeriodType.Year);
                    break;
                case DashboardDateRuleType.PreviousYear:
                    rv = new DateRule(PeriodRelation.Previous, PeriodType.Year);
                    break;
                case DashboardDateRuleType.YearToDate:
                    rv = new DateRule(PeriodRelation.ToDate, PeriodType.Year);
                    break;
                case DashboardDateRuleType.TrailingTwelveMonths:
                    rv = new DateRule(PeriodRelation.Previous, 12, PeriodType.Month);
                    break;
                case DashboardDateRuleType.CustomRule:
                    throw new System.Exception("Unhandled date rule type.");
            }

            if (rv != null)
            {
                // Assigned through the private setter, so Initialize's Last/ToDate check does not
                // apply, and every non-null result carries the flag, including This and Previous
                // rules.
                rv.IncludeToday = includeToday;
            }

            return rv;
        }

        // Below: Legacy conversion utility functions.
        public DashboardDateRuleType? ToLegacyRule()
        {
            // Stays null for combinations with no legacy value, such as Last Day, any Semester
            // rule, or a Count other than 1, or 12 outside Previous Month. IncludeToday is not
            // considered.
            DashboardDateRuleType? rv = null;

            if (Relation == PeriodRelation.All)
            {
                rv = DashboardDateRuleType.AllTime;
            }
            else if (Count == 1)
            {
                // The default branch throws only for a relation outside All, Last, Previous, This,
                // ToDate and Next, since All is handled above.
                switch (Relation)
                {
                    case PeriodRelation.Last:
                        if (Period == PeriodType.Week)
                        {
                            rv = DashboardDateRuleType.LastWeek;
                        }

                        if (Period == PeriodType.Month)
                        {
                            rv = DashboardDateRuleType.LastMonth;
                        }

                        if (Period == PeriodType.Year)
                        {
                            rv = DashboardDateRuleType.LastYear;
                        }

                        break;
                    case PeriodRelation.Previous:
                        if (Period == PeriodType.Day)
                        {
                            rv = DashboardDateRuleType.Yesterday;
                        }

                        if (Period == PeriodType.Month)
                        {
                            rv = DashboardDateRuleType.PreviousMonth;
                        }

                        if (Period == PeriodType.Quarter)
                        {
                            rv = DashboardDateRuleType.PreviousQuarter;
                        }

                        if (Period == PeriodType.Year)
                        {
                            rv = DashboardDateRuleType.PreviousYear;
                        }

                        break;
                    case PeriodRelation.This:
                        if (Period == PeriodType.Day)
                        {
                            rv = DashboardDateRuleType.Today;
                        }

                        if (Period == PeriodType.Month)
                        {
                            rv = DashboardDateRuleType.ThisMonth;
                        }

                        if (Period == PeriodType.Quarter)
                        {
                            rv = DashboardDateRuleType.ThisQuarter;
                        }

                        if (Period == PeriodType.Year)
                        {
                            rv = DashboardDateRuleType.ThisYear;
                        }

                        break;
                    case PeriodRelation.ToDate:
                        if (Period == PeriodType.Month)
                        {
                            rv = DashboardDateRuleType.MonthToDate;
                        }

                        if (Period == PeriodType.Quarter)
                        {
                            rv = DashboardDateRuleType.QuarterToDate;
                        }

                        if (Period == PeriodType.Year)
                        {
                            rv = DashboardDateRuleType.YearToDate;
                        }

                        break;
                    case PeriodRelation.Next:
                        if (Period == PeriodType.Month)
                        {
                            rv = DashboardDateRuleType.NextMonth;
                        }

                        if (Period == PeriodType.Quarter)
                        {
                            rv = DashboardDateRuleType.NextQuarter;
                        }

                        if (Period == PeriodType.Year)
                        {
                            rv = DashboardDateRuleType.NextYear;
                        }

                        break;
                    default:
                        throw new System.Exception("Unhandled date rule.");
                }
            }
            else if (Count == 12 && Relation == PeriodRelation.Previous && Period == PeriodType.Month)
            {
                rv = DashboardDateRuleType.TrailingTwelveMonths;
            }

            return rv;
        }

        private static System.DateTime AddDays(System.DateTime d, int n)
        {
            // Each of the three helpers puts its amount into the years, months or days slot of
            // AddToUTCDate and leaves the other slots at zero.
            return NativeDateUtility.AddToUTCDate(NativeNullableUtility.UnwrapDateTime(d), 0, 0, n, 0, 0, 0);
        }

        private static System.DateTime AddMonths(System.DateTime d, int n)
        {
            return NativeDateUtility.AddToUTCDate(NativeNullableUtility.UnwrapDateTime(d), 0, n, 0, 0, 0, 0);
        }

        private static System.DateTime AddYears(System.DateTime d, int n)
        {
            return NativeDateUtility.AddToUTCDate(NativeNullableUtility.UnwrapDateTime(d), n, 0, 0, 0, 0, 0);
        }
    }
}
