using System;
using System.Globalization;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Date difference and addition by interval, as the DATEDIFF and DATEADD style functions count them.
	/// </summary>
	internal static class SilverlightFixes
	{
		/// <summary>
		/// The interval named by <paramref name="interval"/>: yyyy, q, m, y, d, w, ww, h, n or s.
		/// </summary>
		internal static DateInterval DateIntervalFromString(string interval)
		{
			switch ((interval ?? string.Empty).Trim().ToLowerInvariant())
			{
				case "yyyy": return DateInterval.Year;
				case "q": return DateInterval.Quarter;
				case "m": return DateInterval.Month;
				case "y": return DateInterval.DayOfYear;
				case "d": return DateInterval.Day;
				case "w": return DateInterval.Weekday;
				case "ww": return DateInterval.WeekOfYear;
				case "h": return DateInterval.Hour;
				case "n": return DateInterval.Minute;
				case "s": return DateInterval.Second;
				default: throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidDateInterval"), "interval");
			}
		}

		/// <summary>
		/// Adds <paramref name="number"/> intervals to <paramref name="dateValue"/>; months and
		/// years keep the day, or take the last day of a shorter month.
		/// </summary>
		internal static DateTime DateAndTimeDateAdd(DateInterval interval, double number, DateTime dateValue)
		{
			int whole = (int)Math.Truncate(number);

			switch (interval)
			{
				case DateInterval.Year: return dateValue.AddYears(whole);
				case DateInterval.Quarter: return dateValue.AddMonths(whole * 3);
				case DateInterval.Month: return dateValue.AddMonths(whole);
				case DateInterval.WeekOfYear: return dateValue.AddDays(whole * 7);
				case DateInterval.Hour: return dateValue.AddHours(whole);
				case DateInterval.Minute: return dateValue.AddMinutes(whole);
				case DateInterval.Second: return dateValue.AddSeconds(whole);
				default: return dateValue.AddDays(whole);
			}
		}

		/// <summary>
		/// The number of interval boundaries from <paramref name="date1"/> to <paramref name="date2"/>
		/// (negative when date2 is earlier): calendar years, quarters and months; whole days,
		/// weeks, hours, minutes and seconds; or, for weeks of the year, the number of first days
		/// of the week passed.
		/// </summary>
		internal static long DateAndTimeDateDiff(DateInterval interval, DateTime date1, DateTime date2, FirstDayOfWeek firstDayOfWeek, FirstWeekOfYear firstWeekOfYear)
		{
			TimeSpan span = date2 - date1;

			switch (interval)
			{
				case DateInterval.Year:
					return date2.Year - date1.Year;

				case DateInterval.Quarter:
					return (date2.Year * 4 + (date2.Month - 1) / 3) - (date1.Year * 4 + (date1.Month - 1) / 3);

				case DateInterval.Month:
					return (date2.Year * 12 + date2.Month) - (date1.Year * 12 + date1.Month);

				case DateInterval.Weekday:
					return (long)Math.Truncate(span.TotalDays / 7);

				case DateInterval.WeekOfYear:
					{
						DayOfWeek first = firstDayOfWeek == FirstDayOfWeek.System
							? CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek
							: (DayOfWeek)((int)firstDayOfWeek - 1);

						DateTime start1 = date1.Date.AddDays(-(((int)date1.DayOfWeek - (int)first + 7) % 7));
						DateTime start2 = date2.Date.AddDays(-(((int)date2.DayOfWeek - (int)first + 7) % 7));
						return (long)Math.Round((start2 - start1).TotalDays / 7);
					}

				case DateInterval.Hour:
					return (long)Math.Truncate(span.TotalHours);

				case DateInterval.Minute:
					return (long)Math.Truncate(span.TotalMinutes);

				case DateInterval.Second:
					return (long)Math.Truncate(span.TotalSeconds);

				default:
					return (long)Math.Truncate(span.TotalDays);
			}
		}
	}
}
