/*
 * Builds, converts, formats and parses DateTime values, moving them between local and UTC views.
 * ResolveDateTimeToUse is the hub: formatting and every component getter pass the date through it,
 * and it picks ConvertLocalTimeToUTC or ConvertUTCToLocalTime from the date's Kind and the view
 * asked for. ParseString returns DateTime.MinValue on failure, and DateIsNull treats that value as
 * no date. The day and month name lists are built from the current culture on first use and then
 * kept in static fields.
 */
using System;
using System.Globalization;

namespace Infragistics
{
  public class NativeDateUtility
  {
    /// <summary>
    /// Reference point for the Unix-time helpers; DateTime.Subtract compares raw ticks, so the Kind
    /// of the other operand is not taken into account.
    /// </summary>
    public static readonly DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Lazily filled caches, so names reflect the culture current at the first call and later calls
    /// return the same list instance.
    /// </summary>
    private static CPList _daysOfWeekLong;
    private static CPList _daysOfWeekShort;
    private static CPList _monthShortNames;

    public static DateTime CreateDateForMonth(int month, int day, int year, int hour, int minute) =>
      new DateTime(year, month, day, hour, minute, 0);

    public static DateTime CreateUtcDateForMonth(int month, int day, int year) =>
      CreateUtcDateForMonth(month, day, year, 0, 0);

    public static DateTime CreateUtcDateForMonth(int month, int day, int year, int hour, int minute) =>
      new DateTime(year, month, day, hour, minute, 0, DateTimeKind.Utc);

    public static DateTime CreateUtcDateForMonth(int month, int day, int year, int hour, int minute, int second) =>
      new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);

    /// <summary>
    /// The pattern passes through ToNativeFormat first, so patterns that use S, Z or a work with
    /// DateTime.ToString.
    /// </summary>
    public static string GetStringForDate(DateTime date, string formatString, bool isUtcDate) =>
      ResolveDateTimeToUse(date, isUtcDate).ToString(ToNativeFormat(formatString));

    /// <summary>
    /// A Utc value goes through the framework conversion; any other Kind is shifted by the offset
    /// in effect now, not the offset at that date, and keeps its Kind. With a current offset of
    /// +2h, an Unspecified 10:00 becomes 12:00.
    /// </summary>
    public static DateTime ConvertUTCToLocalTime(DateTime utcDate) =>
      (utcDate.Kind == DateTimeKind.Utc)
        ? utcDate.ToLocalTime()
        : utcDate.Add(GetTimeZoneOffset(DateTime.Now));

    /// <summary>
    /// The mirror of ConvertUTCToLocalTime: a Utc value is shifted back by the offset at that date,
    /// so 12:00 Utc at +2h becomes 10:00 and stays marked Utc.
    /// </summary>
    public static DateTime ConvertLocalTimeToUTC(DateTime local) =>
      (local.Kind != DateTimeKind.Utc)
        ? local.ToUniversalTime()
        : local.Add(GetTimeZoneOffset(local) * -1);

    public static TimeSpan GetTimeZoneOffset(DateTime date) =>
      TimeZone.CurrentTimeZone.GetUtcOffset(date);

    public static DateTime Now() => System.DateTime.Now;

    /// <summary>
    /// Rewrites pattern letters into their .NET equivalents: each S becomes F, each a becomes tt,
    /// and Z becomes K unless a quoted 'Z' literal is present, in which case no Z is touched. For
    /// example, "HH:mm:ss.SSSZ" becomes "HH:mm:ss.FFFK".
    /// </summary>
    public static string ToNativeFormat(string format)
    {
      format = format.Replace("S", "F");
      if (!format.Contains("'Z'"))
        format = format.Replace("Z", "K");
      if (format.Contains("a"))
        format = format.Replace("a", "tt");

      return format;
    }

    public static DateTime ParseString(string dateString, string format)
    {
      if (dateString != null && dateString.Length > 0 && format != null)
      {
        try
        {
          format = ToNativeFormat(format);
          // Parsing uses the invariant culture and adjusts any offset in the text to UTC, and the
          // result is stamped Utc so later conversions treat it as such.
          return DateTime.SpecifyKind(DateTime.ParseExact(dateString, format, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal), DateTimeKind.Utc);
        }
        catch (Exception ex)
        {
          LoggerFactory.Instance.GetLogger().Debug("Failed to parse date {}, error: {}", dateString, ex);
        }
      }
      // Null or empty input, a null format, or a parse failure all end here, and DateIsNull reads
      // this value as a missing date.
      return DateTime.MinValue;
    }

    public static bool DateIsNull(DateTime? dateTime) =>
      !dateTime.HasValue || dateTime.Value == DateTime.MinValue;

    public static DateTime AddToUTCDate(DateTime date, int years, int months, int days) =>
      AddToUTCDate(date, years, months, days, 0, 0, 0);

    /// <summary>
    /// Units are added from largest to smallest, and the order matters around month ends: Jan 31
    /// 2023 with months 1 and days -1 goes to Feb 28 and then Feb 27, while adding the days first
    /// would give Feb 28.
    /// </summary>
    public static DateTime AddToUTCDate(DateTime date, int years, int months, int days, int hours, int minutes, int seconds)
    {
      DateTime withYears = date.AddYears(years);
      DateTime withMonths = withYears.AddMonths(months);
      double daysToAdd = (double)days;
      DateTime withDays = withMonths.AddDays(daysToAdd);
      double hoursToAdd = (double)hours;
      DateTime withHours = withDays.AddHours(hoursToAdd);
      double minutesToAdd = (double)minutes;
      DateTime withMinutes = withHours.AddMinutes(minutesToAdd);
      double secondsToAdd = (double)seconds;
            return withMinutes.AddSeconds(secondsToAdd);
        }

    public static DateTime AddToDate(DateTime date, int years, int months, int days, int hours, int minutes)
    {
      DateTime withYears = date.AddYears(years);
      DateTime withMonths = withYears.AddMonths(months);
      double daysToAdd = (double)days;
      DateTime withDays = withMonths.AddDays(daysToAdd);
      double hoursToAdd = (double)hours;
      DateTime withHours = withDays.AddHours(hoursToAdd);
      double minutesToAdd = (double)minutes;
            return withHours.AddMinutes(minutesToAdd);
        }

    /// <summary>
    /// Returns the date unchanged when its Kind already matches the requested view, so a value is
    /// never shifted twice.
    /// </summary>
    private static DateTime ResolveDateTimeToUse(DateTime date, bool asUtc)
    {
      if (asUtc)
      {
        return date.Kind == DateTimeKind.Utc ? date : ConvertLocalTimeToUTC(date);
      }

      return date.Kind == DateTimeKind.Utc ? ConvertUTCToLocalTime(date) : date;
    }

    public static int GetMillisecondForDate(DateTime date, bool asUtc) =>
      ResolveDateTimeToUse(date, asUtc).Millisecond;

    public static int GetSecondForDate(DateTime date, bool asUtc) =>
      ResolveDateTimeToUse(date, asUtc).Second;

    public static int GetMinuteForDate(DateTime date, bool asUtc) =>
      ResolveDateTimeToUse(date, asUtc).Minute;

    public static int GetHourForDate(DateTime date, bool asUtc) =>
      ResolveDateTimeToUse(date, asUtc).Hour;

    public static int GetDayForDate(DateTime date, bool asUtc) =>
      ResolveDateTimeToUse(date, asUtc).Day;

    public static int GetMonthForDate(DateTime date, bool asUtc) =>
      ResolveDateTimeToUse(date, asUtc).Month;

    public static int GetYearForDate(DateTime date, bool asUtc) =>
      ResolveDateTimeToUse(date, asUtc).Year;

    /// <summary>
    /// DayOfWeek values run from 0 for Sunday to 6 for Saturday. For June 2024 this gives 30 days,
    /// a start of 6 (Saturday) and an end of 0 (Sunday). An out-of-range month or year throws.
    /// </summary>
    public static CPMonthInfo ResolveMonthInfo(int month, int year)
    {
      var monthInfo = new CPMonthInfo();
      monthInfo.NumberOfDays = DateTime.DaysInMonth(year, month);
      monthInfo.Month = month;
      monthInfo.Year = year;
      var firstDayOfWeek = new DateTime(year, month, 1);
      monthInfo.StartDayOfWeek = (int)firstDayOfWeek.DayOfWeek;
      var lastDayOfWeek = new DateTime(year, month, monthInfo.NumberOfDays);
      monthInfo.EndDayOfWeek = (int)lastDayOfWeek.DayOfWeek;

      return monthInfo;
    }

    public static int GetDayOfWeek(DateTime date) =>
      (int)date.DayOfWeek;

    public static int GetDayOfWeekLocal(DateTime date) => GetDayOfWeek(date);

    public static long GetCurrentTimeInNativeTimeSpan() => System.DateTime.Now.Ticks;

    public static long GetCurrentTime() => System.DateTime.Now.Ticks;

    /// <summary>
    /// Non-Utc values are first moved to UTC, so the ticks always describe the UTC instant.
    /// </summary>
    public static long GetTicksForDate(DateTime date) =>
      (date.Kind != DateTimeKind.Utc
        ? ConvertLocalTimeToUTC(date)
        : date)
        .Ticks;

    /// <summary>
    /// startTime is expected in local DateTime.Now ticks, as returned by GetCurrentTime. At 10,000
    /// ticks per millisecond, 25,000 ticks give 2, because the cast truncates the fraction.
    /// </summary>
    public static long GetElapsedMilliseconds(long startTime)
    {
      long ticks = DateTime.Now.Ticks - startTime;
      TimeSpan ts = new TimeSpan(ticks);
      return (long)(ts.TotalMilliseconds);
    }

    /// <summary>
    /// There are 10,000,000 ticks per second, and this starts from local Now rather than UtcNow.
    /// </summary>
    public static long GetCurrentTimeInSeconds() =>
      (DateTime.Now.Ticks - DateUtility.TicksTo1970) / 10000000;

    public static DateTime ConvertTimeInTicksToDate(long ticks) =>
      ConvertUTCToLocalTime(new DateTime(ticks));

    public static DateTime ConvertTimeInTicksToUTCDate(long ticks) =>
      new DateTime(ticks, DateTimeKind.Utc);

    /// <summary>
    /// The tick value built here has Unspecified Kind, so ConvertUTCToLocalTime takes its
    /// offset-adding branch, using the current offset.
    /// </summary>
    public static DateTime ConvertTimeInSecondsToDate(long timeInSeconds) =>
      ConvertUTCToLocalTime(new DateTime((timeInSeconds * 10000000) + DateUtility.TicksTo1970));

    public static DateTime ConvertTimeInSecondsToUTCDate(long timeInSeconds) =>
      new DateTime((timeInSeconds * 10000000) + DateUtility.TicksTo1970, DateTimeKind.Utc);

    /// <summary>
    /// The zone offset for the date is subtracted whatever its Kind, so the input is always read as
    /// local time.
    /// </summary>
    public static long ConvertDateToTimeInSeconds(DateTime date)
    {
      var tz = GetTimeZoneOffset(date);

      return (date.Ticks - DateUtility.TicksTo1970 - tz.Ticks) / 10000000;
    }

    public static long ToUnixTimeSeconds(DateTime from) =>
      (long)from.Subtract(unixEpoch).TotalSeconds;

    public static long ToUnixTimeMillis(DateTime dt) =>
      (long)dt.Subtract(unixEpoch).TotalMilliseconds;

    public static long CurrentTimeMilliseconds() =>
      (long)(DateTime.UtcNow - unixEpoch).TotalMilliseconds;

    public static CPList GetDaysOfWeekNames()
    {
      _daysOfWeekLong ??= new CPList
      {
        DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Sunday),
        DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Monday),
        DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Tuesday),
        DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Wednesday),
        DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Thursday),
        DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Friday),
        DateTimeFormatInfo.CurrentInfo.GetDayName(DayOfWeek.Saturday)
      };

      return _daysOfWeekLong;
    }

    public static CPList GetDaysOfWeekShortNames()
    {
      _daysOfWeekShort ??= new CPList
      {
        DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName(DayOfWeek.Sunday),
        DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName(DayOfWeek.Monday),
        DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName(DayOfWeek.Tuesday),
        DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName(DayOfWeek.Wednesday),
        DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName(DayOfWeek.Thursday),
        DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName(DayOfWeek.Friday),
        DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName(DayOfWeek.Saturday)
      };

      return _daysOfWeekShort;
    }

    public static CPList GetMonthShortNames()
    {
      if (_monthShortNames == null)
      {
        _monthShortNames = new CPList();
        // The loop runs to 13 because DateTimeFormatInfo allows a thirteenth month, so the list
        // always has 13 entries.
        for (var i = 1; i <= 13; ++i)
          _monthShortNames.Add(DateTimeFormatInfo.CurrentInfo.GetAbbreviatedMonthName(i));
      }

      return _monthShortNames;
    }

    /// <summary>
    /// fraction is in seconds, so 0.5 gives 500 ms. offsetSeconds is the zone offset of the given
    /// time and is subtracted to reach UTC: 10:00 at +3600 gives 09:00Z. Any out-of-range part
    /// yields null instead of throwing.
    /// </summary>
    /// <summary>
    /// Midnight UTC on the first day of the month.
    /// </summary>
    public static DateTime? CreateUTCDateForYear(int year, int month) =>
      CreateUTCDateForYear(year, month, 1, 0, 0, 0, 0.0, 0);

    public static DateTime? CreateUTCDateForYear(int year, int month, int day, int hour, int minute, int second, int millisecond)
    {
      try
      {
        return new DateTime(year, month, day, hour, minute, second, millisecond, DateTimeKind.Utc);
      }
      catch (Exception)
      {
        return null;
      }
    }

    public static DateTime? CreateUTCDateForYear(int year, int month, int day, int hour, int minute, int second, double fraction, int offsetSeconds)
    {
      try
      {
        // The cast truncates, so a fraction of 0.9996 gives 999 ms. Values outside the range
        // DateTime accepts throw, and the catch turns that into null.
        var dateTime = new DateTime(year, month, day, hour, minute, second, (int)(fraction * 1000), DateTimeKind.Utc);
        return new DateTime?(offsetSeconds == 0 ? dateTime : dateTime.AddSeconds(offsetSeconds * -1));
      }
      catch (Exception)
      {
        return null;
      }
    }

    public static int GetFirstDayOfWeek() => (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

    /// <summary>
    /// Maps the culture's week rule to the fewest days the first week of a year must hold: 7 for a
    /// full week, 4 for a four-day week, and 1 otherwise, which covers FirstDay.
    /// </summary>
    public static int GetMinDaysInFirstWeek()
    {
      switch (CultureInfo.CurrentCulture.DateTimeFormat.CalendarWeekRule)
      {
        case CalendarWeekRule.FirstFullWeek:
          return 7;
        case CalendarWeekRule.FirstFourDayWeek:
          return 4;
        default:
          return 1;
      }
    }

    public static DateTime UtcNow() => System.DateTime.UtcNow;

    public static DateTime UtcToday() =>
      new(System.DateTime.UtcNow.Year, System.DateTime.UtcNow.Month, System.DateTime.UtcNow.Day, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// An H in the short time pattern means 24-hour hours.
    /// </summary>
    public static bool IsMilitaryTime() =>
      CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("H");

    public static string AMDesignator() => CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator;

    public static string PMDesignator() => CultureInfo.CurrentCulture.DateTimeFormat.PMDesignator;

    /// <summary>
    /// True unless the short time pattern begins with the designator, as in "tt h:mm".
    /// </summary>
    public static bool IsDesignatorAfterTime() =>
      !CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.StartsWith("tt");

    /// <summary>
    /// Both null count as equal and one null as unequal. Otherwise only the calendar date is
    /// compared, ignoring time and Kind, so 1 May 08:00 equals 1 May 23:59.
    /// </summary>
    public static bool AreDatesEqual(DateTime? date1, DateTime? date2)
    {
      if (date1.HasValue != date2.HasValue)
        return false;
      return !date1.HasValue || date1.Value.Date == date2.Value.Date;
    }
  }
}
