using System;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Date arithmetic for date filters. Ranges used by the filters end exclusively: a custom
    /// range picked by day ends at the start of the day after its last day, and a custom time
    /// range (inclusive to the second) ends one second after its last value.
    /// </summary>
    public class NativeDateFilterUtility
    {
        public static DateTime AddDateComponent(DateTime date, DashboardDateAggregationType component, int amount)
        {
            switch (component)
            {
                case DashboardDateAggregationType.Year: return date.AddYears(amount);
                case DashboardDateAggregationType.Semester: return date.AddMonths(6 * amount);
                case DashboardDateAggregationType.Quarter: return date.AddMonths(3 * amount);
                case DashboardDateAggregationType.Month: return date.AddMonths(amount);
                case DashboardDateAggregationType.Week: return date.AddDays(7 * amount);
                case DashboardDateAggregationType.Day: return date.AddDays(amount);
                case DashboardDateAggregationType.Hour: return date.AddHours(amount);
                case DashboardDateAggregationType.Minute: return date.AddMinutes(amount);
                default: return date;
            }
        }

        public static DateTime? AdjustCustomRangeFrom(DateTime? from)
        {
            return from == null ? (DateTime?)null : TruncateToDate(from.Value);
        }

        public static DateTime? AdjustCustomRangeTo(DateTime? to)
        {
            return to == null ? (DateTime?)null : TruncateToDate(to.Value).AddDays(1);
        }

        public static DateTime? AdjustTimeRangeEnd(DateTime? to)
        {
            return to == null ? (DateTime?)null : to.Value.AddSeconds(1);
        }

        public static DateTime TruncateToDate(DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, date.Kind);
        }

        public static DateTime TruncateToHour(DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0, date.Kind);
        }

        public static DateTime TruncateToMinute(DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, 0, date.Kind);
        }
    }
}
