/*
 * Static helpers for the data layer: provider checks, account ids taken from token state, date
 * arithmetic for aggregation periods and named ranges, conversions between List and CPList, and
 * readable descriptions of global filters. GetToday and GetNow share GetNowByUserTimeZone. That
 * helper yields a user-zone time only when the setting is on and the request supplies a time zone;
 * otherwise both callers fall back to the context's UTC clock. GetFilterDescriptions calls
 * GetDateRangeDescription for date filters, which formats each date through FmtDate with a
 * localized pattern.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    public class DataLayerUtility
    {
        public DataLayerUtility()
        {

        }

        /// <summary>
        /// True only outside an embedded SDK and only for the OneDrive, Dropbox or Google Drive
        /// keys. Equals makes the match exact and case-sensitive, and a null key gives false.
        /// </summary>
        public static bool HasPublicLinkSupport(String providerKey, bool isSdkEmbedded)
        {
            return !isSdkEmbedded &&
                  providerKey != null &&
                  (ProviderKeys.OneDriveProviderKey.Equals(providerKey)
                  || ProviderKeys.DropboxProviderKey.Equals(providerKey)
                  || ProviderKeys.GoogleDriveProviderKey.Equals(providerKey));
        }

        /// <summary>
        /// Chooses where the account id lives for each provider: the e-mail in UserInfo, a key of
        /// Token or UserInfo read as a JSON object, AdditionalIdentifier, or the QuickBooks parser
        /// fed the serialized token state. A null tokenState gives null, as do a Box-style provider
        /// without UserInfo and any provider not listed.
        /// </summary>
        public static string GetAccountIdForProviderTokenState(CloudProviderType cpt, TokenState tokenState)
        {
            if (tokenState == null)
            {
                return null;
            }
            switch (cpt)
            {
                case CloudProviderType.Box:
                case CloudProviderType.ProviderTypeWorkfront:
                case CloudProviderType.ProviderTypeNetSuite:
                case CloudProviderType.ProviderTypeAlibaba:
                case CloudProviderType.ProviderTypeZendeskSupport:
                    if (tokenState.UserInfo != null)
                    {
                        return tokenState.UserInfo.GetEmail();
                    }
                    break;
                case CloudProviderType.Dropbox:
                    // token is of type [CPJSONObject]
                    return ((CPJSONObject)tokenState.Token).ResolveStringForKey("account_id");
                case CloudProviderType.ProviderTypeGitHub:
                    // UserInfo is of type [CPJSONObject]
                    return ((CPJSONObject)tokenState.UserInfo).ResolveStringForKey("login");
                case CloudProviderType.Facebook:
                case CloudProviderType.ProviderTypeFlurry:
                case CloudProviderType.ProviderTypeSmartsheet:
                    return tokenState.AdditionalIdentifier;
                case CloudProviderType.ProviderTypeSunrise:
                    // token is of type [CPJSONObject]
                    return ((CPJSONObject)tokenState.Token).ResolveStringForKey("resource");
                case CloudProviderType.ProviderTypeFreshdesk:
                    return tokenState.AdditionalIdentifier;
                case CloudProviderType.ProviderTypeTalkdesk:
                    return tokenState.AdditionalIdentifier;
                case CloudProviderType.QuickBooks:
                    return QuickBooksOAuthProvider.AccountId(tokenState.GetJSON().ConvertToString());
            }
            return null;
        }

        /// <summary>
        /// Returns the last day of the period containing dt, keeping dt's hour and minute. Day,
        /// Hour, Minute and any type not listed return dt unchanged.
        /// </summary>
        public static DateTime LastDateForPeriod(DateTime dt, DashboardDateAggregationType aggregationType)
        {
            int year = NativeDataLayerUtility.GetYear(dt);
            int month = NativeDataLayerUtility.GetMonth(dt);
            int hour = NativeDataLayerUtility.GetHour(dt);
            int minute = NativeDataLayerUtility.GetMinute(dt);
            // endDay starts as the first of dt's month. Each period case moves it forward to the
            // first month of the next period, then steps back one day.
            DateTime endDay = NativeDateUtility.CreateUtcDateForMonth(month, 1, year, hour, minute);
            switch (aggregationType)
            {
                case DashboardDateAggregationType.Day:
                case DashboardDateAggregationType.Hour:
                case DashboardDateAggregationType.Minute:
                    return dt;
                case DashboardDateAggregationType.Month:
                    endDay = NativeDateUtility.AddToUTCDate(endDay, 0, 1, 0, 0, 0, 0);
                    return NativeDateUtility.AddToUTCDate(endDay, 0, 0, -1, 0, 0, 0);
                case DashboardDateAggregationType.Quarter:
                    // Months to the start of the next quarter. For May (5), ((4/3)+1)*3+1-5 = 2,
                    // so July 1 minus a day gives June 30. For March the value is 1, giving March
                    // 31.
                    int monthInQuarter = ((month - 1) / 3 + 1) * 3 + 1 - month;
                    endDay = NativeDateUtility.AddToUTCDate(endDay, 0, monthInQuarter, 0, 0, 0, 0);
                    return NativeDateUtility.AddToUTCDate(endDay, 0, 0, -1, 0, 0, 0);
                case DashboardDateAggregationType.Semester:
                    // Same scheme in six-month blocks. For August (8), ((7/6)+1)*6+1-8 = 5, which
                    // reaches January 1 of the next year and so gives December 31.
                    int monthInSemester = ((month - 1) / 6 + 1) * 6 + 1 - month;
                    endDay = NativeDateUtility.AddToUTCDate(endDay, 0, monthInSemester, 0, 0, 0, 0);
                    return NativeDateUtility.AddToUTCDate(endDay, 0, 0, -1, 0, 0, 0);
                case DashboardDateAggregationType.Year:
                    // 13 - month always reaches January 1 of the next year; December gives 1.
                    int monthInYear = 13 - month;
                    endDay = NativeDateUtility.AddToUTCDate(endDay, 0, monthInYear, 0, 0, 0, 0);
                    return NativeDateUtility.AddToUTCDate(endDay, 0, 0, -1, 0, 0, 0);
                default:
                    return dt;
            }
        }

        /// <summary>
        /// Returns midnight of the current date, in the user's time zone when GetNowByUserTimeZone
        /// yields a value and in UTC otherwise.
        /// </summary>
        public static DateTime GetToday(IDataLayerContext dataLayerContext, RequestContext requestContext)
        {
            DateTime? userToday = GetNowByUserTimeZone(dataLayerContext, requestContext);
            if (NativeNullableUtility.IsNullDateTime(userToday))
            {
                return dataLayerContext.DateTime.UtcToday;
            }
            DateTime notNullUserToday = NativeNullableUtility.UnwrapDateTime(userToday);
            // we need to return only the day, otherwise we will get the current time as well
            return NativeDateUtility.CreateUtcDateForMonth(NativeDataLayerUtility.GetMonth(notNullUserToday), NativeDataLayerUtility.GetDay(notNullUserToday), NativeDataLayerUtility.GetYear(notNullUserToday), 0, 0);
        }
        /// <summary>
        /// Unlike GetToday, keeps the time of day.
        /// </summary>
        public static DateTime GetNow(IDataLayerContext dataLayerContext, RequestContext requestContext)
        {
            DateTime? userToday = GetNowByUserTimeZone(dataLayerContext, requestContext);
            if (NativeNullableUtility.IsNullDateTime(userToday))
            {
                return dataLayerContext.DateTime.UtcNow;
            }
            else
            {
                return NativeNullableUtility.UnwrapDateTime(userToday);
            }
        }
        /// <summary>
        /// Yields null, so callers use UTC, in three cases: when UseTimeZoneFromUserForNamedRanges
        /// is off, when there is no request context (the only case logged as an error), or when the
        /// request carries no time zone.
        /// </summary>
        private static DateTime? GetNowByUserTimeZone(IDataLayerContext dataLayerContext, RequestContext requestContext)
        {
            if (!dataLayerContext.Settings.General.UseTimeZoneFromUserForNamedRanges)
            {
                return null;
            }
            if (requestContext == null)
            {
                LoggerFactory.Instance.GetLogger().Error("The requestContext is unknown. Falling back to UTC 'Today'/'Now'");
                return null;
            }
            String userTimeZone = requestContext.UserTimeZone;
            if (userTimeZone == null)
            {
                return null;
            }
            // The user's local time is derived from the context clock's UtcNow, so whatever clock
            // the context supplies also drives the user-zone result.
            return NativeDataLayerUtility.ApplyTimeZone(dataLayerContext.DateTime.UtcNow, userTimeZone);
        }

        /// <summary>
        /// Builds a new list holding the same element references; the cast to Object changes
        /// nothing.
        /// </summary>
        public static List<Object> CreateNativeList(List<Object> other)
        {
            List<Object> toRet = new List<Object>();
            for (int i = 0; i < other.Count; i++)
            {
                toRet.Add((Object)other[i]);
            }
            return toRet;
        }
        /// <summary>
        /// Each element is cast to String, so a non-string element throws InvalidCastException,
        /// while null elements pass through.
        /// </summary>
        public static List<String> ConvertNativeStringListFromCPList(CPList list)
        {
            List<String> queryToReturn = new List<String>();
            for (int i = 0; i < list.Count; i++)
            {
                queryToReturn.Add((String)list[i]);
            }
            return queryToReturn;
        }
        public static CPList ConvertCPListFromNativeStringList(List<String> list)
        {
            CPList returnItems = new CPList();

            for (int i = 0; i < list.Count; i++)
            {
                returnItems.Add((Object)list[i]);
            }

            return returnItems;
        }

        /// <summary>
        /// Produces one KeyValuePair per filter, in input order, pairing a title with a CPList of
        /// text lines. Each element must be a GlobalFilter or the cast throws.
        /// </summary>
        public static CPList GetFilterDescriptions(CPList filters, String language)
        {
            CPList returnFilterDescriptions = new CPList();
            for (int i = 0; i < filters.Count; i++)
            {
                CPList resultDescriptionStringList = new CPList();
                String filterTitle = null;

                // This method deals with getting a user friendly text for the selected values
                // that are stored in the filter
                GlobalFilter filter = (GlobalFilter)filters[i];
                if (filter.Title != null)
                {
                    filterTitle = filter.Title;
                }
                else
                {
                    // An untitled filter gets its localized DateFilter or UnnamedFilter label
                    // wrapped in square brackets.
                    String filterType = (filter is DateGlobalFilter) ? "DateFilter" : "UnnamedFilter";
                    filterTitle = "[" + NativeDataLayerLocalizeUtil.LocalizeToLanguage(filterType, language) + "]";
                }
                if (filter is TabularGlobalFilter)
                {
                    List<GlobalFilterSelectedItem> selectedFilterValues = ((TabularGlobalFilter)filter).SelectedItems;

                    if (selectedFilterValues.Count > 0)
                    {
                        for (int ii = 0; ii < selectedFilterValues.Count; ii++)
                        {
                            NativeTypedDictionary values = selectedFilterValues[ii].FieldValues;
                            // Every selected item adds one "key = value" line per field, so two
                            // items with three fields each give six lines.
                            foreach (String key in values.GetAllKeys())
                            {
                                // A null field value is shown as empty text.
                                String descriptionString = key + " = " + values.GetObjectValue(key);
                                resultDescriptionStringList.Add(descriptionString);
                            }
                        }
                    }
                    else
                    {
                        resultDescriptionStringList.Add(NativeDataLayerLocalizeUtil.LocalizeToLanguage("NoValuesSelected", language));
                    }
                }
                else if (filter is XmlaGlobalFilter)
                {
                    XmlaGlobalFilter xmlaFilter = (XmlaGlobalFilter)filter;
                    List<GlobalFilterSelectedItem> selectedFilterValues = xmlaFilter.SelectedItems;
                    if (selectedFilterValues.Count > 0)
                    {
                        // The caption falls back in order: the caption parsed from
                        // LevelUniqueName, then HierarchyUniqueName, then Title.
                        String levelCaption = null;
                        if (xmlaFilter.LevelUniqueName != null)
                        {
                            levelCaption = DashboardModelUtils.GetCaptionFromUniqueName(xmlaFilter.LevelUniqueName);
                        }
                        if (levelCaption == null)
                        {
                            levelCaption = xmlaFilter.HierarchyUniqueName;
                        }
                        if (levelCaption == null)
                        {
                            levelCaption = xmlaFilter.Title;
                        }
                        for (int ii = 0; ii < selectedFilterValues.Count; ii++)
                        {
                            // Each selected member contributes one line built from its
                            // MEMBER_CAPTION field.
                            String descriptionString = $"{levelCaption} = {selectedFilterValues[ii].FieldValues.GetObjectValue("MEMBER_CAPTION")}";
                            resultDescriptionStringList.Add(descriptionString);
                        }
                    }
                    else
                    {
                        resultDescriptionStringList.Add(NativeDataLayerLocalizeUtil.LocalizeToLanguage("NoValuesSelected", language));
                    }
                }
                else if (filter is DateGlobalFilter)
                {
                    DateGlobalFilter dateFilter = (DateGlobalFilter)filter;
                    // A date filter always gives exactly one line, and a null CustomDateRange
                    // makes GetDateRangeDescription throw.
                    String descriptionString = GetDateRangeDescription(dateFilter.CustomDateRange, language);
                    resultDescriptionStringList.Add(descriptionString);
                }
                else
                {
                    //Filter type not known, this shouldn't happen.
                    filterTitle = NativeDataLayerLocalizeUtil.LocalizeToLanguage("UnknownFilterType", language) + " (" + filter.GetType().ToString() + ")";
                }
                // An unknown filter type arrives here with the localized notice plus its runtime
                // type name as the title, and with an empty description list.
                returnFilterDescriptions.Add(new KeyValuePair<String, CPList>(filterTitle, resultDescriptionStringList));
            }
            return returnFilterDescriptions;
        }

        /// <summary>
        /// Describes a range in one of four forms: both ends, only a start, only an end, or neither
        /// (the "Salesforce_AllTime" key). From and To start at Now only as placeholders, because
        /// HasFrom and HasTo decide which dates are used.
        /// </summary>
        public static String GetDateRangeDescription(DateRange range, String language)
        {
            if (range == null)
            {
                throw new Exception("range cannot be null.");
            }
            String queryDescription = null;
            DateTime From = NativeDateUtility.Now();
            DateTime To = NativeDateUtility.Now();
            bool HasFrom = false;
            bool HasTo = false;
            if (!NativeNullableUtility.IsNull(range.From))
            {
                HasFrom = true;
                From = NativeNullableUtility.UnwrapDateTime(range.From);
            }
            if (!NativeNullableUtility.IsNull(range.To))
            {
                HasTo = true;
                To = NativeNullableUtility.UnwrapDateTime(range.To);
            }
            if (HasFrom && HasTo)
            {
                queryDescription = NativeDataLayerLocalizeUtil.LocalizeToLanguage("DateRangeTo", language, FmtDate(From, language), FmtDate(To, language));
            }
            else if (HasFrom)
            {
                // The one-sided cases put a fixed "After" or "Before" in front of the formatted
                // date.
                queryDescription = "After " + FmtDate(From, language);
            }
            else if (HasTo)
            {
                queryDescription = "Before " + FmtDate(To, language);
            }
            else
            {
                queryDescription = NativeDataLayerLocalizeUtil.LocalizeToLanguage("Salesforce_AllTime", language);
            }

            return queryDescription;
        }
        private static String FmtDate(DateTime d, String language)
        {
            // The date pattern itself comes from localization, so the same date can format
            // differently per language.
            String format = NativeDataLayerLocalizeUtil.LocalizeToLanguage("DateFormatStringYMD", language);
            return NativeDateUtility.GetStringForDate(d, format, true);
        }

        /// <summary>
        /// C# division truncates toward zero, so when the remainder is nonzero and its sign differs
        /// from the divisor's, the quotient is one too high. -7/2 gives -3 remainder -1; the signs
        /// differ, so the result is -4. 7/-2 gives -3 remainder 1, also -4. -6/2 has no remainder
        /// and stays -3. A zero divisor throws DivideByZeroException.
        /// </summary>
        public static long IntegerDivisionRoundingTowardsNegInf(long dividend, long divisor)
        {
            long quotient = dividend / divisor;
            long remainder = dividend % divisor;
            if (remainder != 0 && (remainder < 0) != (divisor < 0))
            {
                // round towards negative infinity...
                quotient--;
            }
            return quotient;
        }

        /// <summary>
        /// Linear scan with string ==, so matching is ordinal and case-sensitive, and a null value
        /// matches a null entry.
        /// </summary>
        public static bool Contains(List<String> stringList, String value)
        {
            for (int i = 0; i < stringList.Count; i++)
            {
                if (stringList[i] == value)
                {
                    return true;
                }
            }
            return false;
        }

        public static DashboardDateRuleType UnwrapDateRule(Object rule)
        {
            return (DashboardDateRuleType)NativeNullableUtility.UnwrapNull(rule);
        }
        public static DashboardFilterEnumType UnwrapFilterType(Object type)
        {
            return (DashboardFilterEnumType)NativeNullableUtility.UnwrapNull(type);
        }
        /// <summary>
        /// When exactly one date is UTC, the other is converted with ToUniversalTime before
        /// comparing, and ToUniversalTime treats Unspecified as local time. Two UTC dates, or two
        /// non-UTC dates, are compared as they are.
        /// </summary>
        public static int CompareCacheDates(DateTime d1, DateTime d2)
        {
            if (d1.Kind == DateTimeKind.Utc && d2.Kind != DateTimeKind.Utc)
            {
                d2 = d2.ToUniversalTime();
            }
            else if (d2.Kind == DateTimeKind.Utc && d1.Kind != DateTimeKind.Utc)
            {
                d1 = d1.ToUniversalTime();
            }
            return NativeDataLayerUtility.CompareDates(d1, d2);
        }
        public static DateTime TruncateToWeek(DateTime dt)
        {
            // One is subtracted from GetDayOfWeek, and -1 becomes 6. The date then moves back that
            // many days, so a day reported as 1 stays put and one reported as 0 goes back six,
            // with the time of day kept.
            int dayOfWeek = NativeDateUtility.GetDayOfWeek(dt) - 1;
            if (dayOfWeek < 0)
            {
                dayOfWeek = 6;
            }
            return NativeDateUtility.AddToUTCDate(dt, 0, 0, -dayOfWeek, 0, 0, 0);
        }
    }
}
