using System;
using Infragistics.ReportPlus.DashboardModel;
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	/// <summary>
	/// A type used to format a value as a dateTime.
	/// </summary>
	public class DateTimeFormatMatcher
	{
		#region Fields
		private static readonly CPList _dateTimeFormatters;
		private static readonly int _smallestSize;
		#endregion //Fields

		#region Constructor
		static DateTimeFormatMatcher()
		{
			CPList dateTimeFormatters = new CPList();
			CPList formatStrings = new CPList { 
				"MM/dd/yyyy HH:mm:ss.SSS", 
				"dd-MM-yyyy HH:mm:ss", 
				"dd-MMM-yyyy", 
				"MMM dd yyyy",
				"Edm.DateTime" };
			// No pattern in the list accepts strings shorter than this, so shorter values skip the
			// pattern loop; ISO strings are checked first and are not bound by it.
			_smallestSize = 11;
			for (int pos = 0; pos < formatStrings.Count; pos++)
			{
				// Patterns are tried in list order and the first that parses wins, so order
				// decides which format a value gets.
				dateTimeFormatters.Add(new CPDateTimeFormatter((string)formatStrings[pos]));
			}
			_dateTimeFormatters = dateTimeFormatters;
		}

        #endregion //Constructor

		#region Methods

		/// <summary>
		/// Returns the format based on a string value if the value can be parsed as a dateTime.
		/// </summary>
		/// <param name="formattedDateTime">The string value to test against.</param>
		/// <returns>The format string to use to parse the value as a DateTime or null if it is not a dateTime.</returns>
		public static string FormatForDateTime(string formattedDateTime)
		{
			// Try the iso8601 parsing routines first. For a match they return one of the
			// ISO8601DateParser type constants, which is used as the format.
			object isoFormat = ISO8601DateParser.TryParse(formattedDateTime, ISO8601ParseReturnType.FORMAT);
			if (isoFormat != null)
				return (string)isoFormat;

			// Applies only after the ISO check, so short ISO values still match.
			if (formattedDateTime.Length < _smallestSize)
				return null;

			for(int i = 0, count = _dateTimeFormatters.Count; i < count; i++)
			{			
				CPDateTimeFormatter format = (CPDateTimeFormatter)_dateTimeFormatters[i];
				if (format.TryParse(formattedDateTime).HasValue)
					return format.Pattern;
			}
			return null;
		}

        // If there is a time in the format then we need to return Time for formats that only have a time and 
        // DateTime for ones that have both a date and a time. The ISO8601DateParser type constants are
        // mapped directly.
        public static DashboardDataType DashboardTypeTypeForDateTimeFormat(string format)
        {
            // The ISO constants are compared by reference-equal string value before any substring
            // test, because their text need not contain the pattern letters.
            if (format == ISO8601DateParser.DATE_TIME_TYPE)
                return DashboardDataType.DateTime;

            if (format == ISO8601DateParser.DATE_TYPE)
                return DashboardDataType.Date;

            if (format == ISO8601DateParser.TIME_TYPE)
                return DashboardDataType.Time;


            // "H:m" or "h:m" marks a time part; a format with only "mm" and no colon is not
            // treated as having a time.
            bool containsHourMinuteFormat = format.Contains("H:m") || format.Contains("h:m");
			bool containsDateFormat = format.Contains("y") || format.Contains("M") || format.Contains("d");

            if(containsHourMinuteFormat)
            {
                if (!containsDateFormat)
                    return DashboardDataType.Time;
                else
                    return DashboardDataType.DateTime;
            }
			if (containsDateFormat)
				return DashboardDataType.Date;

            // A format with neither time nor date markers falls back to DateTime.
            return DashboardDataType.DateTime;

        }
        #endregion //Methods
    }
}
