/*
 * Base for formatters that turn dates into display text, either as a raw value or as a value
 * grouped by a date aggregation. Subclasses implement both formatting methods and can use the
 * default patterns given here: GetDefaultDateAggregationFormat for aggregated values and the
 * overridable GetDefaultDateFormatForType for plain ones.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    internal abstract class FixedDateAggregationFormatterBase
    {
        public abstract string FormatDate(DateTime value, DashboardDataType type, DateFormattingSpec formatting, bool localTimeZone);
        public abstract string FormatAggregatedDate(DateTime value, DashboardDataType type, DashboardDateAggregationType aggregation);

        /// <summary>
        /// Week shares the day pattern, and Hour and Minute drop the date part for Time values.
        /// Aggregation types not listed return null, so callers must handle a missing pattern.
        /// </summary>
        protected static string GetDefaultDateAggregationFormat(DashboardDataType type, DashboardDateAggregationType aggregation)
        {
            switch (aggregation)
            {
                case DashboardDateAggregationType.Year:
                    return "yyyy";
                case DashboardDateAggregationType.Semester:
                    return "yyyy-WW";
                case DashboardDateAggregationType.Quarter:
                    return "yyyy-QQ";
                case DashboardDateAggregationType.Month:
                    return "MMM-yyyy";
                case DashboardDateAggregationType.Week:
                case DashboardDateAggregationType.Day:
                    return "dd-MMM-yyyy";
                case DashboardDateAggregationType.Hour:
                    if (type == DashboardDataType.Time)
                    {
                        return "HH:00";
                    }
                    return "dd-MMM-yyyy HH:00";
                case DashboardDateAggregationType.Minute:
                    if (type == DashboardDataType.Time)
                    {
                        return "HH:mm";
                    }
                    return "dd-MMM-yyyy HH:mm";
                default:
                    return null;
            }
        }

        /// <summary>
        /// DateTime adds hours and minutes and Time includes seconds; every other type, Date
        /// included, gets a day-only pattern.
        /// </summary>
        protected virtual string GetDefaultDateFormatForType(DashboardDataType type)
        {
            switch (type)
            {
                case DashboardDataType.DateTime:
                    return "dd-MMM-yyyy HH:mm";
                case DashboardDataType.Time:
                    return "HH:mm:ss";
                default:
                    return "dd-MMM-yyyy";
            }
        }
    }
}
