/*
 * Converts between date aggregation levels and their underscore-prefixed level names, and turns a
 * period start into the date range that period covers. The two name conversions are inverse for
 * the eight listed levels.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine.AdHoc
{
	public class AdHocUtility
	{
		public static readonly string NullAxisMarker = "_rp_null";
		public static readonly string DateHierarchyUniqueName = "_date";

		/// <summary>
		/// Any aggregation outside the eight listed cases yields null.
		/// </summary>
		public static string GetDateLevelUniqueName(DashboardDateAggregationType aggregation)
		{
			switch (aggregation)
			{
				case DashboardDateAggregationType.Year: return "_year";
				case DashboardDateAggregationType.Semester: return "_semester";
				case DashboardDateAggregationType.Quarter: return "_quarter";
				case DashboardDateAggregationType.Month: return "_month";
				case DashboardDateAggregationType.Week: return "_week";
				case DashboardDateAggregationType.Day: return "_day";
				case DashboardDateAggregationType.Hour: return "_hour";
				case DashboardDateAggregationType.Minute: return "_minute";
				default: return null;
			}
		}

		/// <summary>
		/// Checks each name from Minute up to Semester; anything else, including "_year", null or
		/// an unknown name, falls through to Year.
		/// </summary>
		public static DashboardDateAggregationType GetDateAggregationType(string dateLevelUniqueName)
		{
			if ("_minute" == dateLevelUniqueName)
			{
				return DashboardDateAggregationType.Minute;
			}
			if ("_hour" == dateLevelUniqueName)
			{
				return DashboardDateAggregationType.Hour;
			}
			if ("_day" == dateLevelUniqueName)
			{
				return DashboardDateAggregationType.Day;
			}
			if ("_week" == dateLevelUniqueName)
			{
				return DashboardDateAggregationType.Week;
			}
			if ("_month" == dateLevelUniqueName)
			{
				return DashboardDateAggregationType.Month;
			}
			if ("_quarter" == dateLevelUniqueName)
			{
				return DashboardDateAggregationType.Quarter;
			}
			if ("_semester" == dateLevelUniqueName)
			{
				return DashboardDateAggregationType.Semester;
			}
			return DashboardDateAggregationType.Year;
		}

		/// <summary>
		/// From is the given start; To adds one period of the chosen level, for example one month
		/// from a March start, with -1 as the last AddToUTCDate argument to step back from the next
		/// period's start.
		/// </summary>
		public static DateRange CreateDateTimeRangeForTimeFrame(DateTime targetTimeFrame, DashboardDateAggregationType timeframeType)
		{
			DateRange dateRange = new DateRange();
			var target = targetTimeFrame;
			dateRange.From = target;
			switch (timeframeType)
			{
				case DashboardDateAggregationType.Year: dateRange.To = NativeDateUtility.AddToUTCDate(target, 1, 0, 0, 0, 0, -1); break;
				case DashboardDateAggregationType.Semester: dateRange.To = NativeDateUtility.AddToUTCDate(target, 0, 6, 0, 0, 0, -1); break;
				case DashboardDateAggregationType.Quarter: dateRange.To = NativeDateUtility.AddToUTCDate(target, 0, 3, 0, 0, 0, -1); break;
				case DashboardDateAggregationType.Month: dateRange.To = NativeDateUtility.AddToUTCDate(target, 0, 1, 0, 0, 0, -1); break;
				case DashboardDateAggregationType.Week: dateRange.To = NativeDateUtility.AddToUTCDate(target, 0, 0, 7, 0, 0, -1); break;
				case DashboardDateAggregationType.Day: dateRange.To = NativeDateUtility.AddToUTCDate(target, 0, 0, 1, 0, 0, -1); break;
				// Only the Hour and Minute levels mark the range as a date-time filter; coarser
				// levels leave the flag at its default.
				case DashboardDateAggregationType.Hour:
					dateRange.To = NativeDateUtility.AddToUTCDate(target, 0, 0, 0, 1, 0, -1);
					dateRange.IsDateTimeFilter = true;
					break;
				case DashboardDateAggregationType.Minute:
					dateRange.To = NativeDateUtility.AddToUTCDate(target, 0, 0, 0, 0, 1, -1);
					dateRange.IsDateTimeFilter = true;
					break;
			}
			// An aggregation not listed in the switch leaves To unset in the returned range.
			return dateRange;
		}
	}
}
