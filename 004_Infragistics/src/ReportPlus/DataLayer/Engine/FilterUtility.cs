/*
 * Decides whether dashboard fields carry an active filter or sort, and turns date filter rules
 * into concrete date ranges. The filter checks run from FieldIsFiltered through IsFilterFiltering
 * into IsFilteredByRule, which looks at each filter subtype's rule and operand. The date-range
 * methods first resolve "today", either from a time-zone callback or from the data layer context.
 * They then hand it to DateRule.GetRange, after DateRule.FromLegacyRule has converted any legacy
 * enum rule. Fiscal year helpers accept start months 2 through 12 and fall back to the calendar
 * year otherwise. Every member is static and none keeps state.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class FilterUtility
    {
        #region Check filtering

        /// <summary>
        /// A field counts as filtered only when it has a filter whose type is not AllValues and
        /// whose settings actually restrict values, as IsFilterFiltering decides.
        /// </summary>
        internal static bool FieldIsFiltered(Field field)
        {
            Filter filter = field.Filter;
            if (filter == null || filter.FilterType == DashboardFilterEnumType.AllValues)
            {
                return false;
            }

            return IsFilterFiltering(filter);
        }

        /// <summary>
        /// Returns a new list in input order; an empty input gives an empty list.
        /// </summary>
        internal static List<Field> GetFilteredFields(List<Field> fields)
        {
            List<Field> filteredFields = new List<Field>();
            int count = fields.Count;
            for (int i = 0; i < count; i++)
            {
                Field field = fields[i];
                if (FieldIsFiltered(field))
                {
                    filteredFields.Add(field);
                }
            }

            return filteredFields;
        }

        #endregion

        #region Check sorted

        internal static bool FieldIsSorted(Field field)
        {
            return field.Sorting != DashboardSortingType.None;
        }

        #endregion

        /// <summary>
        /// True only for DateTime settings whose fiscal start month passes
        /// IsValidFiscalYearStartMonth; any other settings type gives false.
        /// </summary>
        internal static bool FieldHasValidFiscalYearStartMonth(Field field)
        {
            return field.Settings is DateTimeFieldSettings && IsValidFiscalYearStartMonth(((DateTimeFieldSettings)field.Settings).DateFiscalYearStartMonth);
        }

        /// <summary>
        /// Accepts 2 through 12 only, so 1, 0 and out-of-range values all take the calendar-year
        /// paths, which start at January anyway.
        /// </summary>
        public static bool IsValidFiscalYearStartMonth(int startMonth)
        {
            return startMonth > 1 && startMonth < 13;
        }

        /// <summary>
        /// Returns 0 both for non-date settings and for invalid months, so a stored 1 comes back as
        /// 0 and the fiscal helpers treat it as the calendar year.
        /// </summary>
        public static int GetFiscalYearStartMonth(Field field)
        {
            if (field.Settings is DateTimeFieldSettings)
            {
                int startMonth = ((DateTimeFieldSettings)field.Settings).DateFiscalYearStartMonth;
                if (!FilterUtility.IsValidFiscalYearStartMonth(startMonth))
                {
                    return 0;
                }
                else
                {
                    return startMonth;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// SelectedValues filters need at least one selected value, FilterEmptyValues always
        /// filters, and FilterByRule defers to the rule check. Every other filter type, AllValues
        /// included, reports no filtering.
        /// </summary>
        public static bool IsFilterFiltering(Filter filter)
        {
            switch (filter.FilterType)
            {
                case DashboardFilterEnumType.SelectedValues:
                    return filter.SelectedValues != null && filter.SelectedValues.Count > 0;
                case DashboardFilterEnumType.FilterEmptyValues:
                    return true;
                case DashboardFilterEnumType.FilterByRule:
                    return IsFilteredByRule(filter);
            }

            return false;
        }

        /// <summary>
        /// Tests the filter against each subtype in turn; a rule counts only when it is set and has
        /// the operand it needs. Filter types not listed here give false, as do Xmla regular
        /// filters whose rule is neither a string rule nor a number rule.
        /// </summary>
        internal static bool IsFilteredByRule(Filter filter)
        {
            if (filter is StringFilter)
            {
                StringFilter stringFilter = (StringFilter)filter;

                if (stringFilter.RuleType == DashboardStringRuleType.None)
                {
                    return false;
                }

                // A string rule without a non-empty operand is treated as no filter, so a rule
                // type chosen with a blank value does not filter.
                if (stringFilter.Value == null || stringFilter.Value.Length == 0)
                {
                    return false;
                }

                return true;
            }
            else if (filter is NumberFilter)
            {
                NumberFilter numberFilter = (NumberFilter)filter;

                // Value-based rules count only with a non-null number, the two average rules take
                // no operand and always count, and unknown rule types give false.
                switch (numberFilter.RuleType)
                {
                    case DashboardNumberRuleType.TopItems:
                    case DashboardNumberRuleType.TopPercent:
                    case DashboardNumberRuleType.BottomItems:
                    case DashboardNumberRuleType.BottomPercent:
                    case DashboardNumberRuleType.AboveValue:
                    case DashboardNumberRuleType.BelowValue:
                    case DashboardNumberRuleType.AboveEqualsValue:
                    case DashboardNumberRuleType.BelowEqualsValue:
                        return !NativeDataLayerUtility.IsNullDouble(numberFilter.Value);
                    case DashboardNumberRuleType.AboveAverage:
                    case DashboardNumberRuleType.BelowAverage:
                        return true;
                    default:
                        return false;
                }
            }
            else if (filter is DateTimeFilter)
            {
                DateTimeFilter dateTimeFilter = (DateTimeFilter)filter;
                // Relative date rules other than None and AllTime need no operand and always
                // count; CustomRange needs a range object with at least one end set.
                switch (dateTimeFilter.RuleType) {
                    case DashboardDateRuleType.CustomRange:
                        if(dateTimeFilter.CustomDateRange == null)
                        {
                            return false;
                        }
                        bool isStartSet = !NativeNullableUtility.IsNullDateTime(dateTimeFilter.CustomDateRange.From);
                        bool isEndSet = !NativeNullableUtility.IsNullDateTime(dateTimeFilter.CustomDateRange.To);
                        return isStartSet || isEndSet; //at least one within the range is set
                    case DashboardDateRuleType.None:
                    case DashboardDateRuleType.AllTime:
                        return false;
                    default:
                        return true;
                }
            }
            else if (filter is TimeFilter)
            {
                TimeFilter timeFilter = (TimeFilter)filter;
                // A time filter filters only through CustomRange; every other time rule type gives
                // false.
                if (timeFilter.RuleType == DashboardTimeRuleType.CustomRange)
                {
                    if (timeFilter.CustomTimeRange == null)
                    {
                        return false;
                    }
                    bool isStartSet = !NativeNullableUtility.IsNullDateTime(timeFilter.CustomTimeRange.From);
                    bool isEndSet = !NativeNullableUtility.IsNullDateTime(timeFilter.CustomTimeRange.To);
                    return isStartSet || isEndSet;  //at least one within the range is set
                }

                return false;
            }
            else if (filter is XmlaDateFilter)
            {
                XmlaDateFilter xmlaDateFilter = (XmlaDateFilter)filter;
                // Same decisions as for DateTimeFilter, applied to the Xmla date filter's rule and
                // range.
                switch (xmlaDateFilter.RuleType)
                {
                    case DashboardDateRuleType.CustomRange:
                        if (xmlaDateFilter.CustomDateRange == null)
                        {
                            return false;
                        }
                        bool isStartSet = !NativeNullableUtility.IsNullDateTime(xmlaDateFilter.CustomDateRange.From);
                        bool isEndSet = !NativeNullableUtility.IsNullDateTime(xmlaDateFilter.CustomDateRange.To);
                        return isStartSet || isEndSet; //at least one within the range is set
                    case DashboardDateRuleType.None:
                    case DashboardDateRuleType.AllTime:
                        return false;
                    default:
                        return true;
                }
            }
            else if (filter is XmlaRegularFilter)
            {
                XmlaRegularFilter xmlaRegularFilter = (XmlaRegularFilter)filter;
                XmlaFilterRule filterRule = xmlaRegularFilter.FilterRule;
                // The Xmla regular filter wraps either a string rule or a number rule and applies
                // the same operand checks as StringFilter and NumberFilter.
                if (filterRule is XmlaStringFilterRule)
                {
                    XmlaStringFilterRule stringFilterRule = (XmlaStringFilterRule)filterRule;

                    if (stringFilterRule.RuleType == DashboardStringRuleType.None)
                    {
                        return false;
                    }

                    if (stringFilterRule.Value == null || stringFilterRule.Value.Length == 0)
                    {
                        return false;
                    }

                    return true;
                }
                else if (filterRule is XmlaNumberFilterRule)
                {
                    XmlaNumberFilterRule numberFilterRule = (XmlaNumberFilterRule)filterRule;

                    switch (numberFilterRule.RuleType)
                    {
                        case DashboardNumberRuleType.TopItems:
                        case DashboardNumberRuleType.TopPercent:
                        case DashboardNumberRuleType.BottomItems:
                        case DashboardNumberRuleType.BottomPercent:
                        case DashboardNumberRuleType.AboveValue:
                        case DashboardNumberRuleType.BelowValue:
                        case DashboardNumberRuleType.AboveEqualsValue:
                        case DashboardNumberRuleType.BelowEqualsValue:
                            return !NativeDataLayerUtility.IsNullDouble(numberFilterRule.Value);
                        case DashboardNumberRuleType.AboveAverage:
                        case DashboardNumberRuleType.BelowAverage:
                            return true;
                        default:
                            return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the filter's own custom range, a custom rule's range or a legacy rule's range.
        /// Ranges from custom rules and legacy rules have their end pulled back by AddToUTCDate
        /// with a -1 offset; CustomRange is returned without that step. AllTime and None reach the
        /// legacy path and yield an empty DateRange.
        /// </summary>
        public static DateRange GetDateRangeForFilter(IDateRangeSpec filter, bool convertToTimeZone, ObjectForObjectBlock convertToTimeZoneFunction)
        {
            DateRange range = null;
            switch(filter.RuleType)
            {
                case DashboardDateRuleType.CustomRange:
                    range = filter.CustomDateRange;
                    break;
                case DashboardDateRuleType.CustomRule:
                    range = GetDateRangeForRule(filter.CustomRule, convertToTimeZone, convertToTimeZoneFunction);
                    // range.To must be set here, since reading Value of an empty nullable throws.
                    range.To = NativeDateUtility.AddToUTCDate(range.To.Value, 0, 0, -1);  //because SQL clause is inclusive
                    break;
                default:
                    //Legacy rule
                    range = GetDateRangeForLegacyRule(filter.RuleType, convertToTimeZone, convertToTimeZoneFunction);
                    break;
            }

            return range;
        }

        /// <summary>
        /// today is a date rebuilt from year, month and day, taken either from the plain UTC day or
        /// from the callback's converted time.
        /// </summary>
        public static DateRange GetDateRangeForRule(DateRule rule, bool convertToTimeZone, ObjectForObjectBlock convertToTimeZoneFunction)
        {
            DateTime today = GetToday(convertToTimeZone, convertToTimeZoneFunction);
            return rule.GetRange(today);
        }

        private static DateTime GetToday(bool convertToTimeZone, ObjectForObjectBlock convertToTimeZoneFunction)
        {
            if (!convertToTimeZone)
            {
                return NativeDateUtility.UtcToday();
            }

            // Passes the current UTC instant rather than the UTC day, so the callback can move it
            // across midnight into another day.
            return AdjustDateToTimeZone(NativeDateUtility.UtcNow(), convertToTimeZoneFunction);
        }

        /// <summary>
        /// Reads today through DataLayerUtility; a request context that is not a RequestContext
        /// reaches it as null because of the as cast.
        /// </summary>
        private static DateTime GetToday(IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            return DataLayerUtility.GetToday(dataLayerContext, requestContext as RequestContext);
        }

        public static DateRange GetDateRangeForRule(DateRule rule, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            DateTime today = GetToday(dataLayerContext, requestContext);
            return rule.GetRange(today);
        }

        public static DateRange GetDateRangeForLegacyRule(DashboardDateRuleType rule, int fiscalYearStartMonth, bool includeToday, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            DateTime today = GetToday(dataLayerContext, requestContext);
            return GetDateRangeForLegacyRule(rule, fiscalYearStartMonth, includeToday, today);
        }

        /// <summary>
        /// Evaluates the legacy rule against the given day with the given fiscal start month;
        /// unlike the callback overload, it makes no end adjustment.
        /// </summary>
        public static DateRange GetDateRangeForLegacyRule(DashboardDateRuleType rule, int fiscalYearStartMonth, bool includeToday, DateTime utcToday)
        {
            DateRule dateRule = DateRule.FromLegacyRule(rule, includeToday);
            return dateRule.GetRange(utcToday, fiscalYearStartMonth);
        }

        /// <summary>
        /// Always evaluates with fiscal start month 0 (calendar year) and today included, then
        /// pulls the end back the same way GetDateRangeForFilter does for custom rules.
        /// </summary>
        public static DateRange GetDateRangeForLegacyRule(DashboardDateRuleType rule, bool convertToTimeZone, ObjectForObjectBlock convertToTimeZoneFunction)
        {
            // CustomRule and CustomRange need the filter's own rule or range object, which a bare
            // enum value cannot supply, so both throw here.
            if (rule == DashboardDateRuleType.CustomRule)
            {
                throw new Exception("This method cannot evaluate CustomRule.");
            }

            if (rule == DashboardDateRuleType.CustomRange)
            {
                throw new Exception("This method cannot evaluate CustomRange.");
            }

            // These rules set no limit and get an empty DateRange, not null.
            if (rule == DashboardDateRuleType.AllTime || rule == DashboardDateRuleType.None)
            {
                return new DateRange();
            }

            DateTime today = GetToday(convertToTimeZone, convertToTimeZoneFunction);
            DateRange range = FilterUtility.GetDateRangeForLegacyRule(rule, 0, true, today);

            range.To = NativeDateUtility.AddToUTCDate(range.To.Value, 0, 0, -1);  //because SQL clause is inclusive

            return range;
        }

        private static DateTime AdjustDateToTimeZone(DateTime dt, ObjectForObjectBlock convertToTimeZoneFunction)
        {
            // The callback receives the boxed instant and must return a DateTime or null; any
            // other result type makes this cast throw.
            DateTime? now = (DateTime?)convertToTimeZoneFunction.Invoke(dt);
            if (now == null)
            {
                // In this case the caller gets the full UTC instant, time of day included, rather
                // than a date.
                LoggerFactory.Instance.GetLogger().Error("Failed to adjust date to current time zone. Returning the original date.");
                return dt;
            }
            DateTime nowUnwrapped = NativeNullableUtility.UnwrapDateTime(now);
            // Keeps only the converted year, month and day, dropping the time of day.
            return NativeDateUtility.CreateUtcDateForMonth(NativeDataLayerUtility.GetMonth(nowUnwrapped), NativeDataLayerUtility.GetDay(nowUnwrapped), NativeDataLayerUtility.GetYear(nowUnwrapped));
        }

        public static DateTime GetFirstDateOfTheMonthForDate(DateTime today)
        {
            // Keeps the year and month and sets the day to 1.
            return NativeDateUtility.CreateUtcDateForMonth(NativeDataLayerUtility.GetMonth(today), 1, NativeDataLayerUtility.GetYear(today));
        }

        /// <summary>
        /// Fiscal years begin on the first day of the start month, and a date before that month
        /// belongs to the fiscal year that began in the previous calendar year. For example, a date
        /// in March of year Y with start month 4 gives April 1 of Y-1, and with start month 0 or 1
        /// gives January 1 of Y.
        /// </summary>
        public static DateTime GetFirstDateOfTheYearForDate(DateTime today, int fiscalYearStartMonth)
        {
            int year = NativeDataLayerUtility.GetYear(today);
            int month;
            if(FilterUtility.IsValidFiscalYearStartMonth(fiscalYearStartMonth))
            {
                if(NativeDataLayerUtility.GetMonth(today) < fiscalYearStartMonth)
                {
                    year -= 1;
                }
                month = fiscalYearStartMonth;
            }
            else
            {
                month = 1;
            }

            return NativeDateUtility.CreateUtcDateForMonth(month, 1, year);
        }

        public static DateTime GetFirstDateOfTheQuarterForDate(DateTime today, int fiscalYearStartMonth)
        {
            int year = NativeDataLayerUtility.GetYear(today);
            int month = NativeDataLayerUtility.GetMonth(today);

            if(FilterUtility.IsValidFiscalYearStartMonth(fiscalYearStartMonth))
            {
                int monthDelta;
                if(month < fiscalYearStartMonth)
                {
                    year--;
                    // monthDelta is the zero-based month within the fiscal year; for month 2 and
                    // start month 4 it is 12 + 2 - 4 = 10.
                    monthDelta = 12 + month - fiscalYearStartMonth;
                }
                else
                {
                    monthDelta = month - fiscalYearStartMonth;
                }

                DateTime beginningOfFiscalYear = NativeDateUtility.CreateUtcDateForMonth(fiscalYearStartMonth, 1, year);
                // Rounds monthDelta down to a multiple of three: delta 10 gives 9, and 9 months
                // added to April 1 of Y-1 give January 1 of Y as the quarter start.
                int quarterMonth = (monthDelta / 3) * 3;
                if(quarterMonth > 0)
                {
                    return NativeDateUtility.AddToUTCDate(beginningOfFiscalYear, 0, quarterMonth, 0, 0, 0, 0);
                }
                return beginningOfFiscalYear;
            }
            // Calendar quarters: month 8 gives ((8 - 1) / 3) * 3 + 1 = 7, so July 1.
            return NativeDateUtility.CreateUtcDateForMonth(((month - 1) / 3) * 3 + 1, 1, year);
        }

        /// <summary>
        /// Passes the fiscal start month as stored in the date settings, without
        /// IsValidFiscalYearStartMonth, or 0 when there are no date settings. The false flag makes
        /// custom ranges honour their IsDateTimeFilter flag.
        /// </summary>
        public static DateRange ComputeDateTimeRange(Field field, IDateRangeSpec filter, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            int fiscalYearStartMonth = field != null && field.Settings is DateTimeFieldSettings ?
                ((DateTimeFieldSettings)field.Settings).DateFiscalYearStartMonth : 0;
            return ComputeDateTimeRange(filter, fiscalYearStartMonth, false, dataLayerContext, requestContext);
        }

        /// <summary>
        /// Returns null when the filter does not limit dates. Unlike GetDateRangeForFilter, it
        /// applies no end adjustment, passes the fiscal start month on and takes today from the
        /// data layer context.
        /// </summary>
        public static DateRange ComputeDateTimeRange(IDateRangeSpec filter, int dateFiscalYearStartMonth, bool ignoreCustomRangeIsDateTimeFilterFlag, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            switch(filter.RuleType)
            {
                case DashboardDateRuleType.None:
                case DashboardDateRuleType.AllTime:
                    return null;
                case DashboardDateRuleType.CustomRange:
                    {
                        if(filter.CustomDateRange != null)
                        {
                            // Date-only ranges, or any range when the flag is set, get both ends
                            // adjusted by NativeDateFilterUtility; ranges flagged as date-time are
                            // returned as stored.
                            if (ignoreCustomRangeIsDateTimeFilterFlag || !filter.CustomDateRange.IsDateTimeFilter)
                            {
                                return new DateRange
                                {
                                    From = NativeDateFilterUtility.AdjustCustomRangeFrom(filter.CustomDateRange.From),
                                    To = NativeDateFilterUtility.AdjustCustomRangeTo(filter.CustomDateRange.To)
                                };
                            }
                            return filter.CustomDateRange;
                        }
                        return null;
                    }
                case DashboardDateRuleType.CustomRule:
                    {
                        // A missing rule, or a rule whose relation is All, sets no limit and
                        // yields null.
                        if(filter.CustomRule != null && filter.CustomRule.Relation != PeriodRelation.All)
                        {
                            DateTime today = GetToday(dataLayerContext, requestContext);
                            return filter.CustomRule.GetRange(today, dateFiscalYearStartMonth);
                        }
                        return null;
                    }
            }

            // Remaining rule types are legacy relative rules and are evaluated with the filter's
            // IncludeToday setting.
            return FilterUtility.GetDateRangeForLegacyRule(filter.RuleType, dateFiscalYearStartMonth, filter.IncludeToday, dataLayerContext, requestContext);
        }

        public static bool ComputeDisplayInLocalTimeZone(Field field)
        {
            // Gives false for a missing field or for non-date settings, and otherwise returns the
            // field's own DisplayInLocalTimeZone setting.
            if (field == null || !(field.Settings is DateTimeFieldSettings))
            {
                return false;
            }

            return ((DateTimeFieldSettings)field.Settings).DisplayInLocalTimeZone;
        }
    }
}
