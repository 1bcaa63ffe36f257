/*
 * Wraps NativeDateUtility with helpers for creating, formatting and taking apart dates. Most calls
 * pass a flag to the native layer: false reads or writes local time, and true uses UTC. So the
 * same DateTime can give different parts depending on the helper. The RFC 3339 helpers format in
 * UTC with a literal Z suffix, while the ISO 8601, date-only and time-of-day helpers format local
 * time.
 */
using System;
namespace Infragistics
{
	public class DateUtility
	{

		#region Constants

		/// <summary>
		/// Holds the number of .NET ticks from 0001-01-01 to 1970-01-01.
		/// </summary>
		public static long TicksTo1970 = 621355968000000000;

		#endregion Constants

		#region Public methods

		public static DateTime CreateDate(int month, int day, int year)
		{
			return NativeDateUtility.CreateDateForMonth(month, day, year, 0, 0);
		}

		public static DateTime CreateDate(int month, int day, int year, int hour, int minute)
		{
			return NativeDateUtility.CreateDateForMonth(month, day, year, hour, minute);
		}

		public static DateTime CreateUtcDate(int month, int day, int year)
		{
			return NativeDateUtility.CreateUtcDateForMonth(month, day, year, 0, 0);
		}

		public static DateTime CreateUtcDate(int month, int day, int year, int hour, int minute)
		{
			return NativeDateUtility.CreateUtcDateForMonth(month, day, year, hour, minute);
		}

		public static string ConvertDateToISO8601(DateTime date)
		{
			return NativeDateUtility.GetStringForDate(date, GetISO8601BasicFormatString(), false);
		}

		public static string ConvertDateToDateOnlyISO8601(DateTime date)
		{
			return NativeDateUtility.GetStringForDate(date, "yyyy-MM-dd", false);
		}

		public static string GetISO8601BasicFormatString()
		{
			return "yyyy-MM-dd'T'HH:mm:ss";
		}

		public static string GetRFC3339FormatString()
		{
			return "yyyy-MM-dd'T'HH:mm:ss'Z'";
		}

		public static string GetRFC3339FormatStringWithTimezone()
		{
			return "yyyy-MM-dd'T'HH:mm:ssK";
		}

		public static string GetRFC3339FormatStringWithtMilliseconds()
		{
			return "yyyy-MM-dd'T'HH:mm:ss.SSS'Z'";
		}

		/// <summary>
		/// Adds one S per digit. For example, 2 gives "yyyy-MM-dd'T'HH:mm:ss.SS'Z'", and 0 or less
		/// leaves a bare dot before 'Z'.
		/// </summary>
		public static string GetRFC3339FormatStringWithtMillisecondsDigits(int digits)
		{
			string ms = "";
			for (int i = 0; i < digits; i++)
			{
				ms += "S";
			}

			return "yyyy-MM-dd'T'HH:mm:ss." + ms + "'Z'";
		}

		public static string ConvertDateToRFC3339(DateTime date)
		{
			return NativeDateUtility.GetStringForDate(date, GetRFC3339FormatString(), true);
		}

		/// <summary>
		/// The hours are added before formatting, and the date is converted to UTC for the 'Z'
		/// suffix.
		/// </summary>
		public static string ConvertDateToRFC3339(DateTime date, int hoursToAdd)
		{
			return NativeDateUtility.GetStringForDate(NativeDateUtility.AddToDate(date, 0, 0, 0, hoursToAdd, 0), GetRFC3339FormatString(), true);
		}

		public static DateTime ConvertLocalTimeToUTC(DateTime local)
		{
			return NativeDateUtility.ConvertLocalTimeToUTC(local);
		}

		public static DateTime Now()
		{
			return NativeDateUtility.Now();
		}

		#endregion Public methods

		#region Format methods

		public static string FormatDateToRFC3339UTC(DateTime? dateTime)
		{
			// A null date gives null instead of a string.
			if (NativeNullableUtility.IsNullDateTime(dateTime))
			{
				return null;
			}

			return NativeDateUtility.GetStringForDate(dateTime.Value, GetRFC3339FormatString(), true);
		}

		public static DateTime AddToDate(DateTime date, int years, int months, int days, int hours, int minutes)
		{
			return NativeDateUtility.AddToDate(date, years, months, days, hours, minutes);
		}

		public static int GetDayForDate(DateTime date)
		{
			return NativeDateUtility.GetDayForDate(date, false);
		}

		public static int GetMonthForDate(DateTime date)
		{
			return NativeDateUtility.GetMonthForDate(date, false);
		}

		public static int GetYearForDate(DateTime date)
		{
			return NativeDateUtility.GetYearForDate(date, false);
		}

		public static int GetHourForDate(DateTime date)
		{
			return NativeDateUtility.GetHourForDate(date, false);
		}

		public static int GetMinuteForDate(DateTime date)
		{
			return NativeDateUtility.GetMinuteForDate(date, false);
		}

		public static string GetStringForLocalDate(DateTime date, string format)
		{
			return NativeDateUtility.GetStringForDate(date, format, false);
		}

		public static string GetStringForUTCDate(DateTime date, string format)
		{
			return NativeDateUtility.GetStringForDate(date, format, true);
		}

		public static DateTime ConvertLocalDateToMidnight(DateTime date)
		{
			// Rebuilds the date from its local day, month and year with hour and minute set to 0,
			// which drops the time of day.
			int day = DateUtility.GetDayForDate(date);
			int year = DateUtility.GetYearForDate(date);
			int month = DateUtility.GetMonthForDate(date);
			return NativeDateUtility.CreateDateForMonth(month, day, year, 0, 0);
		}

		public static string GetTime(DateTime date)
		{
			// Uses the "h:mm a" pattern on local time and upper-cases the result; GetHourAmPm
			// relies on the hour coming before the first colon.
			return NativeDateUtility.GetStringForDate(date, "h:mm a", false).ToUpper();
		}

		public static CPList YearStrings(int year, int numYears)
		{
			CPList ret = new CPList();
			// Rounds down to the start of the decade. For example, year 2017 with numYears 5 gives
			// "2010" through "2014".
			int baseNum = (int)(Math.Floor(year / 10d) * 10);

			for (int count = baseNum; count < baseNum + numYears; count++)
			{
				ret.Add(count.ToString());
			}

			return ret;
		}

		public static int GetHourAmPm(DateTime date)
		{
			string sd = GetTime(date);
			// Takes the text before the first colon of GetTime as the 12-hour hour.
			return NativeStringUtility.ConvertToInt(CPStringUtility.SplitString(sd, new string[] { ":" })[0], 0);
		}

		public static int GetFirstDayOfWeek()
		{
			return NativeDateUtility.GetFirstDayOfWeek();
		}

		public static DateTime GetFirstDayOfWeekDate(System.DateTime date, int firstDayOfWeek)
		{
			int dayOfWeek = NativeDateUtility.GetDayOfWeek(date);
			if (dayOfWeek == firstDayOfWeek)
			{
				return date;
			}

			int dayDiff;
			// Counts the days back to the previous first day of the week. For example, dayOfWeek 3
			// with firstDayOfWeek 1 steps back 2 days, and with firstDayOfWeek 5 it steps back 7 -
			// 5 + 3 = 5 days. The time of day is kept.
			if (firstDayOfWeek < dayOfWeek)
			{
				dayDiff = dayOfWeek - firstDayOfWeek;
			}
			else
			{
				dayDiff = 7 - firstDayOfWeek + dayOfWeek;
			}

			return DateUtility.AddToDate(date, 0, 0, dayDiff * -1, 0, 0);
		}

		public static CPList GetDayOfWeekNames(int firstDayOfWeek, bool shortNames)
		{
			CPList days = shortNames ? NativeDateUtility.GetDaysOfWeekShortNames() : NativeDateUtility.GetDaysOfWeekNames();
			// With 0 the list from NativeDateUtility is returned as is. Otherwise it is rotated:
			// for example, 2 yields names 2 through 6, then 0 and 1.
			if (firstDayOfWeek == 0)
			{
				return days;
			}

			CPList ret = new CPList();

			// get the days starting at the day the user cares about
			for (int count = firstDayOfWeek; count < 7; count++)
			{
				ret.Add(days[count]);
			}

			// add the days prior to the first day of week, since we want to wrap
			for (int count = 0; count < firstDayOfWeek; count++)
			{
				ret.Add(days[count]);
			}

			return ret;
		}

		public static long AddHoursToTimeInSeconds(long timeInSeconds, int hours)
		{
			// For example, 2 hours adds 2 * 60 * 60 = 7200 seconds.
			long hourToSeconds = hours * 60 * 60;
			return timeInSeconds + hourToSeconds;
		}

		public static DateTime GetMidnightUTCVersionOfLocalDate(DateTime date)
		{
			// Keeps the local calendar date but builds UTC midnight from it, so the instant
			// differs from local midnight by the time-zone offset.
			int month = NativeDateUtility.GetMonthForDate(date, false);
			int day = NativeDateUtility.GetDayForDate(date, false);
			int year = NativeDateUtility.GetYearForDate(date, false);
			return NativeDateUtility.CreateUtcDateForMonth(month, day, year, 0, 0);
		}

		public static DateTime GetUTCVersionOfLocalDate(DateTime date)
		{
			// Copies the local fields, seconds included, into a UTC date. The clock reading stays
			// the same while the instant shifts by the offset.
			int month = NativeDateUtility.GetMonthForDate(date, false);
			int day = NativeDateUtility.GetDayForDate(date, false);
			int year = NativeDateUtility.GetYearForDate(date, false);
			int hour = NativeDateUtility.GetHourForDate(date, false);
			int minute = NativeDateUtility.GetMinuteForDate(date, false);
			int second = NativeDateUtility.GetSecondForDate(date, false);

			return NativeDateUtility.CreateUtcDateForMonth(month, day, year, hour, minute, second);
		}

		public static DateTime TreateUTCDateLikeLocalDate(DateTime date)
		{
			// Does the reverse of GetUTCVersionOfLocalDate: it reads the UTC fields and builds a
			// local date with the same reading. Seconds are not passed on.
			int month = NativeDateUtility.GetMonthForDate(date, true);
			int day = NativeDateUtility.GetDayForDate(date, true);
			int year = NativeDateUtility.GetYearForDate(date, true);
			int hour = NativeDateUtility.GetHourForDate(date, true);
			int minute = NativeDateUtility.GetMinuteForDate(date, true);

			return NativeDateUtility.CreateDateForMonth(month, day, year, hour, minute);
		}

		public static bool AreDatesEqual(DateTime? date1, DateTime? date2)
		{
			return NativeDateUtility.AreDatesEqual(date1, date2);
		}

		public static bool IsLastDayOfMonth(DateTime date)
		{
			switch (NativeDateUtility.GetMonthForDate(date, true))
			{
				case 1: case 3: case 5: case 7: case 8: case 10: case 12:
					return NativeDateUtility.GetDayForDate(date, true) == 31;

				case 4: case 6: case 9: case 11:
					return NativeDateUtility.GetDayForDate(date, true) == 30;

				default:
					int year = DateUtility.GetYearForDate(date);
					// February follows the Gregorian leap rule: the year is divisible by 4 and not
					// by 100, or divisible by 400. For example, 2000 needs day 29 and 1900 needs
					// day 28.
					if (year % 4 == 0 && year % 100 != 0 || year % 400 == 0)
					{
						return NativeDateUtility.GetDayForDate(date, true) == 29;
					}
					else
					{
						return NativeDateUtility.GetDayForDate(date, true) == 28;
					}
			}
		}

		public static bool IsLastDayOfYear(DateTime date)
		{
			int day = DateUtility.GetDayForDate(date);
			int month = DateUtility.GetMonthForDate(date);

			// Reads the local day and month, so it tests for December 31 in local time.
			return day == 31 && month == 12;
		}

		#endregion Format methods
	}
}
