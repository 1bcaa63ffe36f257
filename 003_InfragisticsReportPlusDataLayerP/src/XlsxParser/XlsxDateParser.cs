using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxDateParser
	/// </summary>
public class XlsxDateParser
{
	#region Members & Methods

		/// <summary>
		/// Day serials that correspond to 1970-01-01 in the 1900 and 1904 systems.
		/// </summary>
		private const int Days1970 = 25569;
		private const int Days1970Based1904 = 24107;
		private const int MillisecondsPerSecond = 1000;
		private const int MinutesPerHour = 60;
		private const int SecondsPerMinute = 60;
		private const int SecondsPerHour = 60 * 60;
		private const int SecondsPerDay = 60 * 60 * 24;
		private const long MillisecondsPerDay = MillisecondsPerSecond * SecondsPerHour * 24;

		private bool _date1904Based;
		private DateTime _date1970;
		private DateTime _date2000;

		public XlsxDateParser(bool date1904Based)
		{
			_date1904Based = date1904Based;

			_date1970 = DateUtility.CreateUtcDate(1, 1, 1970);
			_date2000 = DateUtility.CreateUtcDate(1, 1, 2000);
		}

		/// <summary>
		/// Whole days are counted from 1970, and the fraction gives the time of day. For example,
		/// 25569.5 gives 1970-01-01 12:00:00. The fraction is rounded to the nearest millisecond. A
		/// value below 1 (time only) is added to 2000-01-01 with 0 days, in either date system.
		/// </summary>
		public DateTime GetDateFromDouble(double dateValue)
		{
			int intValue = (int)dateValue;
			int days;
			if (intValue == 0)
			{
				days = 0;
			}
			else if (_date1904Based)
			{
				days = intValue - Days1970Based1904;
			}
			else
			{
				days = (intValue - Days1970);
			}

			long secs = (long)(((dateValue - intValue) * MillisecondsPerDay) + .5);
			int hours = (int)((secs / MillisecondsPerSecond) / SecondsPerHour);
			int minutes = (int)((secs / MillisecondsPerSecond / MinutesPerHour) - (hours * MinutesPerHour));
			int seconds = (int)((secs / MillisecondsPerSecond) - (hours * SecondsPerHour) - (minutes * SecondsPerMinute));

			if (intValue == 0)
			{
				return _date2000.AddToUTCDate(0, 0, days, hours, minutes, seconds);
			}
			else
			{
				return _date1970.AddToUTCDate(0, 0, days, hours, minutes, seconds);
			}
		}
		#endregion // Members & Methods
}
}
